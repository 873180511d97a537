/*
 * Builds lateral honeycomb and lateral triangles infill segments for a layer, plus the numeric
 * helpers that this infill math relies on. Each multi-island entry point checks its inputs and
 * hands every island to a segment builder, joining the results in island order. The single-outline
 * overloads turn extrusion width and infill percent into a line spacing. They then use the layer's
 * absolute Z to pick one or two lateral offsets, and pass those to CuboidalOutlineBuilder. The
 * triangles path first asks SolidLayerCheck whether the layer should instead get a bounded fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        // ── 경로 길이 계산 ──────────────────────────────────────────────
        private static double MeasurePathLength2(PathD path)
        {
            // Adds up the straight-line distances between consecutive points, so a path with zero
            // or one point has length 0.
            double length = 0d;
            for (int i = 1; i < PathCounter.Count(path); i++)
            {
                PointD current = PathPointAccessor.GetPoint(path, i);
                PointD previous = PathPointAccessor.GetPoint(path, i - 1);
                double dx = PointXReader.GetX(ref current) - PointXReader.GetX(ref previous);
                double dy = PointYReader.GetY(ref current) - PointYReader.GetY(ref previous);
                length += Math.Sqrt(dx * dx + dy * dy);
            }
            return length;
        }

        /// <summary>
        /// Caps the slope only when rise is positive and run is above the tolerance; the sign is
        /// kept and the magnitude is clipped, so a slope of -3 against a limit of 2 returns -2.
        /// </summary>
        private static double LimitSlope(double angle, double rise, double run)
        {
            double slope = AngleMath2.Slope(angle);
            if (rise <= 0d) return slope;
            if (run <= ConstantProvider.GetDouble(4)) return slope;

            double limit = rise * ConstantProvider.GetDouble(125) / run;
            return Math.Sign(slope) * Math.Min(Math.Abs(slope), limit);
        }

        private static double SafeTangent(double angleDegree)
        {
            // Scales the angle by the ratio of two provider constants before taking the tangent; a
            // non-finite result, such as one from a NaN angle, becomes 0 so callers never get
            // infinities.
            double tangent = Math.Tan(angleDegree * ConstantProvider.GetDouble(38) / ConstantProvider.GetDouble(58));
            if (!double.IsFinite(tangent)) return 0d;
            return tangent;
        }

        // ── 값을 감소하지 않는 상태로 양자화 ───────────────────────────────────────
        private static double RoundUpToMultiple(double value, double quantum)
        {
            // A quantum at or below the tolerance leaves the value unchanged. Otherwise the value
            // is rounded up to a whole multiple, with at least one quantum, so 2.3 with quantum 1
            // gives 3 and 0 or negatives give one quantum.
            if (quantum <= ConstantProvider.GetDouble(4)) return value;
            return Math.Max(1L, (long)Math.Ceiling(value / quantum)) * quantum;
        }

        // ── 솔리드 레이어 여부 판단 ──────────────────────────────────────────────
        private static bool ShouldFillLayer(double layerZ, double period, double layerHeight)
        {
            // Layers whose Z is below the provider threshold are never treated as fill layers.
            if (layerZ < ConstantProvider.GetDouble(65)) return false;

            double tolerance = ConstantProvider.GetDouble(4);
            // A non-positive period or layer height would make the floor division meaningless, so
            // both reject the layer.
            if (period <= tolerance) return false;
            if (layerHeight <= tolerance) return false;

            double layerBottom = layerZ - layerHeight;
            // multiples counts the whole periods that fit under the layer top, with tolerance and
            // clamped at zero, so targetHeight is the highest period boundary at or just below
            // layerZ.
            long multiples = Math.Max(0L, (long)Math.Floor((layerZ + tolerance) / period));
            double targetHeight = multiples * period;

            // Before the first period boundary, only a layer whose bottom sits at zero counts.
            if (multiples == 0L && layerBottom <= tolerance) return true;
            // True when a period boundary falls inside this layer's slice (bottom, top]. Ignoring
            // tolerance, period 2 and height 0.2 give true at layerZ 2.1 (target 2 lies in (1.9,
            // 2.1]) and false at 2.3 (bottom 2.1 is above 2).
            if (targetHeight > layerBottom + tolerance) return targetHeight <= layerZ + tolerance;
            return false;
        }

        // ── Xoffset 시퀀스 생성 ──────────────────────────────────────────────────
        private static IReadOnlyList<double> ComputeSpacedPositions(
            IEnumerable<double> baseXoffsets, double interval)
        {
            List<double> result = new();
            // A null sequence or a non-positive interval yields an empty list instead of a modulo
            // by zero.
            if (baseXoffsets == null || interval <= 0d)
                return result;

            double tolerance = ConstantProvider.GetDouble(4);
            foreach (double baseXoffset in baseXoffsets)
            {
                // C# % keeps the dividend's sign, so negative remainders are shifted up into [0,
                // interval); for example -1 with interval 4 becomes 3.
                double remainder = baseXoffset % interval;
                if (remainder < 0d)
                    remainder += interval;
                // Remainders within tolerance of either end of the interval snap to 0, so values
                // on both sides of the wrap merge.
                if (remainder < tolerance || interval - remainder < tolerance)
                {
                    remainder = 0d;
                }
                // Drops any remainder within 1.0 of one already kept, so the first one seen wins
                // and input order is preserved.
                if (!result.Any(x => Math.Abs(x - remainder) < 1.0))
                {
                    result.Add(remainder);
                }
            }
            return result;
        }

        // ── Honeycomb 인필 – IEnumerable<List<List<ScaledPoint>>> 진입점 ─────────
        public virtual List<List<Segment>> GetLateralHoneycombInfill(
            List<List<List<ScaledPoint>>> areaIslands,
            BoundingBox partBoundingBox,
            long extrusionWidthUM,
            double infillPercent,
            double infillAngleDegree,
            long infillExtensionUM,
            int layerIndex,
            double infillLayerHeightMM,
            long absoluteZUM,
            double lateralHoneycombOverhangAngleDegree = 60d,
            int multiLineCount = 1,
            double? geometryLayerHeightMM = null)
        {
            List<List<Segment>> list = new List<List<Segment>>();
            // Invalid input returns an empty list rather than throwing; otherwise each island is
            // built separately and the segment lists are concatenated.
            if (areaIslands == null
                || !areaIslands.Any()
                || partBoundingBox == null
                || extrusionWidthUM <= 0
                || infillPercent <= 0d)
                return list;

            foreach (List<List<ScaledPoint>> outline in areaIslands)
            {
                list.AddRange(HoneycombSegmentBuilder.Build(this, outline, partBoundingBox, extrusionWidthUM,
                    infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM,
                    lateralHoneycombOverhangAngleDegree, multiLineCount, geometryLayerHeightMM));
            }
            return list;
        }

        // ── Honeycomb 인필 – 계산 핵심 ───────────────────────────────
        public List<List<Segment>> GetLateralHoneycombInfill(
            List<List<ScaledPoint>> areaOutlines,
            BoundingBox partBoundingBox,
            long extrusionWidthUM,
            double infillPercent,
            double infillAngleDegree,
            long infillExtensionUM,
            int layerIndex,
            double infillLayerHeightMM,
            long absoluteZUM,
            double lateralHoneycombOverhangAngleDegree = 60d,
            int multiLineCount = 1,
            double? geometryLayerHeightMM = null)
        {
            // Same input guard as the island overload, so this core can also be called directly.
            if (areaOutlines == null
                || !areaOutlines.Any()
                || partBoundingBox == null
                || extrusionWidthUM <= 0
                || infillPercent <= 0d)
                return new List<List<Segment>>();

            double width = UnitConverter.ToMillimeters(extrusionWidthUM);
            // Limits multiLineCount to between 1 and a provider maximum, which widens the spacing
            // proportionally.
            int multiLine = Math.Clamp(multiLineCount, 1, ConstantProvider.GetInt32(2));
            double yoffset = width / PercentScaler.Scale(infillPercent) * multiLine;
            double period = ConstantProvider.GetDouble(140) * yoffset;
            // The slope magnitude is floored at the tolerance so the division for rise never
            // divides by zero.
            double slope = Math.Max(Math.Abs(AngleCalculator.Compute(lateralHoneycombOverhangAngleDegree, width,
                geometryLayerHeightMM ?? infillLayerHeightMM)), ConstantProvider.GetDouble(4));
            double rise = period / slope;
            double cycleHeight = ConstantProvider.GetDouble(17) * rise;
            double layerZ = UnitConverter.ToMillimeters(absoluteZUM);
            // Because cycleHeight is C17 times rise, phase reduces to layerZ / rise: the number of
            // rises climbed at this Z.
            double phase = ConstantProvider.GetDouble(17) * layerZ / cycleHeight;
            // Adding the tolerance before flooring keeps a phase that lands a hair under a whole
            // number from falling into the row below.
            long row = (long)Math.Floor(phase + ConstantProvider.GetDouble(4));

            // Rows use one offset except when row + 1 is a multiple of the provider's group size;
            // those rows get a mirrored pair.
            bool singleOffset = (row + 1) % ConstantProvider.GetInt32(8) != 0;
            // Integer division groups rows, and the group's parity switches the base offset
            // between 0 and one full period.
            double baseXoffset = (row + 1) / ConstantProvider.GetInt32(8) % 2 != 0 ? period : 0d;
            double lineSpacing = ConstantProvider.GetDouble(141) * yoffset;

            IReadOnlyList<double> offsets;
            if (singleOffset)
            {
                offsets = new double[] { baseXoffset };
            }
            else
            {
                // The fraction of phase past the row, clamped at zero because the tolerance can
                // make it slightly negative, spreads the two offsets symmetrically around the
                // base.
                double shift = Math.Max(0d, phase - row) * period;
                offsets = new double[] { -shift + baseXoffset, shift + baseXoffset };
            }

            // The offsets become line positions at lineSpacing, and the outline builder receives
            // that same spacing so both agree.
            IReadOnlyList<double> positions = ContourBuilder.Build(offsets, lineSpacing);
            return CuboidalOutlineBuilder.Build(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacing,
                infillAngleDegree, positions, infillExtensionUM, layerIndex);
        }

        // ── Triangles 인필 – IEnumerable<List<List<ScaledPoint>>> 진입점 ─────────
        public virtual List<List<Segment>> GetLateralTrianglesInfill(
            List<List<List<ScaledPoint>>> areaIslands,
            BoundingBox partBoundingBox,
            long extrusionWidthUM,
            double infillPercent,
            double infillAngleDegree,
            long infillExtensionUM,
            int layerIndex,
            double infillLayerHeightMM,
            long absoluteZUM,
            double lateralTriangleSideAngleDegree = 30d,
            double? geometryLayerHeightMM = null)
        {
            List<List<Segment>> list = new List<List<Segment>>();
            if (areaIslands == null
                || !areaIslands.Any()
                || partBoundingBox == null
                || extrusionWidthUM <= 0
                || infillPercent <= 0d)
                return list;

            foreach (List<List<ScaledPoint>> outline in areaIslands)
            {
                // Each island is built through TriangleSegmentBuilder and the results are
                // concatenated in island order.
                list.AddRange(TriangleSegmentBuilder.Build(this, outline, partBoundingBox, extrusionWidthUM,
                    infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM,
                    lateralTriangleSideAngleDegree, geometryLayerHeightMM));
            }
            return list;
        }

        // ── Triangles 인필 – 계산 핵심 ───────────────────────────────
        public List<List<Segment>> GetLateralTrianglesInfill(
            List<List<ScaledPoint>> areaOutlines,
            BoundingBox partBoundingBox,
            long extrusionWidthUM,
            double infillPercent,
            double infillAngleDegree,
            long infillExtensionUM,
            int layerIndex,
            double infillLayerHeightMM,
            long absoluteZUM,
            double lateralTriangleSideAngleDegree = 30d,
            double? geometryLayerHeightMM = null)
        {
            if (areaOutlines == null
                || !areaOutlines.Any()
                || partBoundingBox == null
                || extrusionWidthUM <= 0
                || infillPercent <= 0d)
                return new List<List<Segment>>();

            double width = UnitConverter.ToMillimeters(extrusionWidthUM);
            double yoffset = width / PercentScaler.Scale(infillPercent) * ConstantProvider.GetDouble(3);
            double layerZ = UnitConverter.ToMillimeters(absoluteZUM);
            // The geometry layer height overrides the infill layer height for spacing only; the
            // solid check below still uses infillLayerHeightMM.
            double position = TriangleSpacing.Compute(width, yoffset, lateralTriangleSideAngleDegree,
                geometryLayerHeightMM ?? infillLayerHeightMM);
            double baseXoffset = yoffset / (ConstantProvider.GetDouble(3) * position);

            // On solid layers, a bounded fill is returned at the infill angle shifted by a
            // provider constant, spaced at one extrusion width, with a default cancellation token,
            // so it cannot be cancelled.
            if (SolidLayerCheck.Check(layerZ, position, infillLayerHeightMM))
            {
                return CuboidalBoundedBuilder.Build(this, areaOutlines, partBoundingBox, extrusionWidthUM, width,
                    new double[] { infillAngleDegree + ConstantProvider.GetDouble(108) },
                    infillExtensionUM, true, false, null, default(CancellationToken));
            }

            // The offset is computed for +baseXoffset·Z and its mirror for −baseXoffset·Z; the
            // mirror is added only if it differs by more than tolerance on the yoffset-periodic
            // interval, so coinciding lines are not drawn twice.
            double offset = TriangleOffset.Compute(baseXoffset * layerZ, yoffset);
            double mirroredOffset = TriangleOffset.Compute(-baseXoffset * layerZ, yoffset);
            List<double> offsets = new List<double>() { offset };
            if (IntervalChecker.Distance(offset, mirroredOffset, yoffset) > ConstantProvider.GetDouble(4))
            {
                offsets.Add(mirroredOffset);
            }

            return CuboidalOutlineBuilder.Build(areaOutlines, partBoundingBox, extrusionWidthUM, yoffset,
                infillAngleDegree, offsets, infillExtensionUM, layerIndex);
        }

        // ── 레이어 솔리드 여부 판단 ─────────────────────────────────────────────
        public static bool IsLateralTrianglesSolidLayer(long extrusionWidthUM, double infillPercent,
            double sideAngleDegree, double geometryLayerHeightMM, double actualLayerHeightMM, long absoluteZUM)
        {
            // Repeats the core's spacing derivation, so callers can learn whether a layer will be
            // solid without generating segments; invalid width or percent reports false.
            if (extrusionWidthUM <= 0 || infillPercent <= 0d) return false;
            double width = UnitConverter.ToMillimeters(extrusionWidthUM);
            double yoffset = width / PercentScaler.Scale(infillPercent) * ConstantProvider.GetDouble(3);
            return SolidLayerCheck.Check(UnitConverter.ToMillimeters(absoluteZUM),
                TriangleSpacing.Compute(width, yoffset, sideAngleDegree, geometryLayerHeightMM),
                actualLayerHeightMM);
        }

        /// <summary>
        /// Floors the slope magnitude at the tolerance before dividing yoffset by C3 times it, then
        /// passes that quotient and the layer height to RatioCalculator.
        /// </summary>
        private static double ComputeAdjustedRatio(double width, double yoffset, double sideAngle,
            double layerHeight)
        {
            double slope = Math.Max(Math.Abs(AngleCalculator.Compute(sideAngle, width, layerHeight)),
                ConstantProvider.GetDouble(4));
            return RatioCalculator.Compute(yoffset / (ConstantProvider.GetDouble(3) * slope), layerHeight);
        }

        private static double WrapModulo2(double value, double period)
        {
            // Folds the value into [0, period) and snaps results within tolerance of either end to
            // 0; for example -0.5 with period 2 gives 1.5.
            double modulo = value % period;
            if (modulo < 0d)
                modulo += period;
            if (!(modulo < ConstantProvider.GetDouble(4)) && !(period - modulo < ConstantProvider.GetDouble(4)))
                return modulo;
            return 0d;
        }

        // ── 순환 주기 거리 계산 ───────────────────────────────────────────────
        private static double WrappedDistance(double first, double second, double period)
        {
            // For values already inside one period, this is the shorter way around the cycle: 0.2
            // and 1.9 with period 2 give delta 1.7 and a result of 0.3.
            double delta = Math.Abs(first - second);
            return Math.Min(delta, period - delta);
        }
    }
}
