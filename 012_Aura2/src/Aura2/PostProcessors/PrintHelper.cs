using System;
using System.Text;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.PostProcessors
{
    /// <summary>
    /// The number writing PostProcessorProm calls under these names: the coordinate form of
    /// ModelMoveNormalizer and PostProcessor.
    /// </summary>
    public static class PrintHelper
    {
        public static void RoundGCode(StringBuilder code, double value, int decimals) => ModelMoveNormalizer.AppendCoordinate(code, value, decimals);

        /// <summary>
        /// The coordinate text with three decimals and the same value in millionths of a millimetre.
        /// </summary>
        public static (string, long) RoundCoordinate(double valueMM) => PostProcessor.FormatCoordinateMM(valueMM);
    }

    /// <summary>
    /// Points as the code writes them: block points are whole scaled units already, model points
    /// are rounded to the three decimals of the written coordinates.
    /// </summary>
    public static class Slices
    {
        public static ScaledPoint RoundScaledPoint(ScaledPoint point) => point;

        public static ModelPathPointD RoundModelPathPoint(ModelPathPointD point) => new(
            Math.Round(point.X, 3, MidpointRounding.AwayFromZero),
            Math.Round(point.Y, 3, MidpointRounding.AwayFromZero),
            Math.Round(point.Z, 3, MidpointRounding.AwayFromZero));
    }
}
