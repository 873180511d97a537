using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// The infill helpers' shared arithmetic. InfillHelper is also the name of this namespace,
    /// which nearly all callers use (InfillHelper.PathD, InfillHelper.InfillHelperPlastic ...), so
    /// the class lives inside it: code in this namespace reaches it as InfillHelper.X.
    /// </summary>
    public static class InfillHelper
    {
        /// <summary>An infill density in percent as a fraction: 40 gives 0.4.</summary>
        public static double DensityToFraction(double densityPercent) => densityPercent / 100.0;

        /// <summary>An offset distance as the inward (negative) offset of the same size.</summary>
        public static double GetOffsetNegative(double offset) => -Math.Abs(offset);
    }
}
