/*
 * Holds infill clipping types: a context pairing an index with clip paths, prepared for closed
 * clipping on first use, and an immutable two-coordinate point.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

internal static class InfillClipping
{
    internal sealed class ClipContext
    {
        private InfillHelper.InfillClipper2D.PreparedClosedClip? _preparedClip;

        internal int Index { get; init; }

        internal InfillHelper.PathsD Paths { get; init; }

        /// <summary>
        /// The clip is prepared on the first read and stored in the field, so later reads reuse it.
        /// </summary>
        internal InfillHelper.InfillClipper2D.PreparedClosedClip PreparedClip =>
            _preparedClip ??= InfillHelper.InfillClipper2D.PrepareClosedClip(Paths, ConstantProvider.GetConstant(18));
    }

    internal readonly struct PointD2
    {
        internal PointD2(double x, double y)
        {
            X = x;
            Y = y;
        }

        internal double X { get; }

        internal double Y { get; }
    }
}
