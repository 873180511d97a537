/*
 * Defines small data holders used elsewhere in SupportHelper: path buckets, grid metadata, value
 * records and a cell range. It also copies the non-empty parts of a sequence of point-list groups
 * into layerSlices.LowAreaFilteredNoFillRegions.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Every collection starts empty, so a bucket built without initializers can be filled at once;
    /// the init-only setters let them be replaced only during construction.
    /// </summary>
    internal sealed class PathBuckets
    {
        public List<List<List<ScaledPoint>>> Groups { get; init; } = [];
        public List<List<List<ScaledPoint>>> FilledGroups { get; init; } = [];
        internal Paths64 ClipPaths { get; init; } = new Paths64();
        internal Paths64 SubjectPaths { get; init; } = new Paths64();
    }

    internal sealed class GridInfo
    {
        public int RowCount { get; init; }
        public int ColumnCount { get; init; }
        public int LayerCount { get; init; }
        public int SliceCount { get; init; }
        public int TileCount { get; init; }
        public double ScaleFactor { get; init; }
        public double OffsetX { get; init; }
        public double OffsetY { get; init; }
        public byte[] Payload { get; init; } = [];
    }

    internal readonly record struct GridEdge(int First, int Second, int Third, int Fourth);

    internal readonly record struct GridVertex(long Low, long High);

    internal readonly record struct Crossing(double Value, int Exponent);

    internal readonly record struct Cell2(long X2, long Y2);

    internal readonly partial struct CellRange
    {
        private readonly long aysd, ayse, aysf, aysg;

        /// <summary>
        /// Bounds are kept exactly as passed, with no reordering or range check, and are read back
        /// through the four properties below.
        /// </summary>
        public CellRange(long minX, long maxX, long minY, long maxY)
        {
            aysd = minX;
            ayse = maxX;
            aysf = minY;
            aysg = maxY;
        }

        public long MinX => aysd;

        public long MaxX => ayse;

        public long MinY => aysf;

        public long MaxY => aysg;
    }

    /// <summary>
    /// A null sequence leaves layerSlices unchanged; null or empty groups are skipped. For example,
    /// the group [[a],[],[b,c]] is added as [[a],[b,c]], while [[],[]] is dropped.
    /// </summary>
    internal static void CollectFilledGroups(
        IEnumerable<List<List<ScaledPoint>>>? lowAreaRegion
      , ref LayerSlices                       layerSlices
    )
    {
        if (lowAreaRegion is null)
        {
            return;
        }

        foreach (var noFillRegion in lowAreaRegion)
        {
            if (noFillRegion is null)
            {
                continue;
            }

            if (!noFillRegion.Any())
            {
                continue;
            }

            // This builds a new outer list, but the inner point lists are the same objects as in
            // the input, so later changes to them show up in both.
            var noEmptyRoMulRoNoFillRegion =
                noFillRegion.Where(static roMulRoRegion => roMulRoRegion.Any()).ToList();

            if (!noEmptyRoMulRoNoFillRegion.Any())
            {
                continue;
            }

            layerSlices.LowAreaFilteredNoFillRegions.Add(noEmptyRoMulRoNoFillRegion);
        }
    }
}
