using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// The names the model path preparations (ModelPathPreparationD, ModelWallPathPreparationD) and
    /// the model path entities use for members ModelPathSegmentD and ModelPathPointD hold under
    /// other names.
    /// </summary>
    public static class ModelPathNames
    {
        extension(ModelPathSegmentD segment)
        {
            public ModelPathPointD Start
            {
                get => segment.StartPoint;
                set => segment.StartPoint = value;
            }

            public ModelPathPointD End
            {
                get => segment.EndPoint;
                set => segment.EndPoint = value;
            }

            public double ApproxLength => segment.LengthMM;

            public ExtrusionSourceIdentity? Mode
            {
                get => segment.SourceIdentity;
                set => segment.SourceIdentity = value;
            }

            public ModelPathSegmentD ReverseInstance() => segment.Flip();

            public double Distance() => segment.LengthMM;

            /// <summary>
            /// Gives the segment the feed rate it is printed at (the merge passes the original feed
            /// stretched over the new length).
            /// </summary>
            public void Multiply(double feedRate) => segment.SetSmoothSpeed(feedRate);

            public double? ExtrusionLength() => segment.ExtrusionLengthMM;

            public void SetExtrusionLength(double lengthMM) => segment.ExtrusionLengthMM = lengthMM;
        }

        extension(ModelPathPointD point)
        {
            public double x => point.X;
            public double y => point.Y;
            public double GetDistance(ModelPathPointD other) => point.DistanceTo(other);
            public double DistanceSquared(ModelPathPointD other) => point.SquaredDistanceTo(other);
            public double Magnitude() => point.Length();
        }
    }
}

namespace Aura2.Aura.Engine.Util.PolygonOptimizer
{
    /// <summary>
    /// Ends and feed rate of a model path segment.
    /// </summary>
    public static class SegmentExtensions
    {
        public static ModelPathPointD GetStart(ModelPathSegmentD segment) => segment.StartPoint;
        public static ModelPathPointD GetEnd(ModelPathSegmentD segment) => segment.EndPoint;

        /// <summary>
        /// The segment's own speed, smoothed where it was smoothed; 0 when it has none.
        /// </summary>
        public static double FeedRate(ModelPathSegmentD segment) => segment.SmoothSpeed ?? segment.Speed ?? 0;
    }

    public static class SegmentConvert
    {
        public static ModelPathSegmentD Clone(ModelPathSegmentD segment) => segment.Clone();
        public static ModelPathSegmentD Reverse(ModelPathSegmentD segment) => segment.Flip();
    }

    /// <summary>
    /// Search distances of the wall path ordering, as factors of the line width; their values are
    /// not in this repository, so reading one throws.
    /// </summary>
    public static class PolygonOptimizerConsts
    {
        public static double SearchTipsTransitionDistMMTBM => throw NotInRepository(nameof(SearchTipsTransitionDistMMTBM));
        public static double SearchOuterHaloTransitionDistMMTBM => throw NotInRepository(nameof(SearchOuterHaloTransitionDistMMTBM));
        public static double SearchTransitionDistMMSplit => throw NotInRepository(nameof(SearchTransitionDistMMSplit));
        public static double LayerJumpClosestPatchDistMMTBM => throw NotInRepository(nameof(LayerJumpClosestPatchDistMMTBM));

        private static NotSupportedException NotInRepository(string name) =>
            new($"PolygonOptimizerConsts.{name}: value not in this repository.");
    }

    public sealed partial class ModelWallPathPreparationD
    {
        /// <summary>
        /// Turn angles closer than a millionth of a radian are one angle.
        /// </summary>
        private static bool IsSameAngle(double a, double b) => Math.Abs(a - b) < 1e-6;
    }
}

/// <summary>
/// Labelled stand-in for the scrambled helper ModelPathPreparationD orders infill paths with: its
/// member name shows nothing of what it computes, so the call throws.
/// </summary>
internal static class SingletonHolder2025
{
    public static List<List<ModelPathSegmentD>> bylj(IReadOnlyList<List<ModelPathSegmentD>> paths, ref ModelPathPointD lastPoint, bool canReverse) =>
        throw HiddenMember.Of("SingletonHolder2025.bylj");
}
