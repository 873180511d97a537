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
