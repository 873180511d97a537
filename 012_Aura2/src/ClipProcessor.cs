/*
 * Holds surface geometry for batch clipping: SurfaceKey pairs a geometry with an index,
 * SurfaceFrame bundles thirteen geometries, and SurfaceGroup carries a source, a frame, three
 * geometries and three key lists. Records compare member by member, so two SurfaceKey values are
 * equal when their Geometry values are equal by that type's Equals and their Index values match.
 * Every SurfaceGroup setter is private, so only code inside the class can change its state after
 * construction.
 */
using System;
using System.Collections.Generic;
using GeometryBasics = Aura2.Aura.Engine.Util.GeometryBasics;

internal static class SurfaceKeys
{
}

/// <summary>
/// Surface geometry paired with an index, compared by value.
/// </summary>
internal sealed record SurfaceKey(GeometryBasics.SurfaceGeometryD Geometry, int Index);

/// <summary>
/// Surface geometry data structured for batch clipping operations.
/// </summary>
internal sealed class SurfaceGroup
{
    /// <summary>
    /// Source starts null, which is what HasParent tests.
    /// </summary>
    internal GeometryGroups Source { get; private set; }

    /// <summary>
    /// Frame starts null, not SurfaceFrame.Empty, so readers must handle a missing frame.
    /// </summary>
    internal SurfaceFrame Frame { get; private set; }

    /// <summary>
    /// Each geometry property gets its own Holder2342.Empty() call when the object is built.
    /// </summary>
    internal GeometryBasics.SurfaceGeometryD Ground { get; private set; } = Holder2342.Empty();

    internal GeometryBasics.SurfaceGeometryD Upper { get; private set; } = Holder2342.Empty();

    internal GeometryBasics.SurfaceGeometryD Lower { get; private set; } = Holder2342.Empty();

    /// <summary>
    /// Key lists start as empty arrays, so reading them before assignment yields zero items rather
    /// than null.
    /// </summary>
    internal IReadOnlyList<SurfaceKey> FirstKeys { get; private set; } = Array.Empty<SurfaceKey>();

    internal IReadOnlyList<SurfaceKey> SecondKeys { get; private set; } = Array.Empty<SurfaceKey>();

    internal IReadOnlyList<SurfaceKey> ThirdKeys { get; private set; } = Array.Empty<SurfaceKey>();

    internal bool HasParent => Source != null;

    /// <summary>
    /// The constructor does nothing; all starting values come from the property initializers above.
    /// </summary>
    public SurfaceGroup()
    {
    }

    /// <summary>
    /// Thirteen surface geometries of one clipping frame, compared by value.
    /// </summary>
    internal sealed record SurfaceFrame(
        GeometryBasics.SurfaceGeometryD Surface01,
        GeometryBasics.SurfaceGeometryD Surface02,
        GeometryBasics.SurfaceGeometryD Surface03,
        GeometryBasics.SurfaceGeometryD Surface04,
        GeometryBasics.SurfaceGeometryD Surface05,
        GeometryBasics.SurfaceGeometryD Surface06,
        GeometryBasics.SurfaceGeometryD Surface07,
        GeometryBasics.SurfaceGeometryD Surface08,
        GeometryBasics.SurfaceGeometryD Surface09,
        GeometryBasics.SurfaceGeometryD Surface10,
        GeometryBasics.SurfaceGeometryD Surface11,
        GeometryBasics.SurfaceGeometryD Surface12,
        GeometryBasics.SurfaceGeometryD Surface13)
    {
        /// <summary>
        /// A frame whose surfaces are all empty geometry.
        /// </summary>
        internal static SurfaceFrame Empty => new SurfaceFrame(
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty(),
            Holder2342.Empty());
    }
}
