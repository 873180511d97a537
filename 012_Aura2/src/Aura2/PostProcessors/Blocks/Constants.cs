namespace Aura2.PostProcessors.Blocks
{
    /// <summary>
    /// Range checks shared by the block geometry.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// True when value lies in the closed range [min, max].
        /// </summary>
        public static bool IS_BETWEEN(double value, double min, double max) => value >= min && value <= max;

        /// <summary>
        /// Scaled units per millimetre of the block coordinates.
        /// </summary>
        public const double PRINT_UNIT_SCALE_FACTOR = Geometry.ScaledPoint.MicronsPerMillimetre;

        /// <summary>
        /// Smallest feed rate change in mm per ms that changes the written F word (one mm/min).
        /// </summary>
        public const double PRINT_DOUBLE_PRECISION = 1.0 / 60000.0;

        /// <summary>
        /// Extrusion below half of the last written digit (three decimals) is written as none.
        /// </summary>
        public const double EXTRUDE_DETECTION_MIN_MM = 0.0005;

        public const int ASCII_SPACE = ' ';
    }
}
