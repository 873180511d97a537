/*
 * Builds the path blocks for the current layer and, under a minimum-print estimate, rewrites
 * travel sequences as retract-travel blocks. EmitPolygonBlocks decides biza for each segment by
 * clipping it against a cached offset of the previous layer, and ComputeRetractionContext packs
 * biza, bizf, bizg and bize into the context used for travels. The two travel emitters turn point
 * lists into travel blocks and advance the last point after each one. TryAddModelBlock uses bizh
 * as a flag across calls: certain commands set it, and the next travel or move consumes it.
 * TrimBlocksToLength splits the move blocks at the end of a run.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.BlockFactory;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using Clipper2Lib;
using ClipperExtensions = Aura2.Drawing.ClipperExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD,
        PrintLayer.ModelPrintLayer.IModelPathPolygonEmitterD

    {
        /// <summary>
        /// Builds the retraction context from the current entity type and the fields that
        /// EmitPolygonBlocks keeps updated, so it reflects the most recent segment processed.
        /// </summary>
        private TravelRetractionContextD ComputeRetractionContext()
        {
            int entityType = (int)CurrentEntity.EntityType;
            bool isRetractingEntity = entityType == ConstantProvider.GetConstant(5)
                                      || entityType == ConstantProvider.GetConstant(18)
                                      || entityType == ConstantProvider.GetConstant(36)
                                      || entityType == ConstantProvider.GetConstant(26)
                                      || entityType == ConstantProvider.GetConstant(10)
                                      || entityType == ConstantProvider.GetConstant(27)
                                      || entityType == ConstantProvider.GetConstant(28)
                                      || entityType == ConstantProvider.GetConstant(29)
                                      || entityType == ConstantProvider.GetConstant(30)
                                      || entityType == ConstantProvider.GetConstant(31)
                                      || entityType == ConstantProvider.GetConstant(32)
                                      || entityType == ConstantProvider.GetConstant(33)
                                      || entityType == ConstantProvider.GetConstant(34)
                                      || entityType == ConstantProvider.GetConstant(35);
            // This is true only when both bizg and bizf hold values and those values are equal; if
            // either one is null, it is false.
            bool isSameLayerNotBase = bizg.HasValue && bizf.HasValue && bizg.Value == bizf.Value;
            // When bizg is null, an empty geometry is used so the context never indexes bizd with
            // a missing key.
            SurfaceGeometryD overlappingSegmentsObstacle = !bizg.HasValue ? SurfaceGeometryD.Emptyd() : bizd[bizg.Value];
            bool isHeatupEntity = entityType == ConstantProvider.GetConstant(21)
                                  || entityType == ConstantProvider.GetConstant(22)
                                  || entityType == ConstantProvider.GetConstant(24);
            return new TravelRetractionContextD(
                biza,
                isRetractingEntity,
                isHeatupEntity,
                isSameLayerNotBase,
                overlappingSegmentsObstacle,
                bize,
                biys[CurrentLayerIndex].Geometry
            );
        }
        /// <summary>
        /// Calls all nineteen IslandHelper sources on the island, drops the ones that return null
        /// and flattens the rest in the order listed. The helpers run when this method is called,
        /// but the flattening is deferred until the result is enumerated.
        /// </summary>
        private static IEnumerable<IGenerateBlocks> GenerateBlockSources(IPrintIsland island)
        {
            return new[]
                {
                    IslandHelper.StartIntro(island),
                    IslandHelper.FinishPrint(island),
                    IslandHelper.TotalLayers(island),
                    IslandHelper.ChamberHeatupFast(island),
                    IslandHelper.ChamberHeatupSlow(island),
                    IslandHelper.Layer1Heatup(island),
                    IslandHelper.Layer1(island),
                    IslandHelper.Layer2(island),
                    IslandHelper.Layer3plus(island),
                    IslandHelper.LayerRest(island),
                    IslandHelper.AuraBottomRoad(island),
                    IslandHelper.AuraTopRoad(island),
                    IslandHelper.AuraFixedSegmentRoad(island),
                    IslandHelper.AuraRandomSegmentRoad(island),
                    IslandHelper.AuraEndpointSegmentRoad(island),
                    IslandHelper.AuraSingleoutline(island),
                    IslandHelper.AuraInfill(island),
                    IslandHelper.AuraDithering(island),
                    IslandHelper.AuraFillTheGaps(island)
                }
                .Where(blocks => blocks is not null)
                .SelectMany(blocks => blocks!);
        }
        /// <summary>
        /// Extrusion segments take priority: geometryLoop is read only when extrusionLoop is null,
        /// and nothing is added when both are null.
        /// </summary>
        private static void AddModelSegments(List<List<ModelPathSegmentD>> lines, ModelWallEntityD? extrusionLoop, IReadOnlyList<List<Segment>>? geometryLoop)
        {
            if (extrusionLoop is not null)
            {
                lines.AddRange(extrusionLoop.LineSegments);
            }
            else if (geometryLoop is not null)
            {
                // Each segment list in geometryLoop becomes its own path-segment list, so the loop
                // boundaries are kept in lines.
                lines.AddRange(geometryLoop.Select(loop => loop.Select(line => line.ToPathSegmentD()).ToList()));
            }
        }
        /// <summary>
        /// Recomputes biza for the segment from lastPoint to point.
        /// </summary>
        private void EmitPolygonBlocks(ISEMPPPlastic plastic, PolygonRoleType? polygonRoleType, ModelPathPointD lastPoint, ModelPathPointD point)
        {
            MinMaxHolder holder = new MinMaxHolder();
            int entityType = (int)CurrentEntity.EntityType;
            // For entity types outside these two constants, biza is cleared and bizf takes the
            // current bizg, then the method returns.
            if (entityType != ConstantProvider.GetConstant(12) && entityType != ConstantProvider.GetConstant(0))
            {
                biza = false;
                bizf = bizg;
                return;
            }

            // A polygon role, when one is given, decides biza. Without a role, the entity type
            // alone decides it.
            biza = polygonRoleType.HasValue
                ? (int)polygonRoleType.GetValueOrDefault() == ConstantProvider.GetConstant(0) || (int)polygonRoleType.GetValueOrDefault() == ConstantProvider.GetConstant(5)
                : entityType == ConstantProvider.GetConstant(0);
            // No clipping is needed when biza is already true, when there is no previous layer to
            // test against, or when the segment has zero length.
            if (biza || CurrentLayerIndex <= 0 || ModelPathPointD.EqualsD(lastPoint, point))
            {
                return;
            }

            // The cache key pairs the previous layer index with this width, so each layer and
            // width pair is offset only once.
            double nozzleWidth = NozzleDiameter.FromJson(plastic) / ConstantProvider.NumericConstants(9);
            (int, double) cacheKey = (CurrentLayerIndex - 1, nozzleWidth);
            SurfaceGeometryD nozzleOffset;
            if (!this.offsetCache.TryGetValue(cacheKey, out nozzleOffset))
            {
                // The previous layer's geometry is offset by nozzleWidth divided by
                // NumericConstants(3), using mitred joins.
                nozzleOffset = Offset.SEMOffset_withInt16Offsets_withJoinType_andArcTolAndEpsilonCorrect(this.biys[CurrentLayerIndex - 1].ToList().GeometryToList(), nozzleWidth / ConstantProvider.NumericConstants(3), JoinType.Miter, ConstantProvider.NumericConstants(17), 0.0d);

                this.offsetCache.Add(cacheKey, nozzleOffset);
            }

            // Clips the single segment against the offset region of the previous layer.
            PathsD clipped = ClipperExtensions.SEMSegmentToClip(nozzleOffset, new[] { new ModelPathSegmentD(lastPoint, point) });
            // The end point is rounded to five decimals before bjem compares it with the clipped
            // paths. biza becomes true if any clipped path passes that test.
            holder.Min = System.Math.Round(point.X, 5);
            holder.bjel = System.Math.Round(point.Y, 5);
            biza = clipped.Any(holder.bjem);
        }
        private void EmitTravelsAlongPath(IReadOnlyList<ModelPathPointD> points, double speed, double minimalSpeed, double modelPathWidth, ref ModelPathPointD lastPoint)
        {
            // A configured diameter of zero means unset, so the model path width is used instead.
            double plasticDia = MinimumPlasticDiameter.FromJson(this.sessionSet).Total;
            if (plasticDia == 0D)
            {
                plasticDia = modelPathWidth;
            }

            // Each item from FromPoints is either a travel or a path move. A travel uses the
            // plastic diameter as its width, and a path move uses modelPathWidth.
            foreach (var xd in ModelTravelD.FromPoints(lastPoint, points, speed, minimalSpeed))
            {
                ModelTravelD toAdd = ModelTravelFactory.Build(lastPoint, xd.Point, xd.isTravel ? plasticDia : modelPathWidth);
                TPathHelper.IsOutOfBounds(toAdd, true);
                this.Add(toAdd);


                // lastPoint is passed by ref, so after the loop the caller holds the final point.
                // Each new block starts where the previous one ended.
                lastPoint = xd.Point;
                SetLastPoint(lastPoint);

            }
        }
        /// <summary>
        /// Emits the scaled counterpart of EmitTravelsAlongPath. It starts from the current
        /// LastPoint and calls SetLastPoint with each new point.
        /// </summary>
        private void EmitTravelPath(IReadOnlyList<ModelPathPointD> points, long speed, int correctedSpeed, int minimalSpeed)
        {
            // FromPoints receives a copy of LastPoint, so later SetLastPoint calls do not affect
            // the start point it was given.
            var temporaryLastScaledPoint = new ModelPathPointD(LastPoint.X, LastPoint.Y, LastPoint.Z);
            int plasticDia = MinimumPlasticDiameter.FromJson(sessionSet).Total;
            if (plasticDia == 0) plasticDia = minimalSpeed;

            foreach (var (point, isTravel) in ModelTravelD.FromPoints(temporaryLastScaledPoint, points, speed, correctedSpeed))
            {
                var scaledPoint = new ScaledPoint(point.X, point.Y, point.Z);

                var travelBlock = this.blockFactory.Travel(LastPoint, scaledPoint, isTravel ? plasticDia : minimalSpeed);
                TPathHelper.IsOutOfBounds(travelBlock, true);
                Add(travelBlock);
                SetLastPoint(scaledPoint);
            }
        }
        /// <summary>
        /// Works only when the estimation type is PrintMinimum. Otherwise it returns false and
        /// leaves the block alone.
        /// </summary>
        private bool TryAddModelBlock(PPBlock block)
        {
            if (this.sessionSet.EstimationType() != EstimationType.PrintMinimum)
            {
                return false;
            }

            // ChangeExtruder, or a raw command whose trimmed text equals G84.4, G86.1 or M117
            // ignoring case, sets bizh. Null content never matches.
            if (block is ChangeExtruder ||
                (block is RawCommand rawCommand && (string.Equals(rawCommand.Content?.Trim(), "G84.4", StringComparison.OrdinalIgnoreCase) ||
                                                    string.Equals(rawCommand.Content?.Trim(), "G86.1", StringComparison.OrdinalIgnoreCase) ||
                                                    string.Equals(rawCommand.Content?.Trim(), "M117", StringComparison.OrdinalIgnoreCase))))
            {
                this.bizh = true;
                UpdateTravelState();
                return false;
            }

            // While bizh is false, no block is intercepted.
            if (this.bizh == false)
            {
                return false;
            }

            // A travel that arrives while bizh is set is replaced by a retract-travel, and this is
            // the only path that returns true.
            if (block is ModelTravelD modelTravelD)
            {
                return AddTravelBlock(modelTravelD.Node.LastPoint, modelTravelD.Node.Point, modelTravelD.TravelSpeed);
            }

            if (block is Travel travel)
            {
                return AddTravelBlock(ToModelPoint(travel.Node.LastPoint), ToModelPoint(travel.Node.Point), travel.TravelSpeed);
            }

            // For moves and arcs, the starting point becomes the target of a retract-travel that
            // is inserted ahead of them. Scaled points are converted with ToModelPoint first.
            ModelPathPointD? maybePoint = null;
            if (block is ModelMoveD modelMove)
            {
                maybePoint = modelMove.Node.LastPoint;
            }
            else if (block is ModelArcMoveD modelArcMove)
            {
                maybePoint = modelArcMove.LastPoint;
            }
            else if (block is Move move)
            {
                maybePoint = ToModelPoint(move.Node.LastPoint);
            }
            else if (block is ArcMove arcMove)
            {
                maybePoint = ToModelPoint(arcMove.LastPoint);
            }

            // Any other block type leaves bizh set, so a later travel or move can still consume
            // it.
            if (maybePoint is not { } newPoint)
            {
                return false;
            }

            // This retract-travel consumes bizh, and the move itself is still reported as not
            // handled.
            this.blocks.Add(new ModelTraveRetractTravel(newPoint, StartGCode.TravelSpeed.FromJson(this.sessionSet).Total, MinimumPlasticDiameter.FromJson(this.sessionSet).Total, true));
            this.bizh = false;
            return false;
        }

        private bool AddTravelBlock(ModelPathPointD last, ModelPathPointD current, double speed)
        {
            // Only X and Y count as movement. For example, a travel from (1, 2, 0.2) to (1, 2,
            // 0.4) has moved false, so speed is passed as the third argument and bizh stays true.
            var moved = last.X != current.X || last.Y != current.Y;
            this.blocks.Add(new ModelTraveRetractTravel(current, speed, moved ? MinimumPlasticDiameter.FromJson(sessionSet).Total : speed, moved));
            this.bizh = !moved;
            UpdateTravelState();
            return true;
        }

        private static ModelPathPointD ToModelPoint(ScaledPoint e)
        {
            // Uses the same NumericConstants(9) divisor that EmitPolygonBlocks applies to the
            // nozzle diameter.
            return new ModelPathPointD(e.X / ConstantProvider.NumericConstants(9), e.Y / ConstantProvider.NumericConstants(9), e.Z / ConstantProvider.NumericConstants(9));
        }

        /// <summary>
        /// Shortens the move blocks from index start onward by PPBlockMinimalPolySize, working back
        /// from the end of the list. It acts only when end is true and splitting is allowed.
        /// </summary>
        private void TrimBlocksToLength(ISEMPPPlastic plastic, int start, bool end)
        {
            if (!end || !PPBlockHelper.CanSplit(this.sessionSet)) return;
            // bizi is set as soon as splitting applies, even if the size check below then returns
            // early.
            bizi = true;
            double minimalPolySize = PPBlockMinimalPolySize.FromJson(plastic).Total;
            if (minimalPolySize <= 0)
            {
                return;
            }

            double totalLength = 0;
            for (int i = start; i < this.blocks.Count; i += 1)
            {
                if (IsMoveBlock(this.blocks[i]))
                {
                    totalLength += ((ISplitBlock)this.blocks[i]).GetLength();
                }
            }

            // A run whose total move length is at or below the minimal size is left untouched.
            if (totalLength <= minimalPolySize)
            {
                return;
            }

            // This guard is reached only for runs long enough to trim, so a start before
            // committedBlockCount throws only in that case.
            if (start < this.committedBlockCount)
            {
                throw new InvalidOperationException("Insertion point of Block is before the type");
            }

            double removeFlag = minimalPolySize;
            for (var last = this.blocks.Count - 1; last >= start && removeFlag > 0; last -= 1)
            {
                PPBlock block = this.blocks[last];
                if (IsMoveBlock(block))
                {
                    var length = ((ISplitBlock)block).GetLength();
                    // A block that fits in the remaining amount is passed to SplitDistance(0), and
                    // its length is subtracted before the walk moves to the previous block.
                    if (length <= removeFlag)
                    {
                        block.SplitDistance(0);
                        removeFlag -= length;
                    }
                    else
                    {
                        // For example, with 2 left to remove and a block of length 5, the fraction
                        // passed is (5 − 2) / 5 = 0.6. The two resulting blocks take the block's
                        // place in order, and removeFlag drops to zero, which ends the loop.
                        var linearFraction = ((length - removeFlag) / length);
                        var value = block.SplitBlock(linearFraction);
                        PPBlock first = value.Item1;
                        PPBlock second = value.Item2;
                        this.blocks[last] = first;
                        this.blocks.Insert(last + 1, second);
                        removeFlag = 0;
                    }
                }
            }
        }

        /// <summary>
        /// TrimBlocksToLength casts every block that passes this test to ISplitBlock to read its
        /// length.
        /// </summary>
        private static bool IsMoveBlock(PPBlock block)
        {
            return block is Move or ModelMoveD or ArcMove or ModelArcMoveD;
        }
    }
}
