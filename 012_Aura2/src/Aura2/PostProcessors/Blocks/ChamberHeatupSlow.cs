using Aura2.Slicer;
using Aura2.Aura.Models;
using Aura2.SettingsDB;

namespace Aura2.PostProcessors.Blocks
{
    public class ChamberHeatupSlow : PPBlock
    {

        private readonly int _temperature;
        private readonly int _index;
        private readonly int _previousTemperature;
        private readonly double _chamberHeatupSpeed;

        public virtual int Temperature { get => _temperature; }
        public int ChamberTemperature => Temperature;
        /// <summary>
        /// Tolerance in degrees for the wait on all heaters; no producer sets it yet.
        /// </summary>
        public int ThresholdOffsetTemperature { get; init; }
        /// <summary>
        /// Circulation fan speed while the chamber heats; no producer sets it yet.
        /// </summary>
        public int ExhaustFanSpeedPercent { get; init; }
        public int ChamberIndex { get => _index; }
        public virtual int PreviousTemperature { get => _previousTemperature; }
        public virtual double ChamberHeatupSpeed { get => _chamberHeatupSpeed; }

        protected ChamberHeatupSlow()
        {

        }
        public ChamberHeatupSlow(int temperature, int index, int previousTemperature, double chamberHeatupSpeed)
        {
            _index = index;
            _chamberHeatupSpeed = chamberHeatupSpeed;
            _previousTemperature = previousTemperature;
            _temperature = temperature;
        }



        public override double GetSeconds()
        {
            // Integer temperature difference divided by the heat-up rate, e.g. (60 - 40) / 0.5 =
            // 40 seconds.
            double div = (Temperature - PreviousTemperature) / ChamberHeatupSpeed;


            // A target at or below the previous temperature (cooling or no change) costs no time,
            // so negative results are clamped to zero.
            if (div > 0.0) return div;

            return 0.0;
        }
    }
}
