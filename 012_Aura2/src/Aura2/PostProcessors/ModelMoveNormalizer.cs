using System;
using System.Globalization;
using System.Text;

namespace Aura2.PostProcessors
{
    /// <summary>
    /// Writes model coordinates into code text in one normal form.
    /// </summary>
    public static class ModelMoveNormalizer
    {
        /// <summary>
        /// Appends value rounded to the given number of decimals, always with that many decimals,
        /// a dot separator and no negative zero: -0.0004 with 3 decimals gives "0.000".
        /// </summary>
        public static void AppendCoordinate(StringBuilder stringBuilder, double value, int decimals)
        {
            double rounded = Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            if (rounded == 0)
                rounded = 0;
            stringBuilder.Append(rounded.ToString("F" + decimals, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The name the per-printer post-processors use for AppendCoordinate.
        /// </summary>
        public static StringBuilder AppendRounded(this StringBuilder stringBuilder, double value, int decimals)
        {
            AppendCoordinate(stringBuilder, value, decimals);
            return stringBuilder;
        }

        /// <summary>
        /// A block's target taken as it is, in millimetres.
        /// </summary>
        public static Aura.Engine.Util.GeometryBasics.ModelPathPointD ToModelPathPointD(this Aura.Engine.Util.GeometryBasics.ModelPathPointD point) => point;
    }
}
