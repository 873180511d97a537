/*
 * Turns wall-planner options into a layered thickness model and answers track-count, per-track
 * thickness and layout queries from it. The constructor takes a maximum and a reference thickness
 * from the options, or from an earlier strategy given as a base, and lets explicit arguments
 * override both. It then derives two clamped upper bounds and stacks quadratic, wrapped, offset,
 * optional shifted and capped models, keeping only the outermost in _layoutTable. Queries
 * range-check the track count against MaximumTrackCount before delegating, and Compute also checks
 * the returned draft before splitting it into kept tracks and suppressed widths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public sealed class AdaptiveWallTrackLayoutStrategy
    {
        private const double PhysicalOffsetRatio = 0.5;

        private readonly AdaptiveWallPlannerOptions _options;
        private readonly ThicknessModelBase _layoutTable;
        private readonly long _baseThicknessUM;
        private readonly long _referenceThicknessUM;
        internal long BaseThicknessUM => _baseThicknessUM;
        /// <summary>
        /// The float cast means the result carries only single precision even though the property
        /// is typed double.
        /// </summary>
        internal double ThicknessRatio => (float)(_options.TransitionScale * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58));
        /// <summary>
        /// Returns this unless the base thickness equals the compared constant; otherwise builds a
        /// new strategy from a clone of the options with this instance as its base, so the new one
        /// takes its maximum and reference thickness from this one without sharing its options
        /// object.
        /// </summary>
        internal AdaptiveWallTrackLayoutStrategy Normalize()
        {
            if (BaseThicknessUM != ConstantProvider.GetConstant(0)) return this;
            return new AdaptiveWallTrackLayoutStrategy(_options.Clone(), this);
        }
        /// <summary>
        /// Skips the base-layout path and passes all three thicknesses as explicit overrides, which
        /// also switches the constructor to the interval-based bound calculation.
        /// </summary>
        internal static AdaptiveWallTrackLayoutStrategy Create(AdaptiveWallPlannerOptions options, long baseThicknessUM, long maximumThicknessUM, long referenceThicknessUM) => new(options, null, baseThicknessUM, maximumThicknessUM, referenceThicknessUM);
        public AdaptiveWallTrackLayoutStrategy(AdaptiveWallPlannerOptions options) : this(options, null) { }
        private AdaptiveWallTrackLayoutStrategy(AdaptiveWallPlannerOptions options, AdaptiveWallTrackLayoutStrategy? baseLayout,
            long? baseThicknessUM = null, long? maximumThicknessUM = null, long? referenceThicknessUM = null)
        {
            // Options are validated before any thickness is read from them, so bad options throw
            // here rather than inside a model.
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _options.Validate();
            var maximumThickness = options.GetWallThicknessUM(ConstantProvider.GetConstant(3));
            var referenceThickness = options.MaximumWallLineCount > ConstantProvider.GetConstant(0)
                ? options.GetWallThicknessUM(ConstantProvider.GetConstant(0))
                : Math.Max(options.MinimumWallThicknessUM, options.BeadWidth);
            // Provisional value chosen by whether a base layout exists; the assignment below
            // replaces it only when baseThicknessUM is supplied, since BaseThicknessUM reads this
            // same field.
            _baseThicknessUM = baseLayout is null ? ConstantProvider.GetConstant(0) : ConstantProvider.GetConstant(9);
            if (baseLayout is not null)
            {
                // With a base layout, its options and reachable thickness replace the values just
                // taken from the new options.
                maximumThickness = Convert.ToInt64(baseLayout.PlannerOptions.GetWallThicknessUM(ConstantProvider.GetConstant(3)));
                referenceThickness = Convert.ToInt64(baseLayout.GetReachableThicknessUM());
            }
            _baseThicknessUM = baseThicknessUM ?? BaseThicknessUM;
            maximumThickness = maximumThicknessUM ?? maximumThickness;
            referenceThickness = referenceThicknessUM ?? referenceThickness;
            _referenceThicknessUM = referenceThickness;
            // Bounds use the base layout's options when there is one, while the models below are
            // still fed from the new options.
            var phaseOptions = baseLayout is not null ? baseLayout.PlannerOptions : null;
            phaseOptions ??= options;
            var topologyUpperBound = ComputeTopologyUpperBound(phaseOptions);
            var physicalUpperBound = ComputePhysicalUpperBound(phaseOptions);
            // With an explicit base thickness, both bounds are recomputed from an interval scaled
            // from it, each end thickness widened by a share of the bead width, and clamped to the
            // same range as the helper methods.
            if (baseThicknessUM.HasValue)
            {
                var referenceInterval = baseThicknessUM.Value * ConstantProvider.NumericConstants(9);
                var localInterval = (float)(options.BeadWidth / referenceInterval);
                var topologyEndInterval = (float)(maximumThickness / referenceInterval) + localInterval * ConstantProvider.FloatConstants(8);
                var physicalEndInterval = (float)(referenceThickness / referenceInterval) + localInterval * ConstantProvider.FloatConstants(8);
                topologyUpperBound = Math.Clamp(ConstantProvider.NumericConstants(3) * options.StandardWidth / referenceInterval / topologyEndInterval - ConstantProvider.NumericConstants(2),
                    ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(159));
                physicalUpperBound = Math.Clamp(options.StandardWidth / referenceInterval / physicalEndInterval,
                    ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(159));
            }
            // Each later wrapper holds the previous model and, through the base copy constructor,
            // inherits its thickness, ratios, offset, scale and step.
            ThicknessModelBase phases = new QuadraticThicknessModel(referenceThickness, options.TransitionOffsetUM, options.TransitionScale,
                topologyUpperBound, physicalUpperBound, options.TransitionSmoothingRadius, BaseThicknessUM);
            phases = new WrappedThicknessModel(maximumThickness, ConstantProvider.NumericConstants(16), phases);
            phases = new OffsetThicknessModel(phases, options.OuterWallLineWidth, options.StandardWidth);
            // The shift layer is added only when a nonzero minimum odd wall line width is set.
            if (options.MinimumOddWallLineWidth != 0L)
            {
                phases = new ShiftedThicknessModel(options.MinimumOddWallLineWidth, phases);
            }
            // The capped layer is outermost, so every query reaches the chain through it, limited
            // by MaximumPrintableTrackCount.
            _layoutTable = new CappedThicknessModel(MaximumPrintableTrackCount, phases);
        }

        /// <summary>
        /// checked turns an overflowing product into an OverflowException instead of a wrapped
        /// value.
        /// </summary>
        public int MaximumPrintableTrackCount => checked(_options.MaximumWallLineCount * ConstantProvider.GetConstant(5));

        public int MaximumTrackCount => checked(MaximumPrintableTrackCount + ConstantProvider.GetConstant(0));

        internal AdaptiveWallPlannerOptions PlannerOptions => _options;

        internal long ReferenceThicknessUM => _referenceThicknessUM;

        /// <summary>
        /// Uses the lower-count check, which rejects MaximumTrackCount itself, unlike the inclusive
        /// checks in GetTrackThicknessesUM and GetIdealThicknessUM.
        /// </summary>
        internal long GetTrackThicknessUM(int trackCount) { ValidateLowerTrackCount(trackCount); return _layoutTable.GetTrackThicknessUM(trackCount); }

        internal double GetTrackRatio(int trackCount) { ValidateLowerTrackCount(trackCount); return _layoutTable.GetTrackRatio(trackCount); }
        internal IReadOnlyList<long> GetTrackThicknessesUM(int trackCount)
        {
            if (trackCount < ConstantProvider.GetConstant(3) || trackCount > MaximumTrackCount) throw new ArgumentOutOfRangeException(nameof(trackCount));
            return _layoutTable.GetTrackThicknessesUM(trackCount);
        }
        /// <summary>
        /// No range check here; the checked cast throws OverflowException if the model returns a
        /// count that does not fit in an int.
        /// </summary>
        public int GetTrackCount(long localThicknessUM) => checked((int)_layoutTable.GetTrackCount(localThicknessUM));
        public long GetTransitionThicknessUM(int lowerTrackCount) { ValidateLowerTrackCount(lowerTrackCount); return _layoutTable.GetTransitionThicknessUM(lowerTrackCount); }
        public long GetIdealThicknessUM(int trackCount)
        {
            if (trackCount < ConstantProvider.GetConstant(3) || trackCount > MaximumTrackCount) throw new ArgumentOutOfRangeException(nameof(trackCount));
            return _layoutTable.GetIdealThicknessUM(trackCount);
        }
        /// <summary>
        /// Range-checks first, then clamps: with a printable maximum of 12 and an in-range count of
        /// 15, returns 12; a count of 9 stays 9.
        /// </summary>
        public int GetPrintableTrackCount(int topologyTrackCount)
        {
            if (topologyTrackCount < ConstantProvider.GetConstant(3) || topologyTrackCount > MaximumTrackCount)
                throw new ArgumentOutOfRangeException(nameof(topologyTrackCount));
            return Math.Min(topologyTrackCount, MaximumPrintableTrackCount);
        }
        /// <summary>
        /// The model picks the count for the thickness, and that count still passes through the
        /// overload's range check.
        /// </summary>
        public AdaptiveWallTrackLayout Compute(long localThicknessUM) => Compute(localThicknessUM, GetTrackCount(localThicknessUM));
        public AdaptiveWallTrackLayout Compute(long localThicknessUM, int trackCount)
        {
            if (trackCount < ConstantProvider.GetConstant(3) || trackCount > MaximumTrackCount)
                throw new ArgumentOutOfRangeException(nameof(trackCount));

            var layoutData = _layoutTable.ComputeLayout(localThicknessUM, trackCount);
            // Throws InvalidOperationException if the draft's thickness differs from the requested
            // one, its two value lists differ in length, or any entry fails the value checks.
            if (layoutData.ThicknessUM != localThicknessUM || layoutData.PrimaryValues.Count != layoutData.SecondaryValues.Count
                || layoutData.PrimaryValues.Any(value => value < ConstantProvider.GetConstant(3))
                || layoutData.SecondaryValues.Any(value => (double.IsFinite(value) ? 1 : 0) == ConstantProvider.GetConstant(3)))
            {
                throw new InvalidOperationException("The locked transition thickness does not have a stable 2N+1 layout.");
            }

            var positiveOffsets = new List<long>();
            var actualOffsets = new List<double>();
            var negativeOffsets = new List<double>();
            // Entries are read pairwise by index: a zero primary value sends its secondary value
            // to the suppressed widths, any other pair becomes a track offset and width.
            for (var i = ConstantProvider.GetConstant(3); i < layoutData.PrimaryValues.Count; i += ConstantProvider.GetConstant(0))
            {
                if (layoutData.PrimaryValues[i] == 0L)
                {
                    negativeOffsets.Add(layoutData.SecondaryValues[i]);
                    continue;
                }

                positiveOffsets.Add(layoutData.PrimaryValues[i]);
                actualOffsets.Add(layoutData.SecondaryValues[i]);
            }

            // TrackCount keeps the requested count only when it exceeds the printable maximum and
            // the kept tracks filled that maximum; with a maximum of 10 and a request of 12, 10
            // kept tracks gives 12, 8 kept gives 8. MinimumWidthUM never drops below the constant
            // floor.
            var completedLayout = new AdaptiveWallTrackLayout
            {
                ThicknessUM = layoutData.ThicknessUM,
                TrackCount = trackCount > MaximumPrintableTrackCount && positiveOffsets.Count == MaximumPrintableTrackCount ? trackCount : positiveOffsets.Count,
                TrackOffsetsUM = positiveOffsets,
                TrackWidthsUM = actualOffsets,
                SuppressedWidthsUM = negativeOffsets,
                MinimumWidthUM = Math.Max((long)ConstantProvider.GetConstant(3), layoutData.EndThicknessUM),
                ExceedsPrintableTrackCount = trackCount > MaximumPrintableTrackCount,
                IsSingleTrack = layoutData.Phases.HasFlag((AdaptiveWallTrackLayoutPhases)ConstantProvider.GetConstant(12))
                    ? positiveOffsets.Count == ConstantProvider.GetConstant(0)
                    : ConstantProvider.GetConstant(3) != 0,
                Phases = layoutData.Phases,
            };
            return completedLayout;
        }

        private void ValidateLowerTrackCount(int trackCount) { if (trackCount < ConstantProvider.GetConstant(3) || trackCount >= MaximumTrackCount) throw new ArgumentOutOfRangeException(nameof(trackCount), $"{nameof(trackCount)} must be at least three and less than {nameof(MaximumTrackCount)}."); }
        /// <summary>
        /// The starting thickness is at least BeadWidth, which bounds the divisor from below before
        /// the result is offset and clamped to the shared range.
        /// </summary>
        private static double ComputeTopologyUpperBound(AdaptiveWallPlannerOptions options)
        {
            var startThickness = Math.Max(options.GetWallThicknessUM(ConstantProvider.GetConstant(3)), options.BeadWidth);
            return Math.Clamp(ConstantProvider.NumericConstants(3) * options.StandardWidth / startThickness - ConstantProvider.NumericConstants(2),
                ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(159));
        }

        /// <summary>
        /// Divides StandardWidth by the larger of the minimum wall thickness and the bead width;
        /// the double cast keeps the division fractional before clamping.
        /// </summary>
        private static double ComputePhysicalUpperBound(AdaptiveWallPlannerOptions options)
        {
            var startThickness = Math.Max(Math.Max(options.MinimumWallThicknessUM, options.BeadWidth), options.BeadWidth);
            return Math.Clamp((double)options.StandardWidth / startThickness, ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(159));
        }
    }
}
