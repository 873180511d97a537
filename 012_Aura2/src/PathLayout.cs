/*
 * Holds one layer's path data as seven three-level lists of scaled points, alongside integer size,
 * angle and level values, and derives a few summaries from them. The list properties return and
 * replace the backing lists directly, so a caller that adds to a returned list changes this
 * object's state.
 */
#pragma warning disable IDE0130
#pragma warning disable CA1416
#pragma warning disable CA2000

using System.Collections.Generic;
using Aura2.Geometry;
using SupportKind = SupportGenerator.SupportKind;

internal sealed class PathLayout
{
    /// <summary>
    /// Each list starts empty, so the Count checks in HasOverflow see null only if a setter assigns
    /// one.
    /// </summary>
    private List<List<List<ScaledPoint>>> outline_list = new();
    private List<List<List<ScaledPoint>>> hole_list = new();
    private List<List<List<ScaledPoint>>> island_list = new();
    private List<List<List<ScaledPoint>>> trace_list = new();
    private List<List<List<ScaledPoint>>> ribbon_list = new();
    private List<List<List<ScaledPoint>>> contour_list = new();
    private List<List<List<ScaledPoint>>> spur_list = new();

    internal SupportKind Source { get; init; }

    internal int Width { get; set; }

    internal int Height { get; set; }

    internal int Angle { get; set; }

    internal int Level { get; init; }

    internal List<List<List<ScaledPoint>>> Outlines
    {
        get => outline_list;
        set => outline_list = value;
    }

    internal List<List<List<ScaledPoint>>> Holes
    {
        get => hole_list;
        set => hole_list = value;
    }

    internal List<List<List<ScaledPoint>>> Islands
    {
        get => island_list;
        set => island_list = value;
    }

    internal List<List<List<ScaledPoint>>> Traces
    {
        get => trace_list;
        set => trace_list = value;
    }

    internal List<List<List<ScaledPoint>>> Ribbons
    {
        get => ribbon_list;
        set => ribbon_list = value;
    }

    internal List<List<List<ScaledPoint>>> Contours
    {
        get => contour_list;
        set => contour_list = value;
    }

    internal List<List<List<ScaledPoint>>> Spurs
    {
        get => spur_list;
        set => spur_list = value;
    }

    /// <summary>
    /// Checked arithmetic throws OverflowException instead of wrapping, for example when Width is
    /// int.MinValue and Height is 1.
    /// </summary>
    internal int Spread =>
        checked(Width - Height);

    /// <summary>
    /// Width is used for any non-zero Source value, and Angle only for the enum's zero value.
    /// </summary>
    internal int Extent =>
        Source != 0 ? Width : Angle;

    /// <summary>
    /// Only the first four collections are checked, so non-empty Ribbons, Contours or Spurs leave
    /// this false.
    /// </summary>
    internal bool HasOverflow =>
        Outlines.Count > 0 ||
        Holes.Count > 0 ||
        Islands.Count > 0 ||
        Traces.Count > 0;
}
