namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Fibre infill settings. Most values are in micrometres, as the UM suffixes show.
    /// </summary>
    public struct FiberInfillData
    {
        public int EWUM { get; }
        public int PlasticEWUM { get; }
        public int MinSegmentLengthUM { get; }
        public int MinPathLengthUM { get; }
        public int InfillExtendsIntoPerimeters { get; }
        /// <summary>The fibre width (EWUM), under the name the solid fibre infill reads it.</summary>
        public int FiberThinnessRatio => EWUM;
        /// <summary>The width a hole must exceed to stay: the fibre width (EWUM).</summary>
        public int FiberThicknessRatio => EWUM;
        /// <summary>The shortest path that gets fibre (MinPathLengthUM).</summary>
        public int MinimalTravelEase => MinPathLengthUM;
        /// <summary>The line width of the plain fill around the fibre (PlasticEWUM), read as the solid infill's width.</summary>
        public int SolidInfillAngle => PlasticEWUM;
        /// <summary>The Order of the segments that run along the boundary; no segment carries it unless it is set.</summary>
        public int BoundaryOrder { get; init; } = -1;

        public FiberInfillData(int ewum, int plasticEWUM, int minSegmentLengthUM, int minPathLengthUM, int infillExtendsIntoPerimeters)
        {
            EWUM = ewum;
            PlasticEWUM = plasticEWUM;
            MinSegmentLengthUM = minSegmentLengthUM;
            MinPathLengthUM = minPathLengthUM;
            InfillExtendsIntoPerimeters = infillExtendsIntoPerimeters;
        }
    }
}
