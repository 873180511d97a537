/*
 * Converts Clipper2 PathD points in double coordinates into ScaledPoints by scaling by
 * ScaleFactor, rounding to long and setting Z to 0. ConvertPath reads the public static
 * scaledPointFactory, installs ConvertPoint there the first time it finds null, and reuses
 * whatever delegate the field holds after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

using ScaledPoint = Aura2.Geometry.ScaledPoint;

internal static class PathScalingHelpers
{
    /// <summary>
    /// For example, x = 1.234567 scales to 123456.7 and rounds to 123457.
    /// </summary>
    const double ScaleFactor = 100000;

    [Serializable]
    internal sealed class ScaledPointConverter
    {
        public static Func<PointD, ScaledPoint> scaledPointFactory;
        public static Func<PathD, List<ScaledPoint>> pathConverter;
        public static readonly ScaledPointConverter Instance = new ScaledPointConverter();

        internal List<ScaledPoint> ConvertPath(PathD path)
        {
            var factory = scaledPointFactory;
            if (factory == null)
            {
                factory = Instance.ConvertPoint;
                scaledPointFactory = factory;
            }
            return new List<ScaledPoint>(path.Select(factory));
        }

        internal ScaledPoint ConvertPoint(PointD point)
        {
            // Math.Round rounds midpoints to even, so 2.5 units becomes 2; checked makes an
            // out-of-range value or NaN throw OverflowException instead of wrapping.
            return checked(new ScaledPoint((long)Math.Round(point.x * ScaleFactor), (long)Math.Round(point.y * ScaleFactor), 0L));
        }
    }
}
