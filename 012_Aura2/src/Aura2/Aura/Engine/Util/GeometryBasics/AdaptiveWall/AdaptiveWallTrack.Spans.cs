using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public sealed partial class AdaptiveWallTrack
{
    /// <summary>The track as segments (ToSegmentPath under the name AdaptiveWallGenerationResult calls).</summary>
    public List<Segment> ToSegments(long widthTransitionToleranceUM, long maximumSegmentLengthUM) =>
        ToSegmentPath(widthTransitionToleranceUM, maximumSegmentLengthUM);

    internal sealed partial class WidthSpanContext
    {
        /// <summary>The captured width, whatever width the point had.</summary>
        public long auzg(long width) => widthValue;
    }
}
