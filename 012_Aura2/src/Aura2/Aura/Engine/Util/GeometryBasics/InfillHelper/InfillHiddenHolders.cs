// Labelled stand-ins for the scrambled helper classes that the infill helpers and the adaptive
// wall types call: where their member names show nothing of what they compute, each call throws
// NotSupportedException naming the member (see HiddenMember in src/HiddenValues.cs).
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>Its callers skip zero-length segments and close a path whose ends match: the two points are equal.</summary>
internal static class SingletonHolder2635
{
    public static bool byqb(ScaledPoint a, ScaledPoint b) => a == b;
}

/// <summary>Its one caller keeps the result as the box of a segment's two end points.</summary>
internal static class DirectionCalculator
{
    public static InfillHelperPlastic.Bounds cgbi(ScaledPoint a, ScaledPoint b)
        => new InfillHelperPlastic.Bounds(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y));
}

