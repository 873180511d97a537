using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

// The records that BuildSegmentGroups, GetScaledLength and ResolveTangentRange (PolygonHelper.PolylineWithWidth)
// pass by reference, with the fields those methods read and write.
public static partial class PolygonHelper
{
    internal struct IslandRecord
    {
        public double Length;
    }

    internal struct SegmentBuffer
    {
        public List<Segment> Segments2;
    }

    internal struct GroupAccumulator
    {
        public List<ScaledPoint> Points;
        public double Min;
        public double Max;
    }

    internal struct ClassicFillState
    {
        public (double whole, double normalized)? Center;
        public ExtrusionTotals Extrusions;
    }

    internal sealed class ExtrusionTotals
    {
        public int Count { get; set; }
        public double TotalLength { get; set; }
    }

    /// <summary>
    /// Labelled stand-in: no caller shows what a finished run does to the island record, so this
    /// throws (see HiddenMember in src/HiddenValues.cs).
    /// </summary>
    private static void ProcessSweep(ref IslandRecord record, ref GroupAccumulator group) =>
        throw HiddenMember.Of("PolygonHelper.ProcessSweep");
}
