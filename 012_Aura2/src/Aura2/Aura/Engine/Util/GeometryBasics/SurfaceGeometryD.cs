/*
 * Wraps a list of double-precision paths as a planar surface in millimetres. It offers boolean
 * operations, offsetting, splitting into separate islands, and conversion to and from integer
 * micron points. Clipper2 does the geometry through ClipperD and InflatePaths at 5 decimal places.
 * Most operations build a new instance, but Offset and the boolean shortcuts can return the same
 * instance or the shared empty one. Create and FromMillimetres copy their input, while the
 * constructor and FromClipperPaths keep the list they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Lets collection expressions such as [a, b] build a surface: the compiler passes the elements as
/// a span to Create.
/// </summary>
[System.Runtime.CompilerServices.CollectionBuilder(typeof(SurfaceGeometryD), nameof(SurfaceGeometryD.Create))]
public sealed class SurfaceGeometryD
{
  /// <summary>
  /// Decimal places kept by Clipper; it matches the literal 5 given to ClipperD and InflatePaths
  /// below.
  /// </summary>
  public const int Precision = 5;
  /// <summary>
  /// One unit in the fifth decimal place of a millimetre, the finest step at that precision.
  /// </summary>
  public const double CoordinateUnitMM = 1e-05;
  /// <summary>
  /// Equal to the 0.0001 delta ApplySafetyOffset uses, which is ten coordinate units at precision
  /// 5.
  /// </summary>
  public const double SafetyOffsetMM = 0.0001;
  /// <summary>
  /// Converts between PathsD millimetres and ScaledPoint microns; for example 1.5 mm becomes 1500
  /// and 250 becomes 0.25 mm.
  /// </summary>
  public const double MicronsPerMillimetre = 1000d;

  /// <summary>
  /// Shared instance returned by Empty, EMPTY, Emptyd and the empty shortcuts in Boolean and
  /// IntersectWithSafetyOffset.
  /// </summary>
  private static readonly SurfaceGeometryD s_empty = new SurfaceGeometryD(new PathsD());

  /// <summary>
  /// Coordinates in millimetres, held by reference.
  /// </summary>
  private readonly PathsD _paths;

  /// <summary>
  /// Stores the list as given, so any caller still holding that list shares it with the surface.
  /// </summary>
  internal SurfaceGeometryD(PathsD paths) => this._paths = paths;

  public static SurfaceGeometryD Empty => SurfaceGeometryD.s_empty;

  /// <summary>
  /// Counts paths only, so a surface holding one path with no points is not empty.
  /// </summary>
  public bool IsEmpty => this._paths.Count == 0;

  /// <summary>The surface's own paths (not a copy), as the contour cleanup reads them.</summary>
  public PathsD Geometry_paths => this._paths;

  /// <summary>The surface's own paths (not a copy).</summary>
  public PathsD Paths => this._paths;

  /// <summary>The shared empty surface (Empty under another name).</summary>
  public static SurfaceGeometryD EMPTY => SurfaceGeometryD.s_empty;

  /// <summary>A new surface with no paths.</summary>
  public static SurfaceGeometryD New() => new SurfaceGeometryD(new PathsD());

  /// <summary>A surface of the given paths (copied); <c>[]</c> gives an empty one.</summary>
  public static SurfaceGeometryD Create(ReadOnlySpan<PathD> paths)
  {
    // Each path is copied into a new PathD, so later changes to the caller's paths do not reach
    // the surface.
    PathsD copy = new PathsD(paths.Length);
    foreach (PathD path in paths)
      copy.Add(new PathD(path));
    return new SurfaceGeometryD(copy);
  }

  /// <summary>
  /// Yields the internal PathD objects themselves; together with Create this supports both foreach
  /// and collection expressions.
  /// </summary>
  public IEnumerator<PathD> GetEnumerator() => this._paths.GetEnumerator();

  /// <summary>The surface's rings (a copy of its paths).</summary>
  public static PathsD ToRings(SurfaceGeometryD surface) => surface.CopyPaths();

  /// <summary>The rings of all the surfaces together (copies).</summary>
  public static PathsD ToRings(IEnumerable<SurfaceGeometryD> surfaces)
  {
    // Concatenates copies in input order without resolving overlaps between surfaces.
    PathsD rings = new PathsD();
    foreach (SurfaceGeometryD surface in surfaces)
      rings.AddRange(surface.CopyPaths());
    return rings;
  }

  /// <summary>A surface of the rings (copied).</summary>
  public static SurfaceGeometryD FromRings(PathsD rings) => SurfaceGeometryD.FromMillimetres(rings);

  /// <summary>The surface grown (positive distance) or shrunk (negative), as Offset.</summary>
  public static SurfaceGeometryD DilateOrErode(SurfaceGeometryD surface, double distanceMM, JoinType joinType, double miterLimit, double arcToleranceMM) =>
    surface.Offset(distanceMM, joinType, miterLimit, arcToleranceMM);

  /// <summary>
  /// Static form of Difference under the default NonZero rule.
  /// </summary>
  public static SurfaceGeometryD Subtract(SurfaceGeometryD surface, SurfaceGeometryD clip) => surface.Difference(clip);

  public static SurfaceGeometryD Intersect(SurfaceGeometryD surface, SurfaceGeometryD clip) => surface.Intersect(clip);

  /// <summary>
  /// Delegates to Difference, so an empty clip returns this same instance.
  /// </summary>
  public SurfaceGeometryD Subtract(SurfaceGeometryD clip) => this.Difference(clip);

  public SurfaceGeometryD Subtract(SurfaceGeometryD clip, FillRule fillRule) => this.Difference(clip, fillRule);

  /// <summary>The difference with the clip first grown by the safety offset.</summary>
  public SurfaceGeometryD Subtract(SurfaceGeometryD clip, double miterLimit) => this.DifferenceWithSafetyOffset(clip, miterLimit);

  /// <summary>The intersection with the clip first grown by the safety offset.</summary>
  public SurfaceGeometryD Intersect(SurfaceGeometryD clip, double miterLimit) => this.IntersectWithSafetyOffset(clip, miterLimit);

  /// <summary>The separate pieces of the surface, each with its holes (SplitComponents).</summary>
  public IReadOnlyList<SurfaceGeometryD> ExtractContours() => this.SplitComponents();

  /// <summary>
  /// Same result as ExtractContours.
  /// </summary>
  public IReadOnlyList<SurfaceGeometryD> EnumerateDisjointComponents() => this.SplitComponents();

  /// <summary>
  /// Clipper sums signed path areas, so oppositely wound holes subtract. For example, a 10×10 ring
  /// plus a reversed 2×2 hole gives 100 − 4 = 96; the sign follows the outer winding.
  /// </summary>
  public double AreaMM2 => Clipper.Area(_paths);

    /// <summary>
    /// Flattens every contour of every island into one path list, dividing coordinates by 1000, so
    /// the island grouping is not kept; no finiteness check is made here.
    /// </summary>
    public static SurfaceGeometryD FromMicrons(IEnumerable<IEnumerable<IEnumerable<ScaledPoint>>> islands)
  {
    ArgumentNullException.ThrowIfNull(islands);
    PathsD paths = new PathsD();
    using (IEnumerator<IEnumerable<IEnumerable<ScaledPoint>>> enumerator = islands.GetEnumerator())
    {
      // The double conditional reduces to MoveNext(): the loop runs while another island exists.
      while (((enumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
      {
        using (IEnumerator<IEnumerable<ScaledPoint>> contourEnumerator = enumerator.Current.GetEnumerator())
        {
          while (((contourEnumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
          {
            IEnumerable<ScaledPoint> contour =  contourEnumerator.Current;
            // For example, a point at (1500, -250) becomes (1.5, -0.25) mm.
            paths.Add(new PathD(contour.Select<ScaledPoint, PointD>(p => new PointD(p.X / MicronsPerMillimetre, p.Y / MicronsPerMillimetre))));
          }
        }
      }
    }
    return new SurfaceGeometryD(paths);
  }

  /// <summary>
  /// Validates before copying, so a bad coordinate throws ArgumentException and no surface is made.
  /// </summary>
  public static SurfaceGeometryD FromMillimetres(PathsD paths)
  {
    ArgumentNullException.ThrowIfNull(paths);
    SurfaceGeometryD.ValidateNumbers(paths);
    return new SurfaceGeometryD(SurfaceGeometryD.CopyPaths(paths));
  }

  /// <summary>
  /// Same check as FromMillimetres but without a copy; the surface takes over the caller's list.
  /// </summary>
  internal static SurfaceGeometryD FromClipperPaths(PathsD paths)
  {
    ArgumentNullException.ThrowIfNull(paths);
    SurfaceGeometryD.ValidateNumbers(paths);
    return new SurfaceGeometryD(paths);
  }

  public PathsD CopyPaths() => SurfaceGeometryD.CopyPaths(this._paths);

  /// <summary>The surface's paths (a copy), as CopyPaths gives them.</summary>
  public PathsD GetPathsD() => this.CopyPaths();

  /// <summary>The surface with its contours cleaned (see SurfaceContourCleanupD.Clean).</summary>
  public SurfaceGeometryD CleanGeometry(double cleanupDistanceMM, bool rebuildTopology) =>
    SurfaceContourCleanupD.Clean(this, cleanupDistanceMM, rebuildTopology);

    /// <summary>
    /// Converts each path to micron points, keeping every path in order whatever its length.
    /// Rounding is Floor(v + 0.5), so a scaled value of -2.5 becomes -2, where ToMicronIslands
    /// gives -3.
    /// </summary>
    internal List<List<ScaledPoint>> ToScaledPolygons()
    {
        List<List<ScaledPoint>> micronContours = new List<List<ScaledPoint>>(this._paths.Count);
        
        using (List<PathD>.Enumerator enumerator = _paths.GetEnumerator())
        {
            while (((enumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
            {
                PathD pathD = enumerator.Current;
                List<ScaledPoint> micronContour = new List<ScaledPoint>(pathD.Count);
                using (List<PointD>.Enumerator enumerator2 = pathD.GetEnumerator())
                {
                    while (((enumerator2.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
                    {
                        PointD pointD = enumerator2.Current;
                        // 2.5 scaled becomes 3 and 2.4 becomes 2.
                        micronContour.Add(new ScaledPoint((long)Math.Floor(pointD.x * MicronsPerMillimetre + 0.5), (long)Math.Floor(pointD.y * MicronsPerMillimetre + 0.5), 0));
                    }
                }
                micronContours.Add(micronContour);
            }
        }
        return micronContours;
    }

  /// <summary>
  /// Splits the surface into islands with SplitComponents, which unions under NonZero. Each island
  /// becomes a list of contours, with the outer ring first and then its holes.
  /// </summary>
  public List<List<List<ScaledPoint>>> ToMicronIslands()
  {
        List<List<List<ScaledPoint>>> micronIslands = new List<List<List<ScaledPoint>>>();
        using (IEnumerator<SurfaceGeometryD> enumerator = this.SplitComponents().GetEnumerator())
        {
            while (((enumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
            {
                SurfaceGeometryD current = enumerator.Current;
                List<List<ScaledPoint>> micronIsland = new List<List<ScaledPoint>>();
                using (List<PathD>.Enumerator pathEnumerator = current._paths.GetEnumerator())
                    while (((pathEnumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
                    {
                        PathD path = pathEnumerator.Current;
                        // Rounds halves away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
                        List<ScaledPoint> list = path.Select<PointD, ScaledPoint>(p => new ScaledPoint((long)Math.Round(p.x * MicronsPerMillimetre, MidpointRounding.AwayFromZero), (long)Math.Round(p.y * MicronsPerMillimetre, MidpointRounding.AwayFromZero), 0)).ToList<ScaledPoint>();
                        if (list.Count >= 3)
                            micronIsland.Add(list);
                    }
                    if (micronIsland.Count > 0)
                        micronIslands.Add(micronIsland);
            }
        }
        return micronIslands;
    }

    /// <summary>
    /// Uses the NonZero fill rule by default.
    /// </summary>
    public SurfaceGeometryD Intersect(SurfaceGeometryD other) => this.Boolean(other, ClipType.Intersection);

    public SurfaceGeometryD Intersect(SurfaceGeometryD other, FillRule fillRule)
    {
        return this.Boolean(other, ClipType.Intersection, fillRule);
    }

    public SurfaceGeometryD Difference(SurfaceGeometryD other) => this.Boolean(other, ClipType.Difference);

    public SurfaceGeometryD Difference(SurfaceGeometryD other, FillRule fillRule)
    {
        return this.Boolean(other, ClipType.Difference, fillRule);
    }

    public SurfaceGeometryD Union(SurfaceGeometryD other) => this.Boolean(other, ClipType.Union);

  /// <summary>
  /// Combine gathers all paths, then Boolean with the empty clip under NonZero. This still runs
  /// Clipper, which merges overlaps; if every region is empty, or there are none, the shared empty
  /// surface comes back.
  /// </summary>
  public static SurfaceGeometryD Union(IEnumerable<SurfaceGeometryD> regions)
  {
    return SurfaceGeometryD.Combine(regions).Boolean(SurfaceGeometryD.Empty, ClipType.Union, FillRule.NonZero);
  }

    /// <summary>
    /// Concatenates without resolving overlaps. Paths are not copied, so the result shares PathD
    /// objects with the input regions.
    /// </summary>
    public static SurfaceGeometryD Combine(IEnumerable<SurfaceGeometryD> regions)
    {
        ArgumentNullException.ThrowIfNull(regions);
        PathsD combinedPaths = new PathsD();
        using (IEnumerator<SurfaceGeometryD> enumerator = regions.GetEnumerator())
        {
            while (((enumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
            {
                SurfaceGeometryD region = enumerator.Current;
                combinedPaths.AddRange((IEnumerable<PathD>)region._paths);
            }
        }
        return new SurfaceGeometryD(combinedPaths);
    }

    /// <summary>
    /// Grows the surface for a positive distance and shrinks it for a negative one, treating every
    /// path as a closed polygon (EndType.Polygon).
    /// </summary>
    public SurfaceGeometryD Offset(
      double distanceMM,
      JoinType joinType,
      double miterLimit,
      double arcToleranceMM = 0.0)
    {
        // NaN or infinity throws before the empty check, so even an empty surface rejects it.
        if (!double.IsFinite(distanceMM))
            throw new ArgumentOutOfRangeException(nameof(distanceMM));
        // Returns this same instance, not a copy.
        if (IsEmpty || distanceMM == 0.0)
            return this;
        return new SurfaceGeometryD(Clipper.InflatePaths(_paths, distanceMM, joinType, EndType.Polygon, miterLimit, 5, arcToleranceMM));
    }

  public SurfaceGeometryD OffsetCleaned(
    double distanceMM,
    JoinType joinType,
    double miterLimit,
    double cleanupDistanceMM,
    bool rebuildTopology,
    double arcToleranceMM = 0.0)
  {
    // Offsets first, then cleans the offset result.
    return this.Offset(distanceMM, joinType, miterLimit, arcToleranceMM).CleanGeometry(cleanupDistanceMM, rebuildTopology);
  }

  /// <summary>
  /// Subtracts the clip after growing it by 0.0001 mm, so the result's edges lie that far inside
  /// the clip's boundary. If either surface is empty, this instance is returned unchanged.
  /// </summary>
  public SurfaceGeometryD DifferenceWithSafetyOffset(SurfaceGeometryD clip, double miterLimit)
  {
    ArgumentNullException.ThrowIfNull(clip);
    return this.IsEmpty || clip.IsEmpty ? this : this.Boolean(clip.ApplySafetyOffset(miterLimit), ClipType.Difference);
  }

  public SurfaceGeometryD IntersectWithSafetyOffset(SurfaceGeometryD clip, double miterLimit)
  {
    ArgumentNullException.ThrowIfNull(clip);
    // Unlike the difference, an empty input gives the shared empty surface.
    return this.IsEmpty || clip.IsEmpty ? SurfaceGeometryD.s_empty : this.Boolean(clip.ApplySafetyOffset(miterLimit), ClipType.Intersection);
  }

    /// <summary>
    /// Offsets each path on its own and concatenates the results without a union. Outer rings grow
    /// by 0.0001; holes shrink by the same amount, which enlarges the solid around them. For
    /// example, a 10 mm square becomes about 10.0002 and a 2 mm hole about 1.9998.
    /// </summary>
    private SurfaceGeometryD ApplySafetyOffset(double miterLimit)
    {
        PathsD compensated = new PathsD();
        using (List<PathD>.Enumerator enumerator = _paths.GetEnumerator())
        {
            while (((enumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
            {
                PathD current = enumerator.Current;
                bool isOuter = Clipper.IsPositive(current);
                PathD offsetPath = new PathD(current);
                
                // A hole is reversed so it is offset as a positively wound ring; the negative
                // delta then shrinks it.
                if (!isOuter)
                    offsetPath.Reverse();
                
                PathsD singlePath = new PathsD();
                singlePath.Add(offsetPath);
                PathsD offsetResult = Clipper.InflatePaths(singlePath, isOuter ? 0.0001 : -0.0001, JoinType.Miter, 
                    EndType.Polygon, miterLimit, 5, 0.0);
                // Restores hole winding on the offset output so the rings still act as holes when
                // clipped.
                if (!isOuter)
                    using (List<PathD>.Enumerator outerEnumerator = offsetResult.GetEnumerator())
                        while (((outerEnumerator.MoveNext() ? 0 : 1) != 0 ? 0 : 1) != 0)
                            outerEnumerator.Current.Reverse();
                compensated.AddRange((IEnumerable<PathD>)offsetResult);
            }
        }
        return new SurfaceGeometryD(compensated);
    }

  /// <summary>The empty surface, in the call form the block builder uses.</summary>
  public static SurfaceGeometryD Emptyd() => SurfaceGeometryD.s_empty;

  /// <summary>The union, intersection and difference of two surfaces, as static operators.</summary>
  public static SurfaceGeometryD OR(SurfaceGeometryD first, SurfaceGeometryD second) => first.Union(second);

  /// <summary>
  /// Static intersection; AND_NOT below is the static difference.
  /// </summary>
  public static SurfaceGeometryD AND(SurfaceGeometryD first, SurfaceGeometryD second) => first.Intersect(second);

  public static SurfaceGeometryD AND_NOT(SurfaceGeometryD first, SurfaceGeometryD second) => first.Difference(second);

  /// <summary>Each island cleaned with the given tolerance (see CleanGeometry); islands left empty are dropped.</summary>
  public static IReadOnlyList<SurfaceGeometryD> SimplifyIslands(IReadOnlyList<SurfaceGeometryD> islands, double toleranceMM) =>
    islands.Select(island => island.CleanGeometry(toleranceMM, false)).Where(island => !island.IsEmpty).ToList();

  /// <summary>One surface holding every positively wound contour of the islands first, then their holes.</summary>
  public static SurfaceGeometryD StackPosThenHoles(IReadOnlyList<SurfaceGeometryD> islands)
  {
    // Copies outer (positively wound) paths of all islands first, then every other path, keeping
    // island order within each group; no union is made.
    PathsD paths = new PathsD();
    paths.AddRange(islands.SelectMany(island => island._paths).Where(Clipper.IsPositive).Select(p => new PathD(p)));
    paths.AddRange(islands.SelectMany(island => island._paths).Where(p => !Clipper.IsPositive(p)).Select(p => new PathD(p)));
    return new SurfaceGeometryD(paths);
  }

  /// <summary>
  /// Unions the paths under NonZero into a tree and returns one surface per outer ring with its
  /// direct holes. An empty surface gives an empty array.
  /// </summary>
  public IReadOnlyList<SurfaceGeometryD> SplitComponents()
  {
    if (this.IsEmpty)
      return Array.Empty<SurfaceGeometryD>();
    ClipperD clipperD = new ClipperD(5);
    clipperD.AddSubject(this._paths);
    PolyTreeD solution = new PolyTreeD();
    // Execute reporting failure is turned into an exception, not an empty result.
    if (!clipperD.Execute(ClipType.Union, FillRule.NonZero, solution))
      throw new InvalidOperationException("Failed to split surface geometry into connected islands.");
    List<SurfaceGeometryD> result = new List<SurfaceGeometryD>();
    SurfaceGeometryD.ExtractSolidFaces(solution, result);
    return result;
  }

    /// <summary>
    /// Walks the tree depth-first. Each non-hole node yields its ring plus its children's rings,
    /// which are its holes. For example, a square with a hole holding a small square gives [outer,
    /// hole], then [inner].
    /// </summary>
    private static void ExtractSolidFaces(PolyPathD ownerNode, List<SurfaceGeometryD> result)
    {
        for (int i = 0; i < ownerNode.Count; ++i)
        {
            PolyPathD polyPathD = ownerNode[i];
            if (!polyPathD.IsHole)
            {
                Clipper2Lib.PathsD paths = new PathsD();
                paths.Add(new PathD(polyPathD.Polygon));
                for (int index = 0; index < polyPathD.Count; ++index)
                    paths.Add(new PathD(polyPathD[index].Polygon));
                result.Add(new SurfaceGeometryD(paths));
            }
            // Recursion covers holes too, since islands nested inside a hole are that hole's
            // children.
            SurfaceGeometryD.ExtractSolidFaces(polyPathD, result);
        }
    }

    /// <summary>
    /// Intersection with an empty side gives the shared empty surface, and difference with an empty
    /// side returns this. Two empty inputs give the shared empty surface; a union with only one
    /// empty side still runs Clipper, which normalises the other side's overlaps.
    /// </summary>
    private SurfaceGeometryD Boolean(
    SurfaceGeometryD other,
    ClipType clipType,
    FillRule fillRule = FillRule.NonZero)
  {
    ArgumentNullException.ThrowIfNull(other);
    if (clipType == ClipType.Intersection && (this.IsEmpty || other.IsEmpty))
      return SurfaceGeometryD.s_empty;
    if (clipType == ClipType.Difference && (this.IsEmpty || other.IsEmpty))
      return this;
    if (this.IsEmpty && other.IsEmpty)
      return SurfaceGeometryD.s_empty;
    ClipperD clipperD = new ClipperD(5);
    clipperD.AddSubject(this._paths);
    clipperD.AddClip(other._paths);
    PathsD solution = new PathsD();
        // The solution list is new, so the surface owns it without copying.
        return !clipperD.Execute(clipType, fillRule, solution) 
            ? throw new InvalidOperationException("Clipper failed to execute boolean operation.") 
            : new SurfaceGeometryD(solution);
    }

  /// <summary>
  /// Deep copy: a new list of new PathD objects, so the points of the copy can be changed
  /// independently.
  /// </summary>
  private static PathsD CopyPaths(PathsD paths)
  {
    PathsD pathsD = paths;
    Func<PathD, PathD> selector = p => new PathD(p);
    return new PathsD(pathsD.Select<PathD, PathD>(selector));
  }

  /// <summary>
  /// Throws on the first NaN or infinite x or y; empty lists and empty paths pass.
  /// </summary>
  private static void ValidateNumbers(PathsD paths)
  {
    using (List<PathD>.Enumerator enumerator1 = paths.GetEnumerator())
    {
      while (enumerator1.MoveNext())
      {
        using (List<PointD>.Enumerator enumerator2 = enumerator1.Current.GetEnumerator())
        {
          while (enumerator2.MoveNext())
          {
            PointD current = enumerator2.Current;
            if (!double.IsFinite(current.x) || !double.IsFinite(current.y))
              throw new ArgumentException("Geometry coordinates must be finite.", nameof (paths));
          }
        }
      }
    }
  }
}
