/*
 * Splits, scales and range-checks path blocks for moves and arcs in both scaled and model point
 * types. It also keeps a short record of the recent extrusion path so that extrusion can be spread
 * along a tail that follows it. AppendSegmentPoints collects segment points into modelPathPoints
 * and tags the run with bizk (source identity) and bizl (material id). It also sets bizn and
 * accumulatedExtrusion from the layer, the settings and the latest blocks. EmitExtrusionTail reads
 * a trimmed copy of that run through TrimmedPathReader and then resets the path state. It emits
 * extrusion before and along the tail, records progress in extruderValues, and finally emits
 * whatever amount is still owed.
 */
#nullable disable
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, PrintLayer.ModelPrintLayer.IModelPathPolygonEmitterD
    {
        /// <summary>
        /// Blocks that are not planner blocks get a fixed constant result. For planner blocks, the
        /// result comes from comparing the two components returned by SingletonHolder3744 against
        /// NumericConstants(7).
        /// </summary>
        static bool IsOutOfRange(PPBlock a)
        {
            if (!PlannerBlockCheck.IsPlannerBlock(a))
                return ConstantProvider.GetConstant(3) != 0;

            var (x, y) = SingletonHolder3744.GetComponents((IPlannerBlock)a);
            // If x is not above the threshold, the answer depends only on y. The negated
            // comparison also sends a NaN x down this branch.
            if (!(x > ConstantProvider.NumericConstants(7)))
                return y > ConstantProvider.NumericConstants(7);

            return ConstantProvider.GetConstant(0) != 0;
        }

        /// <summary>
        /// Scales a block in place by factor b, dispatching to one scaler for each of the four move
        /// and arc kinds. A block of any other type falls through the switch and is left unchanged.
        /// </summary>
        static void ScaleBlock(PPBlock a, double b)
        {
            switch (a)
            {
                case Move c:
                    MoveScaler.Scale(c, b);
                    break;
                case ModelMoveD d:
                    ModelMoveScaler.Scale(d, b);
                    break;
                case ArcMove e:
                    ArcMoveScaler.Scale(e, b);
                    break;
                case ModelArcMoveD f:
                    ModelArcMoveScaler.Scale(f, b);
                    break;
            }
        }

        /// <summary>
        /// Cuts a block at fraction b into two new blocks. Only the first piece gets the original
        /// length or feed multiplied by b; the second piece gets NumericConstants(7) in that
        /// position. Both pieces copy the height, flags and extra fields of the source block.
        /// </summary>
        static (PPBlock, PPBlock) SplitBlock(PPBlock a, double b)
        {
            switch (a)
            {
                case Move move:
                    // The cut point comes from scaling the move's target by b. The same point ends
                    // the first piece and starts the second, so the two pieces stay joined.
                    ScaledPoint splitPoint = PointScaler.Scale(MoveTargetReader.Read(move), b);

                    return (
                        MoveBlockFactory.Create(
                            SegmentStartPoint.Read(MoveTargetReader.Read(move)),
                            splitPoint,
                            MoveHeightProvider.Read(move),
                            ArcMoveLengthReader.Read(move) * b,
                            ConstantProvider.NumericConstants(7),
                            ConstantProvider.NumericConstants(2),
                            ConstantProvider.NumericConstants(2),
                            MoveFlagReader.Read(move),
                            MoveExtraReader.Read(move)),
                        MoveBlockFactory.Create(
                            splitPoint,
                            ScaledPointConverter2.CreateScaledPoint(MoveTargetReader.Read(move)),
                            MoveHeightProvider.Read(move),
                            ConstantProvider.NumericConstants(7),
                            ConstantProvider.NumericConstants(7),
                            ConstantProvider.NumericConstants(2),
                            ConstantProvider.NumericConstants(2),
                            MoveFlagReader.Read(move),
                            MoveExtraReader.Read(move)));

                case ModelMoveD modelMove:
                    // For model moves, SingletonHolder0585 does the split on the underlying
                    // segment and returns both halves directly.
                    var (firstSegment, secondSegment) = SingletonHolder0585.Split(SingletonHolder1234.Read(modelMove), b);

                    return (
                        SingletonHolder0615.Create(
                            firstSegment,
                            SingletonHolder1214.Read(modelMove),
                            ModelMoveDistanceReader.Read(modelMove) * b,
                            ConstantProvider.NumericConstants(7),
                            ModelMoveExtraAReader.Read(modelMove),
                            ModelMoveExtraBReader.Read(modelMove)),
                        SingletonHolder0615.Create(
                            secondSegment,
                            SingletonHolder1214.Read(modelMove),
                            ConstantProvider.NumericConstants(7),
                            ConstantProvider.NumericConstants(7),
                            ModelMoveExtraAReader.Read(modelMove),
                            ModelMoveExtraBReader.Read(modelMove)));

                case ArcMove arcMove:
                    // The arc point is computed in model coordinates, so the scaled start, center
                    // and end are converted there first, and the result is converted back to a
                    // scaled point.
                    ScaledPoint arcPoint = ModelPointToScaled.Convert(ArcPointCalculator.Compute(
                        ScaledPointToModel.Convert(ArcStartReader.Read(arcMove)),
                        ScaledPointToModel.Convert(ArcCenterReader.Read(arcMove)),
                        ScaledPointToModel.Convert(ArcEndReader.Read(arcMove)),
                        ArcDirectionReader.Read(arcMove),
                        b));

                    return (
                        ArcBlockFactory.Create(
                            ArcStartReader.Read(arcMove),
                            arcPoint,
                            ArcEndReader.Read(arcMove),
                            ArcDirectionReader.Read(arcMove),
                            ArcFlagReader.Read(arcMove),
                            ArcFeedX.Read(arcMove) * b,
                            ConstantProvider.NumericConstants(7),
                            ArcExtraAReader.Read(arcMove),
                            ArcExtraBReader.Read(arcMove)),
                        ArcBlockFactory.Create(
                            arcPoint,
                            ArcCenterReader.Read(arcMove),
                            ArcEndReader.Read(arcMove),
                            ArcDirectionReader.Read(arcMove),
                            ArcFlagReader.Read(arcMove),
                            ConstantProvider.NumericConstants(7),
                            ConstantProvider.NumericConstants(7),
                            ArcExtraAReader.Read(arcMove),
                            ArcExtraBReader.Read(arcMove)));
            }

            // A block that matched none of the cases above is cast to ModelArcMoveD. A non-null
            // block of any other type makes this cast throw InvalidCastException.
            var d0 = (ModelArcMoveD)a;

            // Model arcs already hold model points, so no conversion happens around this
            // computation.
            var g2 = ArcPointCalculator.Compute(
                ModelArcStartReader.Read(d0),
                ModelArcCenterReader.Read(d0),
                ModelArcEndReader.Read(d0),
                ArcDirectionReader2.Read(d0),
                b);

            return (
                ModelArcBlockFactory.Create(
                    ModelArcStartReader.Read(d0),
                    g2,
                    ModelArcEndReader.Read(d0),
                    ArcDirectionReader2.Read(d0),
                    ModelArcLengthReader.Read(d0),
                    ArcMoveTargetReader.Read(d0) * b,
                    ConstantProvider.NumericConstants(7),
                    ModelExtraAReader.Read(d0),
                    ModelExtraBReader.Read(d0)),
                ModelArcBlockFactory.Create(
                    g2,
                    ModelArcCenterReader.Read(d0),
                    ModelArcEndReader.Read(d0),
                    ArcDirectionReader2.Read(d0),
                    ModelArcLengthReader.Read(d0),
                    ConstantProvider.NumericConstants(7),
                    ConstantProvider.NumericConstants(7),
                    ModelExtraAReader.Read(d0),
                    ModelExtraBReader.Read(d0)));
        }

        /// <summary>
        /// Finds the point at fraction e along an arc with start a, end b and center c, turning in
        /// direction d. The radius is taken from the start point only, and Atan2 gives the start
        /// and end angles in the range -π to π.
        /// </summary>
        static ModelPathPointD ComputeArcPoint(ModelPathPointD a, ModelPathPointD b, ModelPathPointD c, ArcMoveType d, double e)
        {
            var f = ModelXReader.Read(ref a) - ModelXReader.Read(ref c);
            var g = ModelYReader.Read(ref a) - ModelYReader.Read(ref c);
            var radius = Math.Sqrt(f * f + g * g);
            var startAngle = Math.Atan2(g, f);
            var sweep = Math.Atan2(ModelYReader.Read(ref b) - ModelYReader.Read(ref c), ModelXReader.Read(ref b) - ModelXReader.Read(ref c)) - startAngle;

            // When start and end coincide, the two angles match and the raw sweep would be zero. A
            // fixed sweep chosen by direction replaces it.
            if (ModelXReader.Read(ref a) == ModelXReader.Read(ref b) && ModelYReader.Read(ref a) == ModelYReader.Read(ref b))
            {
                sweep = d == ArcMoveType.G2_Clockwise
                    ? ConstantProvider.NumericConstants(6)
                    : ConstantProvider.NumericConstants(5);
            }
            else if (d == ArcMoveType.G2_Clockwise && sweep >= ConstantProvider.NumericConstants(7))
            {
                sweep -= ConstantProvider.NumericConstants(5);
            }
            else if ((int)d == ConstantProvider.GetConstant(0) && sweep <= ConstantProvider.NumericConstants(7))
            {
                sweep += ConstantProvider.NumericConstants(5);
            }

            // The result angle is the start angle plus fraction e of the sweep. For example, e =
            // 0.5 gives the angle halfway through the sweep, and Z is halfway between the start
            // and end heights.
            var h = startAngle + sweep * e;

            return new ModelPathPointD(
                ModelXReader.Read(ref c) + radius * Math.Cos(h),
                ModelYReader.Read(ref c) + radius * Math.Sin(h),
                ModelPathZ.Read(ref a) + (ModelPathZ.Read(ref b) - ModelPathZ.Read(ref a)) * e);
        }

        /// <summary>
        /// Only when b is the very same instance as bizk (reference equality, not value equality)
        /// and the resolved material equals bizl is the answer left to
        /// SingletonHolder2095.Compare(c, d). A null bizl never equals the material id.
        /// </summary>
        bool ShouldReuseSegment(ISEMPPPlastic a, ExtrusionSourceIdentity b, ModelPathPointD c, ModelPathPointD d)
        {
            if (b != null && ReferenceEquals(b, bizk))
            {
                int? currentMaterial = bizl;
                var material = MaterialIdResolver.Resolve(a);

                if (currentMaterial == material)
                    return SingletonHolder2095.Compare(c, d);
            }
            return ConstantProvider.GetConstant(3) != 0;
        }

        void ResetPathState()
        {
            modelPathPoints.Clear();
            bizk = null;
            bizl = null;
        }

        /// <summary>
        /// Adds the points of segments b to the current path run for material a, using c as the
        /// default source identity.
        /// </summary>
        void AppendSegmentPoints(ISEMPPPlastic a, IEnumerable<ModelPathSegmentD> b, ExtrusionSourceIdentity c)
        {
            // With SEM mode off, the path state is reset and nothing is collected, and neither
            // bizn nor accumulatedExtrusion is updated.
            if (!SemModeReader.IsEnabled(SingletonHolder2975.GetSettings(sessionSet)))
            {
                PathStateResetter.Reset(this);
                return;
            }

            if (c == null)
                c = SingletonHolder2295.Create((ExtrusionSourceKind)ConstantProvider.GetConstant(3));

            foreach (var modelPathSegmentD in b)
            {
                // A segment's own source identity takes precedence over the default c.
                var extrusionSourceIdentity = Holder0472.Read(modelPathSegmentD) ?? c;

                // A change of identity instance or material restarts the list, so modelPathPoints
                // only ever holds one run for one source and one material.
                if (!ReferenceEquals(extrusionSourceIdentity, bizk) || bizl != MaterialIdResolver.Resolve(a))
                    modelPathPoints.Clear();

                bizk = extrusionSourceIdentity;
                bizl = MaterialIdResolver.Resolve(a);

                // The segment start is appended only to an empty list, or when
                // SingletonHolder2375.Differs reports it as distinct from the stored point it is
                // checked against. The segment end is always appended.
                if (modelPathPoints.Count == 0
                    || SingletonHolder2375.Differs(modelPathPoints[modelPathPoints.Count - ConstantProvider.GetConstant(0)], SingletonHolder0545.Read(modelPathSegmentD)))
                {
                    modelPathPoints.Add(SingletonHolder0545.Read(modelPathSegmentD));
                }
                modelPathPoints.Add(SingletonHolder1244.Read(modelPathSegmentD));
            }

            var entityType = (EntityType)SingletonHolder1134.Read(BuilderLayerReader.Read(this));
            // bizn ends up true only when the settings mode matches the constant and the layer
            // entity type is one of the four kinds listed.
            bool flag = (int)SettingsModeReader.Read(SingletonHolder2975.GetSettings(sessionSet)) == ConstantProvider.GetConstant(0);
            if (flag)
            {
                flag = entityType == EntityType.Surface
                    || entityType == EntityType.SurfaceBottom
                    || entityType == EntityType.StackedPuzzle
                    || entityType == EntityType.MultiMat;
            }
            bizn = flag;

            // The method scans blocks from the back and takes the first value that a block kind's
            // reader supplies. The return exits the whole method once that value is stored. If no
            // block yields a value, accumulatedExtrusion keeps NumericConstants(7).
            accumulatedExtrusion = ConstantProvider.NumericConstants(7);
            for (int index = blocks.Count - ConstantProvider.GetConstant(0); index >= ConstantProvider.GetConstant(3); index -= ConstantProvider.GetConstant(0))
            {
                double? nrhsc;
                switch (blocks[index])
                {
                    case Move move:
                        nrhsc = MoveHeightProvider.Read(move);
                        break;

                    case ModelMoveD m2d:
                        nrhsc = SingletonHolder1214.Read(m2d);
                        break;

                    case ArcMove a4:
                        nrhsc = ArcFlagReader.Read(a4);
                        break;

                    case ModelArcMoveD m2d_0:
                        nrhsc = ModelArcLengthReader.Read(m2d_0);
                        break;

                    default:
                        nrhsc = null;
                        break;
                }

                if (nrhsc.HasValue)
                {
                    accumulatedExtrusion = nrhsc.Value;
                    return;
                }
            }
        }

        /// <summary>
        /// Works on a copy, so modelPathPoints itself is never reordered or trimmed here. Depending
        /// on bizk's source kind, the copy is returned as is, trimmed near the end point, or
        /// reversed.
        /// </summary>
        List<ModelPathPointD> GetTrimmedPath()
        {
            List<ModelPathPointD> list = new List<ModelPathPointD>(modelPathPoints);
            ExtrusionSourceIdentity extrusionSourceIdentity = bizk;
            bool flag = extrusionSourceIdentity == null
                ? ConstantProvider.GetConstant(3) != 0
                : (int)ExtrusionSourceKindReader.Read(extrusionSourceIdentity) == ConstantProvider.GetConstant(5);
            if (flag)
            {
                return list;
            }
            ExtrusionSourceIdentity extrusionSourceIdentity2 = bizk;
            bool flag2 = extrusionSourceIdentity2 == null
                ? ConstantProvider.GetConstant(0) != 0
                : ((int)ExtrusionSourceKindReader.Read(extrusionSourceIdentity2) == ConstantProvider.GetConstant(0) ? 1 : 0) == ConstantProvider.GetConstant(3);
            // Trimming needs the second kind test, bizn set, and more than GetConstant(0) points.
            // All other cases fall through to the reversal at the end.
            if (flag2 && bizn && list.Count > ConstantProvider.GetConstant(0))
            {
                double tolerance = ConstantProvider.NumericConstants(168);
                // Points are flattened before distances are measured, and the first and last
                // points are compared against the tolerance from NumericConstants(168). If they
                // lie within it, the copy is returned untrimmed.
                ModelPathPointD last = PointFlattener.Flatten(list[list.Count - ConstantProvider.GetConstant(0)]);
                ModelPathPointD current = PointFlattener.Flatten(list[ConstantProvider.GetConstant(3)]);
                if (!(SingletonHolder2125.Distance(ref current, last) > tolerance))
                {
                    return list;
                }

                double nearest = tolerance;
                int i = ConstantProvider.GetConstant(3);
                // The scan walks forward, tracking the smallest distance to the last point seen so
                // far. It stops at the first point farther than a nearest value that has already
                // fallen under the tolerance.
                for (; i < list.Count; i += ConstantProvider.GetConstant(0))
                {
                    current = PointFlattener.Flatten(list[i]);
                    double distance = SingletonHolder2125.Distance(ref current, last);
                    if (distance < nearest)
                    {
                        nearest = distance;
                    }
                    if (nearest < tolerance && distance > nearest)
                        break;
                }
                // The kept range begins GetConstant(0) positions before the stop index and runs to
                // the end of the list. If the loop never breaks, i equals list.Count and only the
                // final GetConstant(0) points remain.
                list = list.GetRange(i - ConstantProvider.GetConstant(0), list.Count - i + ConstantProvider.GetConstant(0));
                return list;
            }
            list.Reverse();
            return list;
        }

        /// <summary>
        /// Spreads extrusion for material a over a tail along the recent path, starting at position
        /// c. It returns whether c ended up at a different point from where it started. Because c
        /// is passed by ref, the caller sees the final position.
        /// </summary>
        bool EmitExtrusionTail(ISEMPPPlastic a, bool b, ref ModelPathPointD c)
        {
            int? nknodeResult = bizl;
            int num = MaterialIdResolver.Resolve(a);

            // The path is used only when the material still matches bizl and points exist.
            // Otherwise the method works with an empty list.
            bool flag = nknodeResult == num
                ? modelPathPoints.Count > ConstantProvider.GetConstant(0)
                : ConstantProvider.GetConstant(3) != 0;

            // The trimmed path is read before PathStateResetter.Reset runs, so it captures the run
            // before that reset.
            List<ModelPathPointD> list = flag ? TrimmedPathReader.Read(this) : new List<ModelPathPointD>();

            PathStateResetter.Reset(this);

            // When b is false, nothing is emitted, although the path state has already been reset.
            if (!b)
            {
                return ConstantProvider.GetConstant(3) != 0;
            }

            double total = SingletonHolder4538.Read(PlasticPropsReader.Read(a)).Total;
            if (total > ConstantProvider.NumericConstants(7))
            {
                // A session-level amount is added on top of the plastic's total only when that
                // total is above NumericConstants(7).
                total += SingletonHolder4548.Read(SessionMapper.Map(sessionSet)).Total;
            }
            double done = Math.Max(ConstantProvider.NumericConstants(7), -extruderValues[MaterialIdResolver.Resolve(a)]);

            double num2 = TailLengthReader.Read(PlasticPropsReader.Read(a)).Total;
            ModelPathPointD start = c;

            // The tail is built only with SEM mode on, a usable path, and a tail length num2 above
            // NumericConstants(10).
            if (SemModeReader.IsEnabled(SingletonHolder2975.GetSettings(sessionSet)) && flag && num2 > ConstantProvider.NumericConstants(10))
            {
                double? nullable = SettingsValueSource.Read(PlasticPropsReader.Read(a)).Total;
                // The ratio comes from the plastic's own setting when present, or else from the
                // resolved plastic setting, and is then normalized.
                double ratio = RatioNormalizer.Normalize(nullable.HasValue
                    ? nullable.GetValueOrDefault()
                    : SettingsSource.Read(PlasticSettingResolver.Resolve(a)).Total);

                // The ratio share of the total is emitted in place first, less what is already
                // done. For example, total 2.0, ratio 0.6 and done 0.5 give 0.7 to emit, after
                // which done becomes 1.2.
                double before = Math.Max(ConstantProvider.NumericConstants(7), total * ratio - done);
                if (before > ConstantProvider.NumericConstants(7))
                {
                    ExtrusionEmitter.Emit(this, a, before, SingletonHolder4558.Read(PlasticPropsReader.Read(a)).Total);
                    done += before;
                }

                List<ModelPathPointD> pathD = PathTailBuilder.Build(list, c, num2);
                double sum_dist = ConstantProvider.NumericConstants(7);
                // Sums the length of the tail path by pairing each point with the one
                // GetConstant(0) positions before it.
                for (int i = ConstantProvider.GetConstant(0); i < pathD.Count; i += ConstantProvider.GetConstant(0))
                {
                    ModelPathPointD previous = pathD[i - ConstantProvider.GetConstant(0)];
                    sum_dist += SingletonHolder2125.Distance(ref previous, pathD[i]);
                }
                // num3 is the length over which the remaining share is spread. It drops to the
                // real path length when the path is shorter, but no lower than
                // NumericConstants(10).
                double num3 = num2 / ConstantProvider.NumericConstants(1);
                if (sum_dist < num3)
                {
                    num3 = Math.Max(sum_dist, ConstantProvider.NumericConstants(10));
                }

                // The speed is accumulatedExtrusion when the override is set and the scaled value
                // passes the threshold. Otherwise it is the travel speed times a factor, divided
                // by NumericConstants(27).
                double speed = SpeedOverrideCheck.IsSet(SingletonHolder2975.GetSettings(sessionSet))
                    && accumulatedExtrusion * ConstantProvider.NumericConstants(11) > ConstantProvider.NumericConstants(10)
                    ? accumulatedExtrusion
                    : TravelSpeedReader.Read(SessionMapper.Map(sessionSet)).Total * SpeedFactorReader.Read(SingletonHolder2975.GetSettings(sessionSet)) / ConstantProvider.NumericConstants(27);

                // The marker comments around the tail are written only when the tail has more than
                // GetConstant(3) points, matching the check after the loop.
                if (pathD.Count > ConstantProvider.GetConstant(3))
                {
                    CommentEmitter.Emit(this, StringTable.GetFormatString(60734));
                }

                for (int i = ConstantProvider.GetConstant(0); i < pathD.Count; i += ConstantProvider.GetConstant(0))
                {
                    // Every step is held at the starting height of c, so the tail does not change
                    // Z.
                    var seg = SingletonHolder0625.Create(
                        PointZSetter.WithZ(pathD[i - ConstantProvider.GetConstant(0)], ModelPathZ.Read(ref c)),
                        PointZSetter.WithZ(pathD[i], ModelPathZ.Read(ref c)));

                    ModelPathPointD previous = pathD[i - ConstantProvider.GetConstant(0)];
                    // Each step gets a share of total times (NumericConstants(2) minus ratio) that
                    // is proportional to its length over num3. A step of length 1 with num3 = 4
                    // gets a quarter of that amount, times NumericConstants(197).
                    double extrusion = total * (ConstantProvider.NumericConstants(2) - ratio)
                        * (SingletonHolder2125.Distance(ref previous, pathD[i]) / num3)
                        * ConstantProvider.NumericConstants(197);

                    // The block is emitted with the step amount negated.
                    BlockEmitter.Emit(this, SingletonHolder0615.Create(
                        seg,
                        speed,
                        -extrusion,
                        ConstantProvider.NumericConstants(7),
                        ConstantProvider.NumericConstants(7),
                        ConstantProvider.NumericConstants(7)));
                    PlasticExtrusionUpdater.Update(
                        SingletonHolder0934.Read(SingletonHolder0854.Read(BuilderLayerReader.Read(this), MaterialIdResolver.Resolve(a))),
                        -extrusion);
                    // done and extruderValues are updated after every step, so the stored negated
                    // value always matches what has been emitted.
                    done += extrusion;
                    extruderValues[MaterialIdResolver.Resolve(a)] = -done;
                    // c advances to the end of each step, and that position is emitted in both
                    // model and scaled form.
                    c = SingletonHolder1244.Read(seg);
                    PointEmitter.Emit(this, c);
                    PositionEmitter.Emit(this, ModelPointToScaled.Convert(c));
                }

                if (pathD.Count > ConstantProvider.GetConstant(3))
                {
                    CommentEmitter.Emit(this, StringTable.GetFormatString(60713));
                }
            }

            // Whatever part of the total is still owed after the tail is emitted in place. The
            // clamp stops an over-delivered total from producing a negative request.
            double requestSingle = Math.Max(ConstantProvider.NumericConstants(7), total - done);
            if (requestSingle > ConstantProvider.NumericConstants(7))
            {
                ExtrusionEmitter.Emit(this, a, requestSingle, SingletonHolder4558.Read(PlasticPropsReader.Read(a)).Total);
            }

            return SingletonHolder2375.Differs(c, start);
        }
    }
}
