/*
 * Builds offset surfaces around centerline paths by inflating closed point lists with round or
 * miter joins. BuildReferenceEndpointSurfaces and BuildEndpointSurfaces both pass their paths
 * through InflatePaths. InflatePaths converts each closed path to a PathD, calls
 * PathInflater.Inflate with a scaled delta and converts the results back to ScaledPoint lists.
 * BuildEndpointSurfaces first simplifies its paths, then builds an inner and an outer ring set and
 * filters both against one threshold. Copy and conversion delegates are read from DelegateCache
 * and stored back on first use, so later calls reuse them.
 */
using Aura2.Geometry;
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    /// <summary>
    /// Sums the Euclidean lengths of consecutive segments; the closing segment back to the first
    /// point is not counted, and paths with fewer than two points give 0. Example:
    /// (0,0),(3,4),(3,10) gives 5 + 6 = 11.
    /// </summary>
    private static double MeasurePathLength5(PathD path)
    {
        double length = 0.0;
        for (int index = 0; index + 1 < path.Count; index++)
        {
            double deltaX = path[index + 1].x - path[index].x;
            double deltaY = path[index + 1].y - path[index].y;
            length += Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
        }

        return length;
    }

    private static long RoundScaledLength(long lengthUM)
    {
        if (lengthUM <= 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(16410));
        }

        // The scaled length is rounded with ties going away from zero, so a product of 2.5 becomes
        // 3; checked makes an out-of-range result throw OverflowException instead of wrapping.
        return checked((long)Math.Round(ConstantProvider.NumericConstants(149) * lengthUM, MidpointRounding.AwayFromZero));
    }

    public static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> BuildReferenceEndpointSurfaces(System.Collections.Generic.IReadOnlyList<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> centerlineSurfaces,
        long flowSpacingUM)
    {
        // A null or empty input returns an empty list, so flowSpacingUM is only validated when at
        // least one surface is present.
        if (centerlineSurfaces == null || centerlineSurfaces.Count == 0)
        {
            return new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>();
        }

        // The rounded spacing is computed once and used as the inflation delta for every surface.
        long halfSpacing = RoundScaledLength(flowSpacingUM);
        System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> surfaces = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>();
        foreach (System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> centerline in centerlineSurfaces)
        {
            // Null or empty centerlines, and centerlines whose inflation yields no paths, add
            // nothing to the result.
            if (centerline == null || centerline.Count == 0)
            {
                continue;
            }

            System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> inflated = InflatePaths(centerline, halfSpacing);
            if (inflated.Count <= 0)
            {
                continue;
            }

            surfaces.AddRange(SingletonHolder2865.Wrap(new System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>(inflated)));
        }

        return surfaces;
    }

    public static SurfaceGeometryD BuildReferenceEndpointSurface(SurfaceGeometryD centerlineSurface,
        double flowSpacingMM)
    {
        // A null surface throws ArgumentNullException, and NaN, infinite, zero or negative spacing
        // throws ArgumentOutOfRangeException before any offsetting.
        ArgumentNullException.ThrowIfNull(centerlineSurface, StringTable.GetFormatString(16404));
        if (!double.IsFinite(flowSpacingMM) || flowSpacingMM <= 0.0)
        {
            throw new System.ArgumentOutOfRangeException(StringTable.GetFormatString(16506));
        }

        // Unlike the list overload, the scaled spacing is passed on unrounded and the offset uses
        // miter joins.
        return Holder3142.OffsetSurface(centerlineSurface, ConstantProvider.NumericConstants(149) * flowSpacingMM, JoinType.Miter, ConstantProvider.NumericConstants(17), 0.0);
    }

    /// <summary>
    /// Surfaces holds the inner paths first and the outer paths after them; InnerCount marks where
    /// that split falls.
    /// </summary>
    private static InfillHelperPlastic.EndpointSurfaces BuildEndpointSurfaces(System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> paths,
        double tolerance,
        long spacingUM,
        long outerOffsetUM,
        bool referenceMode)
    {
        double innerOffset;
        double outerOffset;
        System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> innerPaths;
        System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> outerPaths;

        InfillHelperPlastic.OffsetOptions options = new InfillHelperPlastic.OffsetOptions();
        options.Tolerance = tolerance;
        // Each path is simplified with the given tolerance, then LoopSimplifier works on the whole
        // list before any offsetting.
        System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> centerlines = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(paths, new Func<List<ScaledPoint>, List<ScaledPoint>>(options.SimplifyPath)));
        LoopSimplifier.Simplify(centerlines);

        // In reference mode only the inner set is inflated; the outer set is a per-path copy of
        // the simplified centerlines, which is why outerOffset is 0.
        if (referenceMode)
        {
            outerOffset = 0.0;
            innerOffset = ConstantProvider.NumericConstants(149) * spacingUM;
            innerPaths = InflatePaths(centerlines, innerOffset);
            System.Func<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>, System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> copier = DelegateCache.ScaledListSelectorA;
            if (copier == null)
            {
                copier = DelegateCache.Instance.CopyPointsA;
                DelegateCache.ScaledListSelectorA = copier;
            }

            outerPaths = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(centerlines, copier));
        }
        else
        {
            // Both offsets are taken from outerOffsetUM minus multiples of the spacing. The outer
            // set is derived by shrinking the inner set by their difference, not by inflating the
            // centerlines again. Example: innerOffset 300 and outerOffset 100 shrink the inner
            // paths by 200.
            innerOffset = outerOffsetUM - ConstantProvider.NumericConstants(119) * spacingUM;
            outerOffset = outerOffsetUM - ConstantProvider.NumericConstants(16) * spacingUM;
            innerPaths = InflatePaths(centerlines, innerOffset);
            outerPaths = InflatePaths(innerPaths, -(innerOffset - outerOffset));
        }

        double selectedOffset = referenceMode ? innerOffset : outerOffset;
        // The threshold grows with the square of the selected offset, so doubling the offset
        // quadruples it. Both sets are filtered with this same value.
        double threshold = ConstantProvider.NumericConstants(81) * selectedOffset * selectedOffset;
        RemoveSmallPaths(innerPaths, threshold);
        RemoveSmallPaths(outerPaths, threshold);

        InfillHelperPlastic.EndpointSurfaces result = new InfillHelperPlastic.EndpointSurfaces();
        result.Centerlines = centerlines;
        result.Surfaces = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Concat(innerPaths, outerPaths));
        // Counted after filtering, so InnerCount matches the inner part of Surfaces.
        result.InnerCount = innerPaths.Count;
        return result;
    }

    private static System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> InflatePaths(System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> paths,
        double delta)
    {
        if (paths.Count == 0)
        {
            return new System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>();
        }

        // A delta whose magnitude is within a small constant counts as no offset and returns
        // per-path copies without calling the inflater.
        if (System.Math.Abs(delta) <= ConstantProvider.NumericConstants(117))
        {
            System.Func<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>, System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> copier = DelegateCache.ScaledListSelectorB;
            if (copier == null)
            {
                copier = DelegateCache.Instance.CopyPointsB;
                DelegateCache.ScaledListSelectorB = copier;
            }

            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(paths, copier));
        }

        PathsD source = new PathsD(paths.Count);
        foreach (System.Collections.Generic.List<Aura2.Geometry.ScaledPoint> path in paths)
        {
            // Every input path is treated as closed before inflation.
            source.Add(IslandPathConverter.ToPathD(path, PathKind.Closed, 0, 0));
        }

        // Round joins are used here, and the delta is converted through CoordinateScaler before it
        // reaches the inflater.
        PathsD inflated = PathInflater.Inflate(source, CoordinateScaler.Scale(delta), InfillJoinType.Round, DefaultJoinSettings.Get(), 8, ConstantProvider.NumericConstants(17));
        System.Func<PathD, System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> converter = DelegateCache.PathConverter;
        if (converter == null)
        {
            converter = DelegateCache.Instance.ToScaledPointsFromPath;
            DelegateCache.PathConverter = converter;
        }

        // Each inflated PathD is converted back into a new ScaledPoint list through the cached
        // converter.
        return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(inflated, converter));
    }
}
