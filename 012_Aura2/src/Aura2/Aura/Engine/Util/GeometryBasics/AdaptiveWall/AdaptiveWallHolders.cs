using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

// Scrambled holders that AdaptiveWallSkeletalGraph calls: the callers show nothing of what they
// compute, so each is a labelled stand-in that throws (see HiddenMember in src/HiddenValues.cs).

internal static class TopologyProbe
{
    public static int ckup(AdaptiveWallSkeletalGraph graph) => throw HiddenMember.Of("TopologyProbe.ckup");
}

internal static class FaultSource
{
    public static IReadOnlyCollection<object> ckur(AdaptiveWallSkeletalGraph graph) => throw HiddenMember.Of("FaultSource.ckur");
}
