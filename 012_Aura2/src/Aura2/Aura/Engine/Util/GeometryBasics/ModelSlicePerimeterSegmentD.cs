/*
 * A slice perimeter segment with millimetre double endpoints, vertex and edge ids and a source
 * face index; ToLegacy copies it into a SlicePerimeterSegment whose endpoints are integer
 * ScaledPoints.
 */
using System;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public sealed class ModelSlicePerimeterSegmentD
    {
        public ModelPathPointD Start = default;
        public ModelPathPointD End = default;
        /// <summary>
        /// Each id starts at -1 and is passed to the converted segment as is.
        /// </summary>
        public int StartVertexId = -1;
        public int EndVertexId = -1;
        public int StartEdgeId = -1;
        public int EndEdgeId = -1;
        public int SourceFaceIndex;
        /// <summary>
        /// Not carried into the converted segment by ToLegacy.
        /// </summary>
        internal bool IsInternal = false;

        public SlicePerimeterSegment ToLegacy()
        {
            return new SlicePerimeterSegment
            {
                Start = ToLegacyPoint(Start),
                End = ToLegacyPoint(End),
                StartVertexId = StartVertexId,
                EndVertexId = EndVertexId,
                StartEdgeId = StartEdgeId,
                EndEdgeId = EndEdgeId,
                SourceFaceIndex = SourceFaceIndex
            };
        }

        /// <summary>
        /// Each coordinate is multiplied by ScaledPoint.Slope, half of ScaledPoint.Multiplier is
        /// added, and the result is floored to a long.
        /// </summary>
        static ScaledPoint ToLegacyPoint(ModelPathPointD point)
        {
            return new ScaledPoint(
                (long)Math.Floor(point.XMM * ScaledPoint.Slope + ScaledPoint.Multiplier / 2.0),
                (long)Math.Floor(point.YMM * ScaledPoint.Slope + ScaledPoint.Multiplier / 2.0),
                (long)Math.Floor(point.ZMM * ScaledPoint.Slope + ScaledPoint.Multiplier / 2.0));
        }
    }
}
