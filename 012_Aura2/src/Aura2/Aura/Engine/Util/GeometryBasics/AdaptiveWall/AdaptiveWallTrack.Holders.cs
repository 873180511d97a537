using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

// Scrambled holders that AdaptiveWallTrack.ToSegmentPath calls to count its spans, make and fill
// the segment options and build the segments: the callers show nothing of what they compute, so
// each is a labelled stand-in that throws (see HiddenMember in src/HiddenValues.cs).

internal static partial class SpanCountAccessor
{
    public static int clzi(AdaptiveWallTrack track) => throw HiddenMember.Of("SpanCountAccessor.clzi");
}

internal static partial class SingletonHolder4495
{
    public static AdaptiveWidthSegmentOptions bzek() => throw HiddenMember.Of("SingletonHolder4495.bzek");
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
    public static void cahs(AdaptiveWidthSegmentOptions options, long value) => throw HiddenMember.Of("Holder2682.cahs");
}

internal static partial class Holder2702
{
    public static void cahw(AdaptiveWidthSegmentOptions options, long value) => throw HiddenMember.Of("Holder2702.cahw");
}

internal static partial class Holder2742
{
    public static void caie(AdaptiveWidthSegmentOptions options, long value) => throw HiddenMember.Of("Holder2742.caie");
}

internal static partial class Holder2762
{
    public static void caii(AdaptiveWidthSegmentOptions options, int? speed) => throw HiddenMember.Of("Holder2762.caii");
}

internal static partial class SelfInstanceHolder147
{
    public static List<Segment> cbrb(List<AdaptiveWidthSpan> spans, AdaptiveWidthSegmentOptions options, double value) => throw HiddenMember.Of("SelfInstanceHolder147.cbrb");
}
