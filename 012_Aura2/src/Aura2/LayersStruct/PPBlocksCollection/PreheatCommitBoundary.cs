/*
 * Computes a heat-up time for one print slot and an end index into a list of post-processor blocks
 * for a session. GetHeatupTime divides the difference of two slot totals by the extruder's
 * feed-rate total. GetStableEnd returns the whole block count when the session's postprocessor
 * matches a constant. Otherwise it takes the largest duration among flagged material and composite
 * slots and passes it to BoundaryIndexCalculator.
 */
namespace Aura2.LayersStruct.PPBlocksCollection {
    public static class PreheatCommitBoundary {
        public static double GetHeatupTime(Aura2.SettingsDB.Settings.PrintSettings.ISEMPP slot) {
            // Double division does not throw, so a zero feed-rate total gives infinity or NaN.
            return (SlotDurationSource.Get(SingletonHolder1058.Get(slot)).Total - PreheatDurationSource.Get(SingletonHolder1058.Get(slot)).Total) / FeedRateSource.Get(ExtruderResolver.Get(slot)).Total;
        }
        public static int GetStableEnd(System.Collections.Generic.List<Aura2.PostProcessors.Blocks.PPBlock> blocks, Aura2.SettingsDB.Models.SessionSet session) {
            if ((int)PostprocessorSelector.Get(session) == ConstantProvider.GetConstant(8)) {
                return blocks.Count;
            }
            // The seed is both the lower bound for a valid duration and the marker tested below.
            // The maximum stays at the seed when no flagged slot has a larger duration.
            double maxDuration = ConstantProvider.NumericConstants(7);
            // Material slots are scanned before composite slots, so an invalid duration in an
            // earlier slot stops the scan before later slots are read.
            foreach (Aura2.SettingsDB.Settings.PrintSettings.ISEMPP slot in System.Linq.Enumerable.Concat<Aura2.SettingsDB.Settings.PrintSettings.ISEMPP>(System.Linq.Enumerable.Cast<Aura2.SettingsDB.Settings.PrintSettings.ISEMPP>(SessionMaterialSelector.Get(session)), SessionCompositeSelector.Get(session))) {
                if (!SlotFlagSource.Get(SingletonHolder1058.Get(slot)).Total) {
                    continue;
                }
                double duration = SlotValueSource.Get(slot);
                if (double.IsNaN(duration) || double.IsInfinity(duration) || duration < ConstantProvider.NumericConstants(7)) {
                    // FindLastIndex returns -1 when there is no ChangeExtruder block, and Max
                    // turns that case into 0.
                    return System.Math.Max(0, blocks.FindLastIndex(block => block is Aura2.PostProcessors.Blocks.ChangeExtruder));
                }
                maxDuration = System.Math.Max(maxDuration, duration);
            }
            if (maxDuration == ConstantProvider.NumericConstants(7)) {
                return blocks.Count;
            }
            // A negative result from the calculator is clamped to 0.
            return System.Math.Max(0, BoundaryIndexCalculator.Get(SessionLengthSource.Get(SessionMapper.Get(session)), blocks, maxDuration));
        }
    }
}
