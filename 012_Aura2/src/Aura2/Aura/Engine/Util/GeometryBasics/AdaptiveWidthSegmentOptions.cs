using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Настройки назначения адаптивной целевой ширины трассе съёма.
    /// </summary>
    public sealed class AdaptiveWidthSegmentOptions
    {
        /// <summary>
        /// Номинальная ширина, от которой идёт серединная коррекция.
        /// </summary>
        public long NominalWidthUM { get; set; } = 340_000;

        /// <summary>
        /// Высота слоя печати в микрометрах.
        /// </summary>
        public long LayerHeightUM { get; set; }

        /// <summary>
        /// Минимальная допустимая ширина коррекции.
        /// </summary>
        public long MinimumWidthUM { get; set; } = 60_000;

        /// <summary>
        /// Максимальная допустимая ширина коррекции.
        /// </summary>
        public long MaximumWidthUM { get; set; } = 120_000;

        /// <summary>
        /// Шаг дискретизации центральной линии в микрометрах.
        /// </summary>
        public long SamplingStepUM { get; set; } = 5_000;

        /// <summary>
        /// Ступень изменения ширины.
        /// </summary>
        public long WidthTransitionToleranceUM { get; set; } = 5_000;

        /// <summary>
        /// Минимальная длина расчётного сегмента.
        /// </summary>
        public long MinimumSegmentLengthUM { get; set; } = 50_000;

        /// <summary>
        /// Минимальная длина пути для адаптивного расчёта.
        /// </summary>
        public long MinimumPathLengthUM { get; set; }

        /// <summary>
        /// Защита от чрезмерно длинных сегментов на редкой дискретизации.
        /// </summary>
        public long MaximumSegmentLengthUM { get; set; }

        /// <summary>
        /// Максимальное расстояние между точками исходного G-code для
        /// добавления промежуточной точки.
        /// </summary>
        public long MaximumTrackJumpUM { get; set; }

        /// <summary>
        /// Скорость
        /// </summary>
        public int? Speed { get; set; }

        /// <summary>
        /// Сбор диагностики
        /// </summary>
        public bool CaptureDiagnostics { get; set; } = false;

        internal void ValidateOptions()
        {
            // Nominal width must be strictly positive. Zero or negative values throw.
            if (NominalWidthUM <= 0)
                throw new ArgumentOutOfRangeException(nameof(NominalWidthUM));

            if (MinimumWidthUM < 0)
                throw new ArgumentOutOfRangeException(nameof(MinimumWidthUM));

            // A MaximumWidthUM of 0 or below skips this check, so 0 appears to mean no upper
            // bound. A positive maximum must exceed the minimum; for example, min 60000 with max
            // 60000 throws.
            if (MaximumWidthUM > 0 && MaximumWidthUM <= MinimumWidthUM)
                throw new ArgumentException("Неверные границы ширины");

            // Step and tolerance must both be above zero, while the length limits below only need
            // to be non-negative. A value of 0 is allowed for those limits.
            if (SamplingStepUM <= 0)
                throw new ArgumentOutOfRangeException(nameof(SamplingStepUM));

            if (WidthTransitionToleranceUM <= 0)
                throw new ArgumentOutOfRangeException(nameof(WidthTransitionToleranceUM));

            if (MinimumSegmentLengthUM < 0)
                throw new ArgumentOutOfRangeException(nameof(MinimumSegmentLengthUM));

            if (MinimumPathLengthUM < 0)
                throw new ArgumentOutOfRangeException(nameof(MinimumPathLengthUM));

            // LayerHeightUM and Speed are not checked at all, so a layer height of 0 or below
            // passes validation.
            if (MaximumSegmentLengthUM < 0)
                throw new ArgumentOutOfRangeException(nameof(MaximumSegmentLengthUM));

            if (MaximumTrackJumpUM < 0)
                throw new ArgumentOutOfRangeException(nameof(MaximumTrackJumpUM));
        }
    }
}
