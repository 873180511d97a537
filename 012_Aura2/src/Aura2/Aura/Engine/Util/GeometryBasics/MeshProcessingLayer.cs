/*
 * Turns one slice's perimeter segments into closed polygons, by one of two routes chosen with
 * UsesModelSegments. In the model route, a PerimeterLinker links ModelSegments into point lists,
 * which become a SurfaceGeometryD in millimetres, are split into islands, simplified and
 * restacked, and then read back as ScaledPoint polygons. In the other route, a SegmentChainBuilder
 * chains Segments into PolygonList, and the polygons go through scaling, union, offsetting out and
 * back, unscaling and a final union. MakePolygons2 runs these steps in a fixed order that shares
 * state through PolygonList, _modelPolygons and the surface properties, so the input segments and
 * the flag must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Aura2.Geometry;


namespace Aura2.Aura.Engine.Util.GeometryBasics
{

    [ExcludeFromCodeCoverage]
    public class MeshProcessingLayer
    {
        /// <summary>
        /// Picks the route for every step of MakePolygons2, so it must be set before that call.
        /// </summary>
        private bool _usesModelSegments;

        /// <summary>
        /// Returns the live list itself, so callers fill the model route's input by adding to it.
        /// </summary>
        public List<ModelSlicePerimeterSegmentD> ModelSegments
        {
            get
            {
                return _modelSegments;
            }
        }

        public bool UsesModelSegments
        {
            get
            {
                return _usesModelSegments;
            }
            set
            {
                _usesModelSegments = value;
            }
        }

        /// <summary>
        /// Unsimplified surface built from the linked model polygons, reset to Empty at the start
        /// of each model-route run.
        /// </summary>
        public SurfaceGeometryD ModelRawSliceSurface
        {
            get
            {
                return _modelRawSliceSurface;
            }
            private set
            {
                _modelRawSliceSurface = value;
            }
        }

        public SurfaceGeometryD ModelSliceSurface
        {
            get
            {
                return _modelSliceSurface;
            }
            private set
            {
                _modelSliceSurface = value;
            }
        }

        /// <summary>
        /// Simplified islands from which ModelSliceSurface is restacked.
        /// </summary>
        public IReadOnlyList<SurfaceGeometryD> ModelSliceIslands
        {
            get
            {
                return _modelSliceIslands;
            }
            private set
            {
                _modelSliceIslands = value;
            }
        }

        /// <summary>
        /// Public field that BuildSliceSurfaces replaces with a new list, so a reference taken
        /// before MakePolygons2 no longer sees the result.
        /// </summary>
        public List<List<ScaledPoint>> PolygonList = new List<List<ScaledPoint>>();

        /// <summary>
        /// Input for the route that does not use model segments.
        /// </summary>
        public List<SlicePerimeterSegment> Segments = new List<SlicePerimeterSegment>();

        private readonly List<ModelSlicePerimeterSegmentD> _modelSegments = new List<ModelSlicePerimeterSegmentD>();

        private SurfaceGeometryD _modelRawSliceSurface = SurfaceGeometryD.Empty;

        private SurfaceGeometryD _modelSliceSurface = SurfaceGeometryD.Empty;

        private IReadOnlyList<SurfaceGeometryD> _modelSliceIslands = Array.Empty<SurfaceGeometryD>();

        private readonly List<List<ModelPathPointD>> _modelPolygons = new List<List<ModelPathPointD>>();

        /// <summary>
        /// Created by CreatePolygonBuilder on each MakePolygons2 call in the model route, and null
        /// before the first such call.
        /// </summary>
        private PerimeterLinker _perimeterLinker;

        private readonly double _modelContourSimplificationToleranceMM;

        private SegmentChainBuilder _segmentChainBuilder;

        private readonly int _sliceHeight;

        /// <summary>
        /// z is stored without a check, while a tolerance that is NaN, infinite or below
        /// ConstantProvider.NumericConstants(7) throws ArgumentOutOfRangeException.
        /// </summary>
        public MeshProcessingLayer(
            int z,
            double modelContourSimplificationToleranceMM = 0)
        {
            if (double.IsFinite(modelContourSimplificationToleranceMM) && !(modelContourSimplificationToleranceMM < ConstantProvider.NumericConstants(7)))
            {
                this._sliceHeight = z;
                this._modelContourSimplificationToleranceMM = modelContourSimplificationToleranceMM;
                return;
            }

            throw new ArgumentOutOfRangeException(nameof(modelContourSimplificationToleranceMM));
        }

        public int SliceHeight
        {
            get
            {
                return _sliceHeight;
            }
        }

        /// <summary>The slice height in microns, under the name the slicer reads.</summary>
        public int Z => SliceHeight;

        /// <summary>The model segments, under the name the slicer fills and reads.</summary>
        public List<ModelSlicePerimeterSegmentD> SegmentList => ModelSegments;

        /// <summary>
        /// Writes the start and then the end of each segment, each followed by a space, so an empty
        /// list gives an empty string.
        /// </summary>
        public static string DumpSegmentListToString(List<SlicePerimeterSegment> segmentList)
        {
            string result = "";
            foreach (SlicePerimeterSegment seg in segmentList)
            {
                result += seg.Start.ToString() + " ";
                result += seg.End.ToString() + " ";
            }

            return result;
        }

        /// <summary>
        /// Order matters: the builder must exist before it is fed, and BuildSliceSurfaces reads
        /// what the extraction steps left in PolygonList or ModelRawSliceSurface.
        /// </summary>
        public void MakePolygons2()
        {
            CreatePolygonBuilder();
            FeedPolygonBuilder();
            ExtractPolygons();
            RemoveShortPolygons();
            BuildSliceSurfaces();
        }

        private void FeedPolygonBuilder()
        {
            PolygonList.Clear();
            // Clears the previous run's model results first, so a run that links nothing leaves
            // empty surfaces rather than stale ones.
            if (UsesModelSegments)
            {
                _modelPolygons.Clear();
                ModelRawSliceSurface = SurfaceGeometryD.Empty;
                ModelSliceSurface = SurfaceGeometryD.Empty;
                ModelSliceIslands = Array.Empty<SurfaceGeometryD>();
                _perimeterLinker.LinkPerimeters(_modelPolygons);
                return;
            }

            _segmentChainBuilder.ChainSegments(PolygonList);
        }

        /// <summary>
        /// In the model route, PolygonList is cleared here and refilled only later by
        /// ReadPolygonsFromModelSurface.
        /// </summary>
        private void ExtractPolygons()
        {
            Clipper2Lib.PathsD pathsD;
            if (UsesModelSegments)
            {
                _perimeterLinker.GetPolygons(_modelPolygons);
                pathsD = new Clipper2Lib.PathsD();
                PolygonList.Clear();
                using (List<List<ModelPathPointD>>.Enumerator enumerator = _modelPolygons.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        List<ModelPathPointD> current = enumerator.Current;
                        // A path with fewer than three points cannot enclose an area, so it is
                        // dropped before it reaches the surface.
                        if (current.Count < 3)
                        {
                            continue;
                        }

                        Clipper2Lib.PathD item = new Clipper2Lib.PathD();
                        using List<ModelPathPointD>.Enumerator enumerator2 = current.GetEnumerator();
                        while (enumerator2.MoveNext())
                        {
                            ModelPathPointD current2 = enumerator2.Current;
                            item.Add(new Clipper2Lib.PointD(current2.X, current2.Y));
                        }

                        pathsD.Add(item);
                    }
                }

                // Coordinates pass through unscaled, since the surface is built from millimetre
                // values.
                ModelRawSliceSurface = SurfaceGeometryD.FromMillimetres(pathsD);
                return;
            }

            _segmentChainBuilder.GetPolygons(PolygonList);
        }

        /// <summary>
        /// Matters only in the other route, because the model route has already emptied PolygonList
        /// and filtered short paths.
        /// </summary>
        private void RemoveShortPolygons()
        {
            PolygonList.RemoveAll((List<ScaledPoint> polygon) => polygon.Count < 3);
        }

        private void BuildSliceSurfaces()
        {
            if (UsesModelSegments)
            {
                // Splitting into components lets each island be simplified with the tolerance
                // given to the constructor before the islands are stacked back into one surface.
                IReadOnlyList<SurfaceGeometryD> islands = ModelRawSliceSurface.SplitComponents();
                ModelSliceIslands = SurfaceGeometryD.SimplifyIslands(islands, _modelContourSimplificationToleranceMM);
                ModelSliceSurface = SurfaceGeometryD.StackPosThenHoles(ModelSliceIslands);
                ReadPolygonsFromModelSurface();
                return;
            }

            // Points are multiplied by ConstantProvider.GetConstant(9) in a checked context, so a
            // coordinate that overflows throws OverflowException instead of wrapping.
            List<List<ScaledPoint>> scaledPolygons = new List<List<ScaledPoint>>();
            foreach (List<ScaledPoint> polygon in PolygonList)
            {
                List<ScaledPoint> scaledPolygon = new List<ScaledPoint>(polygon.Count);
                foreach (ScaledPoint point in polygon)
                {
                    scaledPolygon.Add(checked(new ScaledPoint(point.X * ConstantProvider.GetConstant(9), point.Y * ConstantProvider.GetConstant(9), point.Z)));
                }

                scaledPolygons.Add(scaledPolygon);
            }

            PolygonClipper polygonClipper = new PolygonClipper();
            polygonClipper.AddPaths(scaledPolygons, GeometryPathRole.Subject, true);
            PolygonTree polygonTree = new PolygonTree();
            // The union with NonZero fill merges overlaps into a tree of outer contours and their
            // holes.
            polygonClipper.Execute(GeometryClipType.Union, polygonTree, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            List<List<ScaledPoint>> offsetPolygons = new List<List<ScaledPoint>>();
            for (PolygonNode node = polygonTree.GetFirst(); node != null; node = node.GetNext())
            {
                if (node.IsHole)
                {
                    continue;
                }

                // An outer contour is offset by NumericConstants(93), and if it vanishes, the
                // contour and its holes are both skipped.
                List<List<ScaledPoint>> outerPolygons = OffsetPolygon(node.Contour, ConstantProvider.NumericConstants(93), ConstantProvider.NumericConstants(17));
                if (outerPolygons.Count == 0)
                {
                    continue;
                }

                offsetPolygons.AddRange(outerPolygons);
                // Only the direct children of each outer node are treated as its holes, and they
                // are offset by NumericConstants(94).
                foreach (PolygonNode child in node.Childs)
                {
                    List<List<ScaledPoint>> holePolygons = OffsetPolygon(child.Contour, ConstantProvider.NumericConstants(94), ConstantProvider.NumericConstants(17));
                    foreach (List<ScaledPoint> holePolygon in holePolygons)
                    {
                        // Reversing restores the hole orientation so that the following NonZero
                        // union subtracts the holes rather than filling them.
                        holePolygon.Reverse();
                    }

                    offsetPolygons.AddRange(holePolygons);
                }
            }

            polygonClipper.Clear();
            polygonClipper.AddPaths(offsetPolygons, GeometryPathRole.Subject, true);
            List<List<ScaledPoint>> mergedPolygons = new List<List<ScaledPoint>>();
            polygonClipper.Execute(GeometryClipType.Union, mergedPolygons, GeometryFillRule.NonZero, GeometryFillRule.NonZero);

            // A second offset by NumericConstants(94) is applied to the whole merged set, with
            // miter joins and closed polygon ends.
            PolygonOffset polygonOffset = new PolygonOffset(ConstantProvider.NumericConstants(17), ConstantProvider.NumericConstants(41), ConstantProvider.NumericConstants(7));
            polygonOffset.AddPaths(mergedPolygons, GeometryJoinType.Miter, GeometryEndType.Polygon);
            List<List<ScaledPoint>> restoredPolygons = new List<List<ScaledPoint>>();
            polygonOffset.Execute(ref restoredPolygons, ConstantProvider.NumericConstants(94));

            List<List<ScaledPoint>> unscaledPolygons = new List<List<ScaledPoint>>();
            foreach (List<ScaledPoint> polygon in restoredPolygons)
            {
                List<ScaledPoint> unscaledPolygon = new List<ScaledPoint>(polygon.Count);
                foreach (ScaledPoint point in polygon)
                {
                    // Each coordinate is divided by NumericConstants(9) and has
                    // NumericConstants(16) added before Math.Floor, which maps it back to integer
                    // units, while Z is kept.
                    unscaledPolygon.Add(new ScaledPoint(
                        (long)Math.Floor(point.X / ConstantProvider.NumericConstants(9) + ConstantProvider.NumericConstants(16)),
                        (long)Math.Floor(point.Y / ConstantProvider.NumericConstants(9) + ConstantProvider.NumericConstants(16)),
                        point.Z));
                }

                unscaledPolygons.Add(unscaledPolygon);
            }

            // The final union cleans up any overlaps that unscaling introduced, and its output
            // becomes the new PolygonList.
            polygonClipper.Clear();
            polygonClipper.AddPaths(unscaledPolygons, GeometryPathRole.Subject, true);
            List<List<ScaledPoint>> resultPolygons = new List<List<ScaledPoint>>();
            polygonClipper.Execute(GeometryClipType.Union, resultPolygons, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            PolygonList = resultPolygons;
        }

        /// <summary>
        /// Offsets one closed path with miter joins and returns every resulting path, which may be
        /// none if the offset collapses it.
        /// </summary>
        private static List<List<ScaledPoint>> OffsetPolygon(List<ScaledPoint> polygon, double offsetDelta, double miterLimit)
        {
            PolygonOffset polygonOffset = new PolygonOffset(miterLimit, ConstantProvider.NumericConstants(41), ConstantProvider.NumericConstants(7));
            polygonOffset.AddPath(polygon, GeometryJoinType.Miter, GeometryEndType.Polygon);
            List<List<ScaledPoint>> result = new List<List<ScaledPoint>>();
            polygonOffset.Execute(ref result, offsetDelta);
            return result;
        }

        /// <summary>
        /// Converts the stacked model surface to ScaledPoint paths and unions them, so both routes
        /// leave PolygonList as merged, non-overlapping polygons.
        /// </summary>
        private void ReadPolygonsFromModelSurface()
        {
            List<List<ScaledPoint>> surfacePolygons = ModelSliceSurface.ToScaledPolygons();
            PolygonClipper polygonClipper = new PolygonClipper();
            polygonClipper.AddPaths(surfacePolygons, GeometryPathRole.Subject, true);
            List<List<ScaledPoint>> mergedPolygons = new List<List<ScaledPoint>>();
            polygonClipper.Execute(GeometryClipType.Union, mergedPolygons, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            PolygonList = mergedPolygons;
        }

        /// <summary>
        /// A fresh builder is made on each call, so segments added since the previous run are
        /// picked up.
        /// </summary>
        private void CreatePolygonBuilder()
        {
            if (UsesModelSegments)
            {
                _perimeterLinker = new PerimeterLinker(ModelSegments);
                return;
            }

            _segmentChainBuilder = new SegmentChainBuilder(Segments);
        }
    }
}
