/*
 * Turns print blocks into Klipper-style G-code lines for this printer and estimates print time,
 * either from blocks or from existing G-code text. The move and arc overrides share one pattern:
 * subtract the active slot's calibration offsets, write only the axes whose rounded value differs
 * from the tracked current position, add extrusion words that depend on the slot's feeder type,
 * then update the tracked position and feed rate. The next block's output therefore depends on
 * these updates. EstimateTime runs the normal generation into a discarding writer while
 * `timingEstimator` is set, so the `ObserveGeneratedCode` override can forward code to a
 * `TimeCalculator`. EstimateGCode and EstimateGCodeDetailed feed text lines to their own local
 * calculator instead.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace Aura2.PostProcessors
{
    public class PostProcessorSk3 : PostProcessorKlipper
    {
        /// <summary>
        /// Non-null only inside EstimateTime, between its creation and the finally block. At any
        /// other time the ObserveGeneratedCode override ignores what it sees.
        /// </summary>
        private TimeCalculator timingEstimator;
        /// <summary>
        /// Passed with HeatingRates and ExtruderDimensions into every new TimeCalculator, so a
        /// change takes effect at the next estimate call.
        /// </summary>
        private Sk3TimingCalibration timingCalibration;
        private IReadOnlyDictionary<string, double> heatingRates;
        private IReadOnlyDictionary<int, Sk3ExtruderDimensions> extruderDimensions;
        /// <summary>
        /// Set by all three estimate methods after a run finishes. EstimateTime assigns it only if
        /// Generate and the ramp tail step complete without throwing, so a cancelled run leaves the
        /// previous breakdown in place.
        /// </summary>
        private Sk3TimingBreakdown lastTimingBreakdown;

        public Sk3TimingCalibration TimingCalibration
        {
            get => timingCalibration;
            set => timingCalibration = value;
        }

        public IReadOnlyDictionary<string, double> HeatingRates
        {
            get => heatingRates;
            set => heatingRates = value;
        }

        public IReadOnlyDictionary<int, Sk3ExtruderDimensions> ExtruderDimensions
        {
            get => extruderDimensions;
            set => extruderDimensions = value;
        }

        /// <summary>
        /// Only this class writes the value; callers read it after an estimate to get the detailed
        /// breakdown behind the returned totals.
        /// </summary>
        public Sk3TimingBreakdown LastTimingBreakdown
        {
            get => lastTimingBreakdown;
            private set => lastTimingBreakdown = value;
        }

        /// <summary>
        /// Reuses the real generation path, so the time is estimated from exactly the code this
        /// post-processor would emit. The text itself is thrown away.
        /// </summary>
        public TimeConsumption EstimateTime(List<PPBlock> blocks, PrinterState state, CancellationToken token, Action onWorkUnitCompleted = null)
        {
            timingEstimator = new TimeCalculator(TimingCalibration, HeatingRates, ExtruderDimensions);
            try
            {
                // TextWriter.Null discards the output, and the generated code reaches the
                // estimator only through the ObserveGeneratedCode override while the field is set.
                Generate(blocks, state, 7, TextWriter.Null, token, false, onWorkUnitCompleted);
                // Called before both snapshots, so anything the calculator still holds at the end
                // is counted in the breakdown and in the returned totals.
                timingEstimator.ApplyPendingTimingRampTail(token);
                LastTimingBreakdown = timingEstimator.GetBreakdownSnapshot();
                TimeConsumption result = timingEstimator.GetTimeConsumptionSnapshot();
                return result;
            }
            finally
            {
                // Cleared even when generation throws or is cancelled, so later Generate calls do
                // not feed an old calculator.
                timingEstimator = null;
            }
        }

        /// <summary>
        /// Estimates time for G-code text that already exists, one line at a time, with no blocks.
        /// It uses a local calculator, so it never touches the shared field used by EstimateTime.
        /// </summary>
        public TimeConsumption EstimateGCode(TextReader reader, CancellationToken token)
        {
            ArgumentNullException.ThrowIfNull(reader);

            TimeCalculator estimator = new TimeCalculator(TimingCalibration, HeatingRates, ExtruderDimensions);
            while (true)
            {
                string line = reader.ReadLine();
                // ReadLine returns null only at end of input, which ends the loop; empty lines are
                // still passed on.
                if (line == null)
                {
                    break;
                }

                // Cancellation is checked once per line, so a long file can be stopped between
                // lines.
                token.ThrowIfCancellationRequested();
                // Null is passed for the block because plain text carries no block information.
                estimator.ObserveGeneratedCode(null, line, token);
            }

            estimator.ApplyPendingTimingRampTail(token);
            LastTimingBreakdown = estimator.GetBreakdownSnapshot();
            return estimator.GetTimeConsumptionSnapshot();
        }

        /// <summary>
        /// Same loop as EstimateGCode, but it returns the breakdown snapshot and takes no
        /// TimeConsumption snapshot.
        /// </summary>
        public Sk3TimingBreakdown EstimateGCodeDetailed(TextReader reader, CancellationToken token)
        {
            ArgumentNullException.ThrowIfNull(reader);

            TimeCalculator estimator = new TimeCalculator(TimingCalibration, HeatingRates, ExtruderDimensions);
            while (true)
            {
                string line = reader.ReadLine();
                if (line == null)
                {
                    break;
                }

                token.ThrowIfCancellationRequested();
                estimator.ObserveGeneratedCode(null, line, token);
            }

            estimator.ApplyPendingTimingRampTail(token);
            Sk3TimingBreakdown result = estimator.GetBreakdownSnapshot();
            LastTimingBreakdown = result;
            return result;
        }

        protected override void ObserveGeneratedCode(PPBlock block, string code, CancellationToken token)
        {
            // Read once into a local so the null check and the call use the same reference.
            TimeCalculator activeEstimator = timingEstimator;
            if (activeEstimator == null)
            {
                return;
            }

            activeEstimator.ObserveGeneratedCode(block, code, token);
        }

        /// <summary>
        /// Tells the printer the total layer count; for example, a LayersCountValue of 120 gives
        /// `SET_PRINT_STATS_INFO TOTAL_LAYER=120`. The handler arguments are a literal length hint
        /// of 80 and one formatted hole.
        /// </summary>
        protected override string GetBlockCode(LayersCount block)
        {
            DefaultInterpolatedStringHandler builder = new(80, 1);
            builder.AppendLiteral("SET_PRINT_STATS_INFO TOTAL_LAYER=");
            builder.AppendFormatted(block.LayersCountValue);
            return builder.ToStringAndClear();
        }

        /// <summary>
        /// Builds a G0 line for a move given in scaled integer coordinates; each axis is divided by
        /// 1000.0 before the slot's calibration offset is subtracted.
        /// </summary>
        protected override string GetBlockCode(Move block)
        {
            int decimalPlacesCount = 5;
            SlotData currentSlot = GetSlotDataForExtruder(CurrentExtruderIndex);
            // The feed rate counts as changed only when it differs by more than
            // Precision.CompareDelta; the F word is then appended at the very end of the line.
            bool needSetFeedRate = Math.Abs(GetCurrentFeedRate() - block.MoveFeedRate) > Precision.CompareDelta;
            if (needSetFeedRate)
                SetCurrentFeedRate(block.MoveFeedRate);
            // Both filament amounts are recorded on the slot before any extrusion word is built
            // below.
            currentSlot.SetFilaAmountToFeed(block.FilamentLengthToShiftOnExtruder);
            currentSlot.SetFilaAmountToFeedUsingLinear(block.FilamentLengthOnExtruderUsingLinearMotor);
            StringBuilder builder = new StringBuilder();
            ScaledPoint movePoint = block.PrintPoint;
            builder.Append("G0");
            (string xPosString, long xPos) = DefaultCnf.GetCodeStringValue(movePoint.X / 1000.0 - currentSlot.CalibrationOffsetX);
            if (xPos != GetCurrentPosition().X)
            {
                builder.Append(" X");
                builder.Append(xPosString);
                builder.Append(" ");
            }
            (string yPosString, long yPos) = DefaultCnf.GetCodeStringValue(movePoint.Y / 1000.0 - currentSlot.CalibrationOffsetY);
            if (yPos != GetCurrentPosition().Y)
            {
                builder.Append(" Y");
                builder.Append(yPosString);
                builder.Append(" ");
            }

            (string zPosString, long zPos) = DefaultCnf.GetCodeStringValue(movePoint.Z / 1000.0 - currentSlot.CalibrationOffsetZ);
            if (zPos != GetCurrentPosition().Z)
            {
                builder.Append(" Z");
                builder.Append(zPosString);
                builder.Append(" ");
            }

            // With both feeders, each feeder's word is written only when its length exceeds
            // DefaultCnf.DefaultFilamentAmount. A MULT ratio is added only when both are written.
            if (currentSlot.UsedFeederType == UsedFeederType.Both)
            {
                // These start values are used for the MULT ratio only when both thresholds pass,
                // and both are then overwritten, so they never reach the division.
                double fromLinearToBowden = DefaultCnf.DefaultFilamentAmount;
                double fromBowden = DefaultCnf.DefaultFilamentAmount;

                if (block.FilamentLengthOnExtruderUsingLinearMotor > DefaultCnf.DefaultFilamentAmount)
                {
                    builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Linear));
                    // In the default unit mode the written amount comes from DefaultCnf's
                    // converted length scaled by the slot's SoftModeMultiplier. In millimetre mode
                    // the block's raw length is written instead.
                    if (!measureFilamentInMM)
                    {
                        SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                        fromLinearToBowden = DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier);
                    }
                    else if (measureFilamentInMM == true)
                    {
                        SingletonHolder0054.AppendNumber(builder, block.FilamentLengthOnExtruderUsingLinearMotor, decimalPlacesCount);
                        fromLinearToBowden = block.FilamentLengthOnExtruderUsingLinearMotor;
                    }
                    builder.Append(" ");
                }

                if (block.FilamentLengthToShiftOnExtruder > DefaultCnf.DefaultFilamentAmount)
                {
                    builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Bowden));
                    if (!measureFilamentInMM)
                    {
                        SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthBowden(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                        fromBowden = DefaultCnf.GetConvertedFilamentLengthBowden(currentSlot.SoftModeMultiplier);
                    }
                    else if (measureFilamentInMM == true)
                    {
                        SingletonHolder0054.AppendNumber(builder, block.FilamentLengthToShiftOnExtruder, decimalPlacesCount);
                        fromBowden = block.FilamentLengthToShiftOnExtruder;
                    }
                    builder.Append(" ");
                }

                if ((block.FilamentLengthOnExtruderUsingLinearMotor > DefaultCnf.DefaultFilamentAmount) && (block.FilamentLengthToShiftOnExtruder > DefaultCnf.DefaultFilamentAmount))
                {
                    // Ratio of the linear amount to the Bowden amount, rounded to 5 places with
                    // midpoints away from zero. Example: 2.0 and 3.0 give MULT=0.66667.
                    // InvariantCulture keeps the decimal point a dot.
                    double multiplier = Math.Round(fromLinearToBowden / fromBowden, decimalPlacesCount, MidpointRounding.AwayFromZero);
                    builder.Append("MULT=" + multiplier.ToString(CultureInfo.InvariantCulture));
                    builder.Append(" ");
                }
            }
            else if (currentSlot.UsedFeederType == UsedFeederType.Linear)
            {
                builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Linear));
                if (!measureFilamentInMM)
                {
                    SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                }
                else if (measureFilamentInMM == true)
                {
                    SingletonHolder0054.AppendNumber(builder, block.FilamentLengthOnExtruderUsingLinearMotor, decimalPlacesCount);
                }
                builder.Append(" ");
            }


            // Stores the rounded values, including axes that were not written, since those already
            // equal the tracked ones; the next block compares against this.
            SetCurrentPosition(new ScaledPoint(xPos, yPos, zPos));

            if (needSetFeedRate)
            {
                builder.Append("F");
                // The rate is multiplied by DefaultCnf.MMSToMMM and cast to int, so any fractional
                // part is dropped before it is written (1530.9 would become 1530).
                SingletonHolder0054.AppendNumber(builder, (int)(block.MoveFeedRate * DefaultCnf.MMSToMMM), decimalPlacesCount);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same output as the scaled Move override, but the point is already in double units, so no
        /// division by 1000 is applied.
        /// </summary>
        protected override string GetBlockCode(ModelMoveD block)
        {
            int decimalPlacesCount = 5;
            SlotData currentSlot = GetSlotDataForExtruder(CurrentExtruderIndex);
            bool needSetFeedRate = Math.Abs(GetCurrentFeedRate() - block.MoveFeedRate) > Precision.CompareDelta;
            if (needSetFeedRate)
                SetCurrentFeedRate(block.MoveFeedRate);
            currentSlot.SetFilaAmountToFeed(block.FilamentLengthToShiftOnExtruder);
            currentSlot.SetFilaAmountToFeedUsingLinear(block.FilamentLengthOnExtruderUsingLinearMotor);
            StringBuilder builder = new StringBuilder();
            ModelPathPointD movePoint = block.PrintPoint;
            builder.Append("G0");
            (string xPosString, long xPos) = DefaultCnf.GetCodeStringValue(movePoint.X - currentSlot.CalibrationOffsetX);
            if (xPos != GetCurrentPosition().X)
            {
                builder.Append(" X");
                builder.Append(xPosString);
                builder.Append(" ");
            }
            (string yPosString, long yPos) = DefaultCnf.GetCodeStringValue(movePoint.Y - currentSlot.CalibrationOffsetY);
            if (yPos != GetCurrentPosition().Y)
            {
                builder.Append(" Y");
                builder.Append(yPosString);
                builder.Append(" ");
            }

            (string zPosString, long zPos) = DefaultCnf.GetCodeStringValue(movePoint.Z - currentSlot.CalibrationOffsetZ);
            if (zPos != GetCurrentPosition().Z)
            {
                builder.Append(" Z");
                builder.Append(zPosString);
                builder.Append(" ");
            }

            if (currentSlot.UsedFeederType == UsedFeederType.Both)
            {
                double fromLinearToBowden = DefaultCnf.DefaultFilamentAmount;
                double fromBowden = DefaultCnf.DefaultFilamentAmount;

                if (block.FilamentLengthOnExtruderUsingLinearMotor > DefaultCnf.DefaultFilamentAmount)
                {
                    builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Linear));
                    if (!measureFilamentInMM)
                    {
                        SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                        fromLinearToBowden = DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier);
                    }
                    else if (measureFilamentInMM == true)
                    {
                        SingletonHolder0054.AppendNumber(builder, block.FilamentLengthOnExtruderUsingLinearMotor, decimalPlacesCount);
                        fromLinearToBowden = block.FilamentLengthOnExtruderUsingLinearMotor;
                    }
                    builder.Append(" ");
                }

                if (block.FilamentLengthToShiftOnExtruder > DefaultCnf.DefaultFilamentAmount)
                {
                    builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Bowden));
                    if (!measureFilamentInMM)
                    {
                        SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthBowden(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                        fromBowden = DefaultCnf.GetConvertedFilamentLengthBowden(currentSlot.SoftModeMultiplier);
                    }
                    else if (measureFilamentInMM == true)
                    {
                        SingletonHolder0054.AppendNumber(builder, block.FilamentLengthToShiftOnExtruder, decimalPlacesCount);
                        fromBowden = block.FilamentLengthToShiftOnExtruder;
                    }
                    builder.Append(" ");
                }

                if ((block.FilamentLengthOnExtruderUsingLinearMotor > DefaultCnf.DefaultFilamentAmount) && (block.FilamentLengthToShiftOnExtruder > DefaultCnf.DefaultFilamentAmount))
                {
                    double multiplier = Math.Round(fromLinearToBowden / fromBowden, decimalPlacesCount, MidpointRounding.AwayFromZero);
                    builder.Append("MULT=" + multiplier.ToString(CultureInfo.InvariantCulture));
                    builder.Append(" ");
                }
            }
            else if (currentSlot.UsedFeederType == UsedFeederType.Linear)
            {
                builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Linear));
                if (!measureFilamentInMM)
                {
                    SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                }
                else if (measureFilamentInMM == true)
                {
                    SingletonHolder0054.AppendNumber(builder, block.FilamentLengthOnExtruderUsingLinearMotor, decimalPlacesCount);
                }
                builder.Append(" ");
            }


            SetCurrentPosition(new ScaledPoint(xPos, yPos, zPos));

            if (needSetFeedRate)
            {
                builder.Append("F");
                SingletonHolder0054.AppendNumber(builder, (int)(block.MoveFeedRate * DefaultCnf.MMSToMMM), decimalPlacesCount);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builds an arc line: G2 when the arc turns clockwise, otherwise G3. Unlike the linear
        /// moves, the axis values are formatted directly from doubles.
        /// </summary>
        protected override string GetBlockCode(ArcMove block)
        {
            int decimalPlacesCount = 5;
            SlotData currentSlot = GetSlotDataForExtruder(CurrentExtruderIndex);
            bool needSetFeedRate = Math.Abs(GetCurrentFeedRate() - block.MoveFeedRate) > Precision.CompareDelta;
            if (needSetFeedRate)
                SetCurrentFeedRate(block.MoveFeedRate);
            currentSlot.SetFilaAmountToFeed(block.FilamentLengthToShiftOnExtruder);
            currentSlot.SetFilaAmountToFeedUsingLinear(block.FilamentLengthOnExtruderUsingLinearMotor);
            StringBuilder builder = new StringBuilder();
            ScaledPoint movePoint = block.PrintPoint;
            builder.Append(block.ArcClockwiseRotation ? "G2" : "G3");

            // The tracked value is the calibrated millimetre value times 1000, cast to int, which
            // truncates toward zero. Example: X = 100250 with no offset gives 100.25 and xPos
            // 100250. The written text uses AppendNumber with 5 decimal places, not
            // GetCodeStringValue.
            double calibratedX = movePoint.X / 1000.0 - currentSlot.CalibrationOffsetX;
            int xPos = (int)(calibratedX * 1000.0);
            if (xPos != GetCurrentPosition().X)
            {
                builder.Append(" X");
                SingletonHolder0054.AppendNumber(builder, calibratedX, decimalPlacesCount);
                builder.Append(" ");
            }
            double calibratedY = movePoint.Y / 1000.0 - currentSlot.CalibrationOffsetY;
            int yPos = (int)(calibratedY * 1000.0);
            if (yPos != GetCurrentPosition().Y)
            {
                builder.Append(" Y");
                SingletonHolder0054.AppendNumber(builder, calibratedY, decimalPlacesCount);
                builder.Append(" ");
            }

            double calibratedZ = movePoint.Z / 1000.0 - currentSlot.CalibrationOffsetZ;
            int zPos = (int)(calibratedZ * 1000.0);
            if (zPos != GetCurrentPosition().Z)
            {
                builder.Append(" Z");
                SingletonHolder0054.AppendNumber(builder, calibratedZ, decimalPlacesCount);
                builder.Append(" ");
            }

            ScaledPoint centerPoint = block.CenterPoint;
            ScaledPoint prevCenterPoint = block.PrevCenterPoint;

            double offsetX = (centerPoint.X - prevCenterPoint.X) / 1000.0;
            double offsetY = (centerPoint.Y - prevCenterPoint.Y) / 1000.0;
            builder.Append(" I");
            SingletonHolder0054.AppendNumber(builder, offsetX, decimalPlacesCount);
            builder.Append(" ");
            builder.Append(" J");
            SingletonHolder0054.AppendNumber(builder, offsetY, decimalPlacesCount);
            builder.Append(" ");

            // On arcs only a linear-only slot gets an extrusion word; a slot using both feeders,
            // or any other type, gets none.
            if (currentSlot.UsedFeederType != UsedFeederType.Both)
            {
                if (currentSlot.UsedFeederType == UsedFeederType.Linear)
                {
                    builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Linear));
                    if (!measureFilamentInMM)
                    {
                        SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                    }
                    else if (measureFilamentInMM == true)
                    {
                        SingletonHolder0054.AppendNumber(builder, block.FilamentLengthOnExtruderUsingLinearMotor, decimalPlacesCount);
                    }
                    builder.Append(" ");
                }
            }

            // The int positions computed above become the tracked position, so rounding here can
            // differ from the GetCodeStringValue rounding the linear moves use.
            SetCurrentPosition(new ScaledPoint(xPos, yPos, zPos));

            if (needSetFeedRate)
            {
                builder.Append("F");
                SingletonHolder0054.AppendNumber(builder, (int)(block.MoveFeedRate * DefaultCnf.MMSToMMM), decimalPlacesCount);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Double-unit arc variant: the axes use GetCodeStringValue like ModelMoveD, and the I/J
        /// differences are written without division.
        /// </summary>
        protected override string GetBlockCode(ModelArcMoveD block)
        {
            int decimalPlacesCount = 5;
            SlotData currentSlot = GetSlotDataForExtruder(CurrentExtruderIndex);
            bool needSetFeedRate = Math.Abs(GetCurrentFeedRate() - block.MoveFeedRate) > Precision.CompareDelta;
            if (needSetFeedRate)
                SetCurrentFeedRate(block.MoveFeedRate);
            currentSlot.SetFilaAmountToFeed(block.FilamentLengthToShiftOnExtruder);
            currentSlot.SetFilaAmountToFeedUsingLinear(block.FilamentLengthOnExtruderUsingLinearMotor);
            StringBuilder builder = new StringBuilder();
            ModelPathPointD movePoint = block.PrintPoint;
            builder.Append(block.ArcClockwiseRotation ? "G2" : "G3");

            (string xPosString, long xPos) = DefaultCnf.GetCodeStringValue(movePoint.X - currentSlot.CalibrationOffsetX);
            if (xPos != GetCurrentPosition().X)
            {
                builder.Append(" X");
                builder.Append(xPosString);
                builder.Append(" ");
            }
            (string yPosString, long yPos) = DefaultCnf.GetCodeStringValue(movePoint.Y - currentSlot.CalibrationOffsetY);
            if (yPos != GetCurrentPosition().Y)
            {
                builder.Append(" Y");
                builder.Append(yPosString);
                builder.Append(" ");
            }

            (string zPosString, long zPos) = DefaultCnf.GetCodeStringValue(movePoint.Z - currentSlot.CalibrationOffsetZ);
            if (zPos != GetCurrentPosition().Z)
            {
                builder.Append(" Z");
                builder.Append(zPosString);
                builder.Append(" ");
            }

            ModelPathPointD centerPoint = block.CenterPoint;
            ModelPathPointD prevCenterPoint = block.PrevCenterPoint;

            double offsetX = (centerPoint.X - prevCenterPoint.X);
            double offsetY = (centerPoint.Y - prevCenterPoint.Y);
            builder.Append(" I");
            SingletonHolder0054.AppendNumber(builder, offsetX, decimalPlacesCount);
            builder.Append(" ");
            builder.Append(" J");
            SingletonHolder0054.AppendNumber(builder, offsetY, decimalPlacesCount);
            builder.Append(" ");

            if (currentSlot.UsedFeederType != UsedFeederType.Both)
            {
                if (currentSlot.UsedFeederType == UsedFeederType.Linear)
                {
                    builder.Append(GetMoveDeltaExtrusionCode(currentSlot, FeederType.Linear));
                    if (!measureFilamentInMM)
                    {
                        SingletonHolder0054.AppendNumber(builder, DefaultCnf.GetConvertedFilamentLengthLinear(currentSlot.SoftModeMultiplier), decimalPlacesCount);
                    }
                    else if (measureFilamentInMM == true)
                    {
                        SingletonHolder0054.AppendNumber(builder, block.FilamentLengthOnExtruderUsingLinearMotor, decimalPlacesCount);
                    }
                    builder.Append(" ");
                }
            }

            SetCurrentPosition(new ScaledPoint(xPos, yPos, zPos));

            if (needSetFeedRate)
            {
                builder.Append("F");
                SingletonHolder0054.AppendNumber(builder, (int)(block.MoveFeedRate * DefaultCnf.MMSToMMM), decimalPlacesCount);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns to the last print point after a tool change or similar block. All three axis
        /// values are computed first, because both branches need at least Z.
        /// </summary>
        protected override string GetBlockCode(RestoreToolPosition block)
        {
            int decimalPlacesCount = 5;
            SlotData restoreLastExtruder = GetSlotDataForExtruder(CurrentExtruderIndex);
            StringBuilder builder = new StringBuilder();
            ModelPathPointD lastPrintPoint = block.LastPrintPoint;
            (string zPosString, long zPos) = DefaultCnf.GetCodeStringValue(lastPrintPoint.Z - restoreLastExtruder.CalibrationOffsetZ);
            (string yPosString, long yPos) = DefaultCnf.GetCodeStringValue(lastPrintPoint.Y - restoreLastExtruder.CalibrationOffsetY);
            (string xPosString, long xPos) = DefaultCnf.GetCodeStringValue(lastPrintPoint.X - restoreLastExtruder.CalibrationOffsetX);
            // An unused block writes no text but still changes state: Z is taken from the last
            // print point and the feed rate becomes RestoreFeedRate. The next move's change checks
            // then compare against these values.
            if (!block.IsUsed)
            {
                SetCurrentPosition(new(GetCurrentPosition().X, GetCurrentPosition().Y, zPos));
                SetCurrentFeedRate(block.RestoreFeedRate);
            }
            else
            {
                lastPrintPoint = block.LastPrintPoint;
                // When used, all three axes and F are written unconditionally, with no comparison
                // to the tracked position, and the tracked feed rate becomes MoveFeedRate.
                builder.Append("G0");
                builder.Append(" X");
                builder.Append(xPosString);
                builder.Append(" Y");
                builder.Append(yPosString);
                builder.Append(" Z");

                builder.Append(zPosString);
                builder.Append(" F");
                SetCurrentFeedRate(block.MoveFeedRate);
                SingletonHolder0054.AppendNumber(builder, (int)(block.MoveFeedRate * DefaultCnf.MMSToMMM), decimalPlacesCount);
                SetCurrentPosition(new(xPos, yPos, zPos));
            }

            return builder.ToString();
        }

        protected override string GetBlockCode(ChangeExtruder block)
        {
            // Switched before anything else, so every later move reads the new extruder's slot
            // data and calibration offsets.
            SetCurrentExtruderIndex(block.ChangeHead);

            // Enum.GetName returns null for a value that is not a named member, and string.Format
            // then writes nothing after FEEDERTYPE=.
            string feederType = Enum.GetName(typeof(FeederType), block.UsedFeeder);
            if (block.UseRetract == false)
            {
                // Example: ChangeHead 1, feeder Linear, no retract gives
                // `SELECT_EXTRUDER_WITHOUT_RETRACT TOOL=1 FEEDERTYPE=Linear ` with a trailing
                // space. With retract the command is SELECT_EXTRUDER.
                return string.Format(CultureInfo.InvariantCulture, "SELECT_EXTRUDER_WITHOUT_RETRACT TOOL={0} FEEDERTYPE={1} ", block.ChangeHead, feederType);
            }
            else
                return string.Format(CultureInfo.InvariantCulture, "SELECT_EXTRUDER TOOL={0} FEEDERTYPE={1} ", block.ChangeHead, feederType);
        }
    }
}
