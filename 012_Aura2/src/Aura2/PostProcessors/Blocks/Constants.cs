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
    }
}
