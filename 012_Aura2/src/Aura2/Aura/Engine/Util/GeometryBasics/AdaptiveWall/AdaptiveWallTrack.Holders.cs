using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

// Scrambled holders that AdaptiveWallTrack.ToSegmentPath calls to count its spans, make and fill
// the segment options and build the segments. Where the call shows what a holder does (a new
// options object, a value stored under the option of the same name), it does that; the rest show
// nothing and are labelled stand-ins that throw (see HiddenMember in src/HiddenValues.cs).

internal static partial class SpanCountAccessor
{
    public static int clzi(AdaptiveWallTrack track) => throw HiddenMember.Of("SpanCountAccessor.clzi");
}

internal static partial class SingletonHolder4495
{
    /// <summary>Its caller fills the result field by field and passes it on as the options: a new options object.</summary>
    public static AdaptiveWidthSegmentOptions bzek() => new AdaptiveWidthSegmentOptions();
}

internal static partial class Holder2622
{
    public static void cahg(AdaptiveWidthSegmentOptions options, int value) => throw HiddenMember.Of("Holder2622.cahg");
}

internal static partial class Holder2652
{
    public static void cahm(AdaptiveWidthSegmentOptions options, long value) => throw HiddenMember.Of("Holder2652.cahm");
}

internal static partial class Holder2662
{
    public static void caho(AdaptiveWidthSegmentOptions options, long value) => throw HiddenMember.Of("Holder2662.caho");
}

internal static partial class Holder2682
{
    /// <summary>Its caller stores widthTransitionToleranceUM: the option WidthTransitionToleranceUM.</summary>
    public static void cahs(AdaptiveWidthSegmentOptions options, long value) => options.WidthTransitionToleranceUM = value;
}

internal static partial class Holder2702
{
    public static void cahw(AdaptiveWidthSegmentOptions options, long value) => throw HiddenMember.Of("Holder2702.cahw");
}

internal static partial class Holder2742
{
    /// <summary>Its caller stores maximumSegmentLengthUM: the option MaximumSegmentLengthUM.</summary>
    public static void caie(AdaptiveWidthSegmentOptions options, long value) => options.MaximumSegmentLengthUM = value;
}

internal static partial class Holder2762
{
    /// <summary>Its caller passes "the track's own Speed" through: the option Speed (the only int? option).</summary>
    public static void caii(AdaptiveWidthSegmentOptions options, int? speed) => options.Speed = speed;
}

internal static partial class SelfInstanceHolder147
{
    public static List<Segment> cbrb(List<AdaptiveWidthSpan> spans, AdaptiveWidthSegmentOptions options, double value) => throw HiddenMember.Of("SelfInstanceHolder147.cbrb");
}
