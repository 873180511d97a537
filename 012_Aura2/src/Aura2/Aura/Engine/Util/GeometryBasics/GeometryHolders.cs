using Aura2.Aura.Engine.Util.GeometryBasics;

// Numbered and scrambled holders that the geometry helpers call. Where the callers show what a
// holder gives, it does that; where they show nothing, it is a labelled stand-in that throws
// (see HiddenMember in src/HiddenValues.cs).

/// <summary>The empty surface (MicroLayerContours and the micro layers start from it).</summary>
internal static class Holder2342
{
    public static SurfaceGeometryD Empty() => SurfaceGeometryD.Empty;

    public static SurfaceGeometryD cafc() => Empty();
}

/// <summary>A surface's paths, holes included (ModelPathBoundsD takes its bounds from them).</summary>
internal static class Holder3502
{
    public static Clipper2Lib.PathsD caoa(SurfaceGeometryD surface) => surface.GetPathsD();
}
