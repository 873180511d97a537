using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// One piece of a slice perimeter in integer micrometres (the form ModelSlicePerimeterSegmentD
    /// gives as ToLegacy), with the mesh vertex/edge ids its ends came from and the face it was cut
    /// from. The chain builder marks it once it has been taken into a polygon.
    /// </summary>
    public sealed class SlicePerimeterSegment
    {
        public ScaledPoint Start;
        public ScaledPoint End;
        public int StartVertexId = -1;
        public int EndVertexId = -1;
        public int StartEdgeId = -1;
        public int EndEdgeId = -1;
        public int SourceFaceIndex;
        public bool HasBeenAddedToPolygon;
    }
}
