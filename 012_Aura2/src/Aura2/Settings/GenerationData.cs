using Aura2.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.Settings
{
    /// <summary>
    /// Обмен параметрами и данными между ядром и хостом
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class GenerationData
    {
        /// <summary>
        /// Процент обработки входных данных
        /// </summary>
        public int PercentProgress
        {
            get => _percentProgress;
            private set
            {
                if (_percentProgress == value) return;
                _percentProgress = value;
                PercentProgressChanged?.Invoke(this, null);
            }
        }
        private int _percentProgress = 0;
        public event EventHandler PercentProgressChanged;

        /// <summary>
        /// Текущее смещение.
        /// </summary>
        public int Tick 
        {
            get => _tick;
            private set => _tick = value;
        }
        private int _tick = 0;

        /// <summary>
        /// The increment is atomic, but the later read of Tick and the percent update are not, so
        /// concurrent callers may publish percentages out of order.
        /// </summary>
        public void IncrementTick()
        {
            Interlocked.Increment(ref _tick);
            // Integer percentage: 7 ticks of 20 gives 35. MaxTicks of zero throws
            // DivideByZeroException, and Tick * 100 can overflow int past about 21 million ticks.
            var nextPercent = Tick * 100 / MaxTicks;
            // Clamped because ticks may exceed MaxTicks when the estimate is low.
            if (nextPercent > 100) nextPercent = 100;
            // PercentProgressChanged fires only when the whole-number percent actually changes,
            // limiting event traffic.
            if (nextPercent != PercentProgress) PercentProgress = nextPercent;
        }

        /// <summary>
        /// Does not reset PercentProgress or raise the event, so the reported percent stays at its
        /// old value until the next increment.
        /// </summary>
        public void ResetTick() => _tick = 0;

        /// <summary>
        /// Сколько всего итераций при обработке входных данных.
        /// </summary>
        public int MaxTicks 
        { 
            get; 
            set; 
        }

        public List<MaterialData> PlasticConsumption { get; set; }

        public List<MaterialPFData> CompositeConsumption { get; set; }

        public GenerationData()
        {
            Tick = 0;
            // Starts at 1 so IncrementTick cannot divide by zero before the host sets the real
            // count.
            MaxTicks = 1;
        }


    }

    /// <summary>
    /// Обмен параметрами и данными между ядром и хостом
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public struct MaterialData
    {
        /// <summary>
        /// Users Material name (from users's .inf file)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Users Plastic name (from users's .inf file)
        /// </summary>
        public string PlasticType { get; set; }

        /// <summary>
        /// Identifies which extruder consumed this material.
        /// </summary>
        public int ExtruderIndex { get; set; }

        /// <summary>
        /// Length of Plastic used for the material in millimeters
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// Weight of Plastic used for the material in gramms
        /// </summary>
        public double Mass { get; set; }

        /// <summary>
        /// Cost of the Plastic used for the material
        /// </summary>
        public double Cost { get; set; }
    }

    /// <summary>
    /// Обмен параметрами и данными между ядром и хостом
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public struct MaterialPFData
    {
        public int ExtruderIndex { get; set; }

        /// <summary>
        /// Users Material name (from users's .inf file)
        /// </summary>
        public string NameP { get; set; }

        /// <summary>
        /// Users Plastic name (from users's .inf file)
        /// </summary>
        public string PlasticType { get; set; }

        /// <summary>
        /// Length of Plastic used for the material in millimeters
        /// </summary>
        public double LengthP { get; set; }

        /// <summary>
        /// Weight of Plastic used for the material in gramms
        /// </summary>
        public double MassP { get; set; }

        /// <summary>
        /// Cost of the Plastic used for the material
        /// </summary>
        public double CostP { get; set; }

        /// <summary>
        /// Users Material name (from users's .inf file)
        /// </summary>
        public string NameF { get; set; }

        /// <summary>
        /// Users Fiber name (from users's .inf file)
        /// </summary>
        public string FiberType { get; set; }

        /// <summary>
        /// Length of Fiber used for the material in millimeters
        /// </summary>
        public double LengthF { get; set; }

        /// <summary>
        /// Weight of Fiber used for the material in gramms
        /// </summary>
        public double MassF { get; set; }

        /// <summary>
        /// Cost of the Fiber used for the material
        /// </summary>
        public double CostF { get; set; }
    }
}
