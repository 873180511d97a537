using System;
using Aura2.Geometry;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Scale and tolerance constants of the extrusion paths.
    /// </summary>
    public static class Misc
    {
        /// <summary>Scaled units are micrometres: one scaled unit in millimetres.</summary>
        public const double SCALED_TO_MM = 1.0 / ScaledPoint.MicronsPerMillimetre;

        /// <summary>The engine's tolerance for equal doubles.</summary>
        public const double EPSILON = 1e-9;

        /// <summary>
        /// Tolerance of clipped widths and heights. Its value is not in this repository (no file
        /// sets or documents it), so this labelled stand-in throws NotSupportedException.
        /// </summary>
        public static double CLIPPING_EPSILON =>
            throw new NotSupportedException("Misc.CLIPPING_EPSILON: value not in this repository.");
    }
}
