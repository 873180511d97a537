using System.Runtime.InteropServices;
using Aura2.Geometry;
using Clipper2Lib;
using Clipper2ZLib;

// This class handles infill generation for 3D printing slicing operations.
#nullable enable annotations
#pragma warning disable CS1591, CS0465, CS1574, CS0108
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    ///     Provides helper methods for generating zig-zag infill patterns for plastic-based
    ///     (FDM/FFF) 3D printing slicing. Includes polygon processing, infill density calculation, and toolpath segment
    ///     generation.
    /// </summary>
    public partial class InfillHelperPlastic
    {
        /// <summary>
        ///     Generates a zig-zag infill pattern for multiple centerline surfaces and bounding boxes, adhering to given extrusion
        ///     and infill parameters. Infill is only created if all parameters are positive.
        /// </summary>
        /// <param name="centerlineSurfaces">The 2D polygon surfaces to infill.</param>
        /// <param name="partBoundingBox">The bounding box of the part.</param>
        /// <param name="extrusionWidthUM">The nozzle extrusion width in microns.</param>
        /// <param name="infillPercent">The target infill percentage (0-100).</param>
        /// <param name="infillLayerHeightUM">The layer height for infill in microns.</param>
        /// <param name="infillAngleDegree">The angle of the infill in degrees.</param>
        /// <returns>A list of segment groups, each for a layer or surface's infill toolpath.</returns>
        public List<List<Segment>> GetPreBoundedZigZagInfill(List<List<List<ScaledPoint>>> centerlineSurfaces,
            BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, long infillLayerHeightUM,
            double infillAngleDegree)
        {
            var InfillLines = new List<List<Segment>>();
            // An empty or null surface list, a missing bounding box or any non-positive width,
            // percent or height returns an empty list instead of throwing. Percent above 100 is
            // not caught here, so ResolveSpacingFromHeight throws for it.
            if (!(centerlineSurfaces?.TrueAny() ?? false) || partBoundingBox == null ||
                extrusionWidthUM <= 0 || infillPercent <= 0 || infillLayerHeightUM <= 0)
            {
                return InfillLines;
            }

            // ResolveSpacingFromHeight converts the layer height to an extrusion spacing before
            // the line width and spacing are derived.
            var (infillLineWidthUM, lineSpacingUM) = ResolveSpacingFromHeight(extrusionWidthUM, infillPercent, infillLayerHeightUM);
            var maxLengthWithinOffsetUM = checked((long)Math.Round(ConstantProvider.NumericConstants(119) * infillLineWidthUM,
                MidpointRounding.AwayFromZero));

            for (var i = 0; i < centerlineSurfaces.Count; i++)
            {
                var surface = centerlineSurfaces[i];
                // Empty or null surfaces are skipped so that one empty entry does not stop the
                // remaining surfaces from being processed.
                if (!surface.TrueAny())
                    continue;
                InfillLines.AddRange(this.GetPreBoundedZigZagInfillInternal(surface, partBoundingBox, lineSpacingUM,
                    infillLineWidthUM, infillAngleDegree, maxLengthWithinOffsetUM, false, 0, infillPercent >= 100, 0,
                    true, true, true));
            }

            return InfillLines;
        }

        /// <summary>
        ///     Calculates the infill line width and spacing (in microns) for a given extrusion width, infill percentage,
        ///     and layer height.
        /// </summary>
        /// <param name="extrusionWidthUM">Base extrusion width in microns.</param>
        /// <param name="infillPercent">Infill density percentage (0-100).</param>
        /// <param name="infillLayerHeightUM">Layer height for infill in microns.</param>
        /// <returns>A tuple containing the actual infill line width and spacing in microns.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if invalid arguments are passed.</exception>
        internal static (long infillLineWidthUM, long lineSpacingUM) ResolveSpacingFromHeight(long extrusionWidthUM, int infillPercent, double infillLayerHeightUM)
        {
            if (extrusionWidthUM <= 0)
                throw new ArgumentOutOfRangeException(nameof(extrusionWidthUM));
            if (infillPercent <= 0 || infillPercent > 100)
                throw new ArgumentOutOfRangeException(nameof(infillPercent));
            if (infillLayerHeightUM <= 0)
                throw new ArgumentOutOfRangeException(nameof(infillLayerHeightUM));

            // The height is converted to a spacing and rounded half away from zero before the
            // integer overload is called. The checked cast throws OverflowException if the rounded
            // value does not fit in a long.
            var infillExtrusionSpacingUM = checked((long)Math.Round(HeightToSpacing(infillLayerHeightUM), MidpointRounding.AwayFromZero));
            return ResolveLineSpacing(extrusionWidthUM, infillPercent, infillExtrusionSpacingUM);

        }

        /// <summary>
        ///     Calculates the actual infill line width and spacing (in microns) based on a target nozzle extrusion width and infill
        ///     density percentage.
        /// </summary>
        /// <param name="extrusionWidthUM">The nominal extrusion width in microns.</param>
        /// <param name="infillPercent">The target infill percentage (0-100).</param>
        /// <param name="infillExtrusionSpacingUM">The desired spacing between infill extrusions in microns.</param>
        /// <returns>
        ///     A tuple containing the actual infill line width and spacing, both in microns.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if parameters are out of valid bounds.</exception>
        internal static (long infillLineWidthUM, long lineSpacingUM) ResolveLineSpacing(long extrusionWidthUM, int infillPercent, long infillExtrusionSpacingUM)
        {
            // The next largest multiple of the extrusion width is the ideal infill line width. This is the width
            // that we want our infill lines to be in the ideal case, to perfectly cross the interior perimeter.
            if (extrusionWidthUM <= 0)
                throw new ArgumentOutOfRangeException(nameof(extrusionWidthUM));
            if (infillPercent <= 0 || infillPercent > 100)
                throw new ArgumentOutOfRangeException(nameof(infillPercent));
            if (infillExtrusionSpacingUM <= 0)
                throw new ArgumentOutOfRangeException(nameof(infillExtrusionSpacingUM));
            // Rounds the spacing up to a whole multiple of the extrusion width, so the width is
            // never below the spacing. Example: width 400, spacing 900 gives ceil(2.25) = 3, so
            // 1200. The double division is exact for the micron values used here.
            var infillLineWidthUM = (long)Math.Ceiling((double)infillExtrusionSpacingUM / extrusionWidthUM) * extrusionWidthUM;

            // Derive line spacing for desired infill percentage.
            var lineSpacingUM = checked(infillLineWidthUM * 100) / infillPercent;
            return (infillLineWidthUM, lineSpacingUM);
        }

        internal static long ScaleNonNegative(long extrusion, double percentMultiplier)
        {
            // Never returns less than 1, even when the product rounds to zero or is negative.
            return Math.Max(1, (long)Math.Round(extrusion * percentMultiplier, MidpointRounding.AwayFromZero));
        }

        internal static (long X, long Y) GetCellCoordinates(ScaledPoint point, ref ScaleContext context)
        {
            // Floor instead of truncation keeps negative coordinates in the correct cell. For
            // example, -1 with resolution 10 falls in cell -1, not cell 0.
            return ((long)Math.Floor(point.X / (double)context.Resolution),
                (long)Math.Floor(point.Y / (double)context.Resolution));
        }

        /// <summary>
        /// Computes the 2D difference product: (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X).
        /// </summary>
        internal static decimal ComputeCrossProduct(ScaledPoint a, ScaledPoint b, ScaledPoint c)
        {
            // Each factor is converted to decimal before multiplying, so the products of two long
            // coordinates cannot overflow. The differences c.Y - a.Y and c.X - a.X are still taken
            // in the coordinates' own type before conversion.
            return ((decimal)b.X - (decimal)a.X) * (decimal)(c.Y - a.Y) - ((decimal)b.Y - (decimal)a.Y) * (decimal)(c.X - a.X);
        }

        internal static void AssignIntersectionZ(Clipper2ZLib.PointD e1, Clipper2ZLib.PointD e2, Clipper2ZLib.PointD e3,
            Clipper2ZLib.PointD e4, ref Clipper2ZLib.PointD intersectionPoint)
        {
            // When all four endpoints share the same z, the intersection keeps that z unchanged.
            if (e1.z == e2.z && e2.z == e3.z && e3.z == e4.z)
            {
                intersectionPoint.z = e1.z;
                return;
            }

            // Mixed z values from the four edge endpoints are folded into one value. The result is
            // masked and negated in the next line, so a mixed intersection gets a z of zero or
            // below rather than the z of any single endpoint.
            var combined = ConstantProvider.GetConstant(9) * ((int)e1.z * ConstantProvider.GetConstant(149) + (int)e2.z)
                           + ((int)e3.z * ConstantProvider.GetConstant(46) + (int)e4.z) + 1;
            intersectionPoint.z = -(combined & ConstantProvider.GetConstant(85));
        }

        internal static List<(int, int, bool)> BuildRunLengths(ref SmoothingState state)
        {
            var list = new List<(int, int, bool)>();
            var flags = state.Layer.Flags;
            int v = 0;
            // Finds runs of equal flags. Each tuple holds the first index, the last index
            // (inclusive) and the flag value. For example, flags T,T,F give (0,1,T) and (2,2,F).
            for (int i = 1; i < flags.Count; i++)
            {
                if (flags[i] != flags[v])
                {
                    list.Add((v, i - 1, flags[v]));
                    v = i;
                }
            }

            // Closes the last run. An empty flag list makes flags[0] throw, so there must be at
            // least one flag.
            list.Add((v, flags.Count - 1, flags[v]));
            return list;
        }

        internal static void FlushPointBuffer(ScaledPoint point, bool isStart,
            [Optional, DefaultParameterValue(false)] bool force, ref InfillSegmentState segmentState, ref PointListState newLine)
        {
            newLine.Points.Add(point);
            // With force set, the buffer has to pass a higher threshold before it is emitted.
            // Either way, the buffer is cleared at the end whether or not any segments were made.
            if (newLine.Low > (force ? ConstantProvider.NumericConstants(18) : 0))
            {
                var rate = newLine.Accumulated / newLine.Low / ConstantProvider.NumericConstants(27);
                var extrusionValue = ((float)(rate / ConstantProvider.NumericConstants(9))
                                      + segmentState.StartKey / ConstantProvider.FloatConstants(7) * ConstantProvider.FloatConstants(8))
                                     * ConstantProvider.NumericConstants(9);
                var divisor = segmentState.EndKey - segmentState.StartKey * ConstantProvider.NumericConstants(67);
                var isFirst = true;
                var source = GetExtrusionSource(ExtrusionSourceKind.Infill);
                for (var j = 1; j < newLine.Points.Count; j++)
                {
                    var p1 = ToModelPoint(newLine.Points[j - 1]);
                    var p2 = ToModelPoint(newLine.Points[j]);
                    // Consecutive points that map to the same model point are skipped, so no
                    // zero-length segments are added. isFirst stays true until the first real
                    // segment is added.
                    if (p1 != p2)
                    {
                        ModelPathSegmentD seg_s = new ModelPathSegmentD(p1, p2);
                        seg_s.Speed = rate / divisor;
                        seg_s.Extrusion = extrusionValue / segmentState.EndKey;
                        seg_s.Width = segmentState.StartKey / ConstantProvider.NumericConstants(9);
                        seg_s.IsPrinting = true;
                        seg_s.IsValid = true;
                        seg_s.IsFirst = isFirst;
                        seg_s.Source = source;
                        seg_s.HasBeenReverted = segmentState.IsClosed;
                        // This flag is set only for closed segments that start a line. InfillType
                        // is also assigned only for closed segments, using StartWidth or EndWidth.
                        seg_s.IsInfill = segmentState.IsClosed & isStart;
                        if (segmentState.IsClosed)
                        {
                            seg_s.InfillType = (isStart ? segmentState.StartWidth : segmentState.EndWidth);
                        }

                        segmentState.Segments.Add(seg_s);
                        isFirst = false;
                    }
                }
            }

            newLine.Points.Clear();
            // The counters are reset together with the point list, so the next line starts from
            // zero.
            newLine.Accumulated = (newLine.Low = 0);
        }

        internal static ModelPathPointD ToModelPoint(ScaledPoint v)
        {
            return new ModelPathPointD(v.X / ConstantProvider.NumericConstants(83), v.Y / ConstantProvider.NumericConstants(83), 0);
        }

        internal static ScaledPoint InterpolateSegmentPoint(int counter, ref SegmentCursor cursor, ref CountState count)
        {
            // The point moves linearly from Item1 to Item2 as counter goes from 0 to count.Steps,
            // and the cast truncates toward zero. count.Steps must be non-zero.
            ScaledPoint point = new ScaledPoint((long)(cursor.Pair.Item1.X +
                                        (double)(cursor.Pair.Item2.X - cursor.Pair.Item1.X) * counter / count.Steps),
                (long)(cursor.Pair.Item1.Y +
                       (double)(cursor.Pair.Item2.Y - cursor.Pair.Item1.Y) * counter / count.Steps), 0);
            return point;
        }

        internal static ModelPathPointD ToModelPointScaledUp(ScaledPoint v)
        {
            return new ModelPathPointD(v.X * ConstantProvider.NumericConstants(1), v.Y * ConstantProvider.NumericConstants(1), 0);
        }

        internal static void CollectPolygonRegions(PolygonNode polygonNode, ref SegmentCollector context)
        {
            foreach (var item in polygonNode.GetChildren())
            {
                // Only non-hole children start a region, and their direct children are taken as
                // that region's holes. The recursion still descends into holes so that islands
                // nested inside them are collected too.
                if (!item.IsHole)
                {
                    context.Tracks.Add(new ContourSet(item.Points.ToList(),
                        item.GetChildren().Select(childPolyGon => childPolyGon.Points.ToList()).ToList()));
                }

                CollectPolygonRegions(item, ref context);
            }
        }

        internal static Clipper2Lib.Paths64 ToClipperPaths(List<List<ScaledPoint>> polygonsMesh)
        {
            return polygonsMesh.Select(scaledPoints => scaledPoints.ConvertScaledPointsToPointD(true)).ToPath();
        }

        internal readonly record struct AreaPathKey(int Index, bool IsForward) : IComparable<AreaPathKey>
        {
            public int CompareTo(AreaPathKey other)
            {
                // Keys are ordered by Index first, then by direction, with false sorting before
                // true.
                int cmpIndex = Index.CompareTo(other.Index);
                if (cmpIndex != 0) return cmpIndex;
                return IsForward.CompareTo(other.IsForward);
            }
        }

        internal sealed class BoundaryEdge
        {
            public BoundaryEdge(AreaPathKey key, double length, ScaledPoint point)
            {
                Key = key;
                Length = length;
                Point = point;
            }

            public AreaPathKey Key { get; }

            public double Length { get; }

            public ScaledPoint Point { get; }

            public BoundaryEdge? Next { get; set; }

            public BoundaryEdge? Previous { get; set; }

            public double StartAngle { get; set; }

            public double EndAngle { get; set; }

            public bool Visited { get; set; }

            public bool Closed { get; set; }

            public bool Active { get; set; }
        }

        internal sealed partial record CellKey(int Column, int Row, double Offset);
    }
}
#pragma warning restore CS1591, CS0465, CS1574, CS0108
#nullable restore annotations
