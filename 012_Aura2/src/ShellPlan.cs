/*
 * Turns an ordered list of stacked shapes and matching per-item settings into per-item region sets
 * in two passes. The first pass splits each shape into top, bottom, side and remaining parts by
 * comparing it with its neighbours in list order, and hands them to
 * SurfaceShellPropagationD.DeriveLayers. Infills and bottom candidates are then derived from all
 * layers at once. The second pass carves each item's infill into five frame regions. All work runs
 * in the constructor, which checks the token between items and exposes the results as read-only
 * views.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Clipper2Lib;

internal sealed class ShellPlan
{
  private readonly PropagationInput[] items;
  private readonly SurfaceShellPropagationD.Layer[] layers;
  private readonly SurfaceGeometryD[] infills;
  private readonly int shellCount;
  private readonly double[] materialOmitOffsets;
  private readonly int solidInfillTopBottomCount;
  private readonly bool singleContourCovering;

  internal IReadOnlyList<PropagationInput> Inputs { get; }

  internal IReadOnlyList<SurfaceShellPropagationD.Layer> Layers { get; }

  internal IReadOnlyList<SurfaceGeometryD> Geometries { get; }

  internal IReadOnlyList<ShellFrame> Frames { get; }

  internal ShellPlan(IReadOnlyList<PropagationInput> items,
      IReadOnlyList<ShellParameters> newDimensions, int shellCount, int solidInfillTopBottomCount
      , bool singleContourCovering, CancellationToken cancellationToken)
  {
    ArgumentNullException.ThrowIfNull(items);
    ArgumentNullException.ThrowIfNull(newDimensions);
    // newDimensions is paired with items by position, so the counts must match. Duplicate Index
    // values are rejected, but neighbours are found by list order, not by Index.
    if (items.Count != newDimensions.Count)
      throw new ArgumentException(null, nameof(newDimensions));
    if (items.Select(item => item.Index).Distinct().Count() != items.Count)
      throw new ArgumentException(null, nameof(items));
    // Copied so that later changes to the caller's list cannot shift neighbour lookups.
    this.items = [.. items];
    this.shellCount = shellCount;
    this.materialOmitOffsets = newDimensions.Select(dimension => dimension.Thickness).ToArray();
    this.solidInfillTopBottomCount = solidInfillTopBottomCount;
    this.singleContourCovering = singleContourCovering;

    this.layers = new SurfaceShellPropagationD.Layer[this.items.Length];
    for (int i = 0; i < this.items.Length; ++i)
    {
      cancellationToken.ThrowIfCancellationRequested();
      PropagationInput item = this.items[i];
      // With both counts at zero or below, no top, bottom or side parts are cut, and the hull is
      // passed where the remaining part goes otherwise.
      if (shellCount <= 0 && solidInfillTopBottomCount <= 0)
        this.layers[i] = SurfaceShellPropagationD.DeriveLayers(item.Shape, SurfaceGeometryD.Empty, SurfaceGeometryD.Empty
            , SurfaceGeometryD.Empty, item.Hull, item.Width, item.Height, []);
      else
      {
        // The last item has nothing above it, so its whole shape counts as top. The other items
        // keep only the part that the next item does not cover.
        SurfaceGeometryD topInfill = i + 1 == this.items.Length ? item.Shape :
            SurfaceGeometryD.Difference(item.Shape, this.items[i + 1].Shape, FillRule.EvenOdd);
        if (i + 1 < this.items.Length)
        {
          // Shrinking and then regrowing by half the thickness drops strips narrower than the
          // thickness. With Thickness 0.4, a 0.3-wide strip vanishes at the -0.2 step and does not
          // come back.
          double offset = newDimensions[i].Thickness / 2;
          topInfill = SurfaceGeometryD.Offset(SurfaceGeometryD.Offset(topInfill, -offset), offset);
        }
        // Only the first item gets a bottom, and that bottom is its whole shape.
        SurfaceGeometryD bottomInfill = i == 0 ? item.Shape : SurfaceGeometryD.Empty;
        SurfaceGeometryD sideInfill = SurfaceGeometryD.Empty;
        if (i > 0)
        {
          // The previous item's shape, grown by Depth, is intersected with this one to get the
          // side part. The same shrink-and-regrow cleanup applies when Offset is positive.
          SurfaceGeometryD below = SurfaceGeometryD.Offset(this.items[i - 1].Shape, item.Depth);
          sideInfill = item.Shape & below;
          if (item.Offset > 0)
            sideInfill = SurfaceGeometryD.Offset(SurfaceGeometryD.Offset(sideInfill, -item.Offset), item.Offset);
        }
        // Whatever no top, bottom or side part claims is left for the shell and infill.
        SurfaceGeometryD shellAndInfilled = SurfaceGeometryD.Difference(item.Shape
            , SurfaceGeometryD.Union(topInfill, bottomInfill, sideInfill), FillRule.EvenOdd);
        IReadOnlyList<SurfaceGeometryD> tops;
        // Only the top layer takes its tops from Neighbors; other layers use their part not
        // covered by the layer above.
        if (i + 1 != this.items.Length)
          tops = [topInfill];
        else
          tops = Array.AsReadOnly(item.Neighbors.ToArray());
        this.layers[i] = SurfaceShellPropagationD.DeriveLayers(item.Shape, topInfill, bottomInfill, sideInfill
            , shellAndInfilled, item.Width, item.Height, tops);
      }
    }

    SurfaceGeometryD[] hulls = this.items.Select(item => item.Hull).ToArray();
    // Infills and candidates read every layer together, so they must come after the first loop has
    // filled all of them.
    this.infills = [.. SurfaceShellPropagationD.DeriveInfills(this.layers, hulls, shellCount)];
    cancellationToken.ThrowIfCancellationRequested();
    SurfaceShellPropagationD.BottomCandidates candidates = new(this.layers, hulls, solidInfillTopBottomCount
        , this.singleContourCovering);
    ShellFrame[] frames = new ShellFrame[this.items.Length];
    for (int i = 0; i < this.items.Length; ++i)
    {
      cancellationToken.ThrowIfCancellationRequested();
      PropagationInput item = this.items[i];
      SurfaceGeometryD outer = this.layers[i].Outer;
      SurfaceGeometryD back = candidates.Solids[i];
      SurfaceGeometryD left = candidates.Bridges[i];
      // Regions are claimed in order. Back and left come straight from the candidates. Right takes
      // sparse or gyroid area not already in outer, back or left. Core gets the rest of the
      // infill, so it never overlaps the other four; front is not subtracted from any of them.
      SurfaceGeometryD right = SurfaceGeometryD.Difference(candidates.Sparses[i] | candidates.Gyroids[i]
          , SurfaceGeometryD.Union(outer, back, left), FillRule.EvenOdd);
      SurfaceGeometryD core = SurfaceGeometryD.Difference(this.infills[i]
          , SurfaceGeometryD.Union(outer, back, left, right), FillRule.EvenOdd);
      // The last item has no item above it, so its shell sees an empty shape there.
      SurfaceGeometryD above = i + 1 < this.items.Length ? this.items[i + 1].Shape : SurfaceGeometryD.Empty;
      ShellParameters dimension = newDimensions[i];
      // IsFilled picks the dense variant, which uses Thickness and Limit; the sparse variant uses
      // Angle instead.
      SurfaceGeometryD front = dimension.IsFilled
          ? SurfaceShellPropagationD.DenseShell(item.Hull, outer, above, back, dimension.Steps, dimension.Thickness
              , dimension.Tolerance, dimension.Limit, dimension.Scale)
          : SurfaceShellPropagationD.SparseShell(item.Hull, outer, above, back, dimension.Steps, dimension.Tolerance
              , dimension.Angle, dimension.Scale);
      // IsOpen reshapes the chosen front against the hull, outer and back.
      if (dimension.IsOpen)
        front = SurfaceShellPropagationD.OpenShell(front, item.Hull, outer, back);
      frames[i] = new ShellFrame(front, back, left, right, core);
    }
    this.Inputs = Array.AsReadOnly(this.items);
    this.Layers = Array.AsReadOnly(this.layers);
    this.Geometries = Array.AsReadOnly(this.infills);
    this.Frames = Array.AsReadOnly(frames);
  }

  internal sealed record PropagationInput(int Index, SurfaceGeometryD Shape, SurfaceGeometryD Hull, double Width
      , double Height, double Depth, double Offset, IReadOnlyList<SurfaceGeometryD> Neighbors);

  internal sealed record ShellParameters(bool IsFilled, bool IsOpen, int Steps, double Thickness, double Tolerance
      , double Angle, double Scale, double Limit);

  internal sealed record ShellFrame(SurfaceGeometryD Front, SurfaceGeometryD Back, SurfaceGeometryD Left
      , SurfaceGeometryD Right, SurfaceGeometryD Core)
  {
    /// <summary>
    /// Union of all five regions; nothing in the constructor keeps front apart from the other four.
    /// </summary>
    internal SurfaceGeometryD Envelope => SurfacePartitionD.Union(this.Front, this.Back, this.Left, this.Right, this.Core);
  }

  internal sealed record PartitionSlice(SurfacePartitionD.Result Partition, SurfaceGeometryD Inner
      , SurfaceGeometryD Outer);
}
