/*
 * Cleans up polygon point lists and writes generated layer results into a LayerContext.
 * RemoveCollinearVertices copies the input, drops repeated neighbours and a closing repeat of the
 * first point, then deletes one near-collinear vertex at a time until none qualifies or the count
 * reaches a floor. FindLeastRotationStart, CompareRotations and CompareTuplePairs order closed
 * (long, long) sequences by their lexicographically smallest rotation. Each Apply method reads
 * settings from the context, writes empty or copied lists when there is nothing to fill, and
 * otherwise stores a generator's outputs through the writer objects. The two Combine methods
 * return nothing, a copy, or a boolean area result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;


namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        private static List<ScaledPoint> RemoveCollinearVertices(List<ScaledPoint>? points) 
        {
            // The points go into a new list, so removals below leave the caller's list alone; a
            // null input gives an empty list.
            List<ScaledPoint> dedup = points?.Select(pp => new ScaledPoint(pp.X, pp.Y)).ToList() ?? [];

            RemoveDuplicatePoints(dedup);
            if (dedup.Count > 1) 
            {
                ScaledPoint first = dedup[0];
                // With the closing repeat removed, the ring is implied by the wrap-around indexing
                // below rather than by a duplicate last point.
                if (dedup.Last() == first) dedup.RemoveAt(dedup.Count - 1);
            }
            bool doMore = true;
            // Each pass removes at most one vertex and then restarts from index 0 because of the
            // break, so the loop ends when a full pass removes nothing or the count falls to
            // ConstantProvider.GetConstant(8).
            while (doMore && dedup.Count > ConstantProvider.GetConstant(8))
            {
                doMore = false;
                for (int ii = 0; ii < dedup.Count; ii++) 
                {
                    // Indexing wraps modulo Count, so vertex 0 uses the last vertex as prev and
                    // the last vertex uses vertex 0 as next.
                    ScaledPoint prev = dedup[(ii - 1 + dedup.Count) % dedup.Count];
                    ScaledPoint cur = dedup[ii];
                    ScaledPoint next = dedup[(ii + 1) % dedup.Count];
                    if (IsWithinSegmentDistance(prev, cur, next)) 
                    {
                        dedup.RemoveAt(ii);
                        doMore = true;
                        break;
                    }
                }
            }

            return dedup;
        }
        /// <summary>
        /// Tests whether b lies within a squared-distance threshold of segment a–c. For a=(0,0),
        /// c=(10,0), b=(5,2): segLength2=100, t=50/100=0.5, the projection is (5,0), and the
        /// squared distance 4 is compared with NumericConstants(25).
        /// </summary>
        private static bool IsWithinSegmentDistance(ScaledPoint a, ScaledPoint b, ScaledPoint c)
        {
            double dx = (double)c.X - (double)a.X;
            double dy = (double)c.Y - (double)a.Y;

            double t;

            double segLength2 = dx * dx + dy * dy;

            // When a and c coincide there is no segment, so b counts only if it equals one of
            // them.
            if (segLength2 <= 0.0)
            {
                return b == a || b == c;
            }
            
            t = (b.X - a.X) * dx + (b.Y - a.Y) * dy;

            t /= segLength2;

            // A b whose projection falls beyond either end is rejected even if it lies on the
            // extended line.
            if (t < 0.0 || t > 1.0) return false;

            double projX = a.X + t * dx;
            double projY = a.Y + t * dy;

            dx = b.X - projX;
            dy = b.Y - projY;
            
            // The threshold is compared against the squared distance, not the distance.
            return dx * dx + dy * dy <= ConstantProvider.NumericConstants(25);
        }
        private static void RemoveDuplicatePoints(List<ScaledPoint> poly) 
        {
            // Walking backward keeps RemoveAt from shifting indices not yet visited. Only adjacent
            // duplicates go, and the last point is not compared with the first.
            for (int ii = poly.Count - 1; ii > 0; ii--) 
            {
                ScaledPoint p = poly[ii];
                if (p == poly[ii - 1]) poly.RemoveAt(ii);
            }

        }

        /// <summary>
        /// Two-candidate search for the start of the smallest rotation. best_i and best_j are the
        /// candidate starts, and same_sign_len is how many elements they have matched so far. For
        /// [(2,0),(1,0),(1,1)]: (2,0)&gt;(1,0) moves i to 1, which collides with j, so i becomes 2;
        /// then (1,1)&gt;(1,0) moves i to 3. The loop ends and the method returns 1.
        /// </summary>
        private static int FindLeastRotationStart(IReadOnlyList<(long,long)> polyline)
        {
            int n = polyline.Count;

            // Empty and single-element inputs have only one rotation.
            if (n <= 1) return 0;

            int best_i = 0;
            int best_j = 1;
            int same_sign_len = 0;

            while (best_i < n && best_j < n && same_sign_len < n)
            {
                switch (CompareTuplePairs(polyline[(best_i + same_sign_len) % n], polyline[(best_j + same_sign_len) % n]))
                {
                    case 0:
                        // Equal elements extend the match. If the match reaches n, the sequence is
                        // periodic and either candidate is a valid start.
                        same_sign_len++;
                        break;
                    case > 0:
                        // When the i-side element is larger, no start from best_i through
                        // best_i+same_sign_len can be smallest, so the search skips past them all.
                        // It also steps off best_j so the two candidates never coincide.
                        best_i += same_sign_len + 1;
                        if (best_i == best_j)
                        {
                            best_i++;
                        }
                        same_sign_len = 0;
                        break;
                    default:
                        best_j += same_sign_len + 1;
                        if (best_i == best_j)
                        {
                            best_j++;
                        }
                        same_sign_len = 0;
                        break;
                }
            }

            // One candidate has run past n; the other holds the answer, and the modulo keeps it in
            // range.
            return Math.Min(best_i, best_j) % n;
        }

        /// <summary>
        /// Compares the two sequences element by element, each read from its own offset and wrapped
        /// by its own count, for polyline.Count steps. It returns the first nonzero comparison, or
        /// 0 if no step differs.
        /// </summary>
        private static int CompareRotations(IReadOnlyList<(long, long)> polyline, int i_offset, IReadOnlyList<(long, long)> segments, int j_offset)
        {
            for (int ii = 0; ii < polyline.Count; ii++)
            {
                int compv = CompareTuplePairs(
                    polyline[(i_offset + ii) % polyline.Count], 
                    segments[(j_offset + ii) % segments.Count]);
                if (compv != 0)
                {
                    return compv;
                }
            }

            return 0;
        }

        #region pair_xy comparison

        /// <summary>
        /// Orders pairs by Item1 and breaks ties on Item2.
        /// </summary>
        private static int CompareTuplePairs((long, long) a, (long, long) b)
        {
            int xcmp = a.Item1.CompareTo(b.Item1);
            return xcmp == 0 ? a.Item2.CompareTo(b.Item2) : xcmp;
        }
        #endregion
        private void ApplyPerimeterResults(
                    LayerContext nlgp,
                    List<List<List<ScaledPoint>>>? inner_perimeter)
        {
            List<List<List<ScaledPoint>>> perimeterAreas = PerimeterAreaBuilder.Build(
                ContextClipRule.Get(nlgp),
                CountReader2.Get(nlgp),
                ContextFillRule.Get(nlgp),
                BoundsReader.Get(nlgp),
                CancellationSource2.Get(nlgp));

            // When a positive count is set but no area comes back, the fiber, bridge and skin
            // outputs are cleared. The thermal output gets DeepCopy of inner_perimeter, or an
            // empty list for null, and the status records success without a perimeter. A count of
            // zero still goes on to the generator.
            if (CountReader2.Get(nlgp) > 0
                && !perimeterAreas.TrueAny()
                )
            {
                PolygonFiberApplier.Set(nlgp, []);
                BridgeApplier.Set(nlgp, []);
                SkinApplier.Set(nlgp, []);
                ThermalApplier.Set(nlgp, ((inner_perimeter != null) ? SingletonHolder5622.DeepCopy(inner_perimeter) : null) ?? []);
                PerimeterStatusApplier.Set(nlgp, FiberPerimeterGenerationStatus.SUCCESS_WITHOUT_PERIMETER);
                return;
            }

            (List<PolygonFiber> output_fibers,
            List<List<List<ScaledPoint>>> output_lines,
            List<List<List<ScaledPoint>>> output_line_paths,
            List<List<List<ScaledPoint>>> output_all_lines,
            FiberPerimeterGenerationStatus status)
            = FiberReinforcementFiller.GenerateFiberMicroLayersAlgo(
                HelperAdapter.Get(_helpers),
                inner_perimeter,
                ContextFillRule.Get(nlgp),
                CountReader2.Get(nlgp),
                MaxFiberLengthReader.Get(nlgp),
                MinFiberLengthReader.Get(nlgp),
                SliceIndexReader.Get(nlgp) + ConstantProvider.GetConstant(253),
                BottomLayerCounter.Get(this),
                ErrorFillingReader.Get(nlgp),
                QualityCheckReader.Get(nlgp),
                SmoothEndsReader.Get(nlgp),
                MinCutLengthReader.Get(nlgp),
                CancellationSource2.Get(nlgp));
            
            // The five generator outputs are stored in the order the tuple returns them.
            PolygonFiberApplier.Set(nlgp, output_fibers);
            BridgeApplier.Set(nlgp, output_lines);
            SkinApplier.Set(nlgp, output_line_paths);
            ThermalApplier.Set(nlgp, output_all_lines);
            PerimeterStatusApplier.Set(nlgp, status);
        }

        private void ApplyInsetResults(
            LayerContext p,
            List<List<List<ScaledPoint>>> inner)
        {
            List<List<List<ScaledPoint>>> insetAreas = InsetAreaBuilder.Build(
                inner,
                InsetCountReader.Get(p),
                ContextFillRule.Get(p),
                BoundsReader.Get(p),
                SliceInfoReader.Get(p));

            // The empty path applies when no built area passes IsNonEmpty. Brim and result then
            // get DeepCopy of inner, and the other outputs are cleared.
            if (!insetAreas.Any(DelegateCache.DelegateHandlers.IsNonEmpty))
            {
                FiberListWriter.Set(p, []);
                GeometryListWriter.Set(p, []);
                HoleListWriter.Set(p, []);
                BrimApplier.Set(p, ((inner != null) ? SingletonHolder5622.DeepCopy(inner) : null) ?? []);
                InnerWriter.Set(p, []);
                OverlapWriter.Set(p, []);
                ResultWriter.Set(p, ((inner != null) ? SingletonHolder5622.DeepCopy(inner) : null) ?? []);
                return;
            }

            // The generator receives the built insetAreas rather than inner. The slice index
            // carries the same GetConstant(253) offset used in ApplyPerimeterResults.
            var tup = InsetFiberGenerator.Generate(
                HelperAdapter.Get(_helpers),
                insetAreas,
                ContextFillRule.Get(p),
                InsetCountReader.Get(p),
                MaxFiberLengthReader.Get(p),
                MinFiberLengthReader.Get(p),
                SliceIndexReader.Get(p) + ConstantProvider.GetConstant(253),
                BottomLayerCounter.Get(this),
                ErrorFillingReader.Get(p),
                QualityCheckReader.Get(p),
                SmoothEndsReader.Get(p),
                MinCutLengthReader.Get(p),
                true);

            FiberListWriter.Set(p, tup.Item1);
            GeometryListWriter.Set(p, tup.Item2);
            HoleListWriter.Set(p, tup.Item3);
            // The same linePaths list goes to BrimApplier and into InnerAreaBuilder.
            List<List<List<ScaledPoint>>> linePaths = tup.Item4;
            BrimApplier.Set(p, linePaths);
            InnerWriter.Set(p, InnerAreaBuilder.Build(inner, linePaths));
            OverlapWriter.Set(p, OverlapAreaBuilder.Build(
                ThresholdProvider.Get(p),
                FiberCollectionProvider.Get(p).TrueAny(),
                OuterLayerProvider.Get(p)));
            // The result combines the original inner areas, not insetAreas, with the context's
            // support fibers and outer layer.
            ResultWriter.Set(p, LayerCombiner.Combine(inner, SupportFiberProvider.Get(p), OuterLayerProvider.Get(p)));
        }

        private void ApplyFillResults(
            LayerContext p,
            List<List<List<ScaledPoint>>> inner,
            IReadOnlyList<(List<ScaledPoint>, int)> fillContours,
            int scaledIndex)
        {
            // With no fill contours, the outputs are written the same way as the empty path of
            // ApplyInsetResults.
            if (!fillContours.TrueAny())
            {
                FiberListWriter.Set(p, []);
                GeometryListWriter.Set(p, []);
                HoleListWriter.Set(p, []);
                BrimApplier.Set(p, ((inner != null) ? SingletonHolder5622.DeepCopy(inner) : null) ?? []);
                InnerWriter.Set(p, []);
                OverlapWriter.Set(p, []);
                ResultWriter.Set(p, ((inner != null) ? SingletonHolder5622.DeepCopy(inner) : null) ?? []);
                return;
            }

            // Unlike ApplyInsetResults, no areas are built here. inner, the contour pairs and the
            // caller's scaledIndex go to the generator as given.
            var tup = FillFiberGenerator.Generate(
                HelperAdapter.Get(_helpers),
                inner,
                ContextFillRule.Get(p),
                fillContours,
                MaxFiberLengthReader.Get(p),
                MinFiberLengthReader.Get(p),
                scaledIndex,
                BottomLayerCounter.Get(this),
                ErrorFillingReader.Get(p),
                QualityCheckReader.Get(p),
                SmoothEndsReader.Get(p),
                MinCutLengthReader.Get(p),
                true);

            FiberListWriter.Set(p, tup.Item1);
            GeometryListWriter.Set(p, tup.Item2);
            HoleListWriter.Set(p, tup.Item3);
            List<List<List<ScaledPoint>>> linePaths = tup.Item4;
            BrimApplier.Set(p, linePaths);
            InnerWriter.Set(p, InnerAreaBuilder.Build(inner, linePaths));
            OverlapWriter.Set(p, OverlapAreaBuilder.Build(
                ThresholdProvider.Get(p),
                FiberCollectionProvider.Get(p).TrueAny(),
                OuterLayerProvider.Get(p)));
            ResultWriter.Set(p, LayerCombiner.Combine(inner, SupportFiberProvider.Get(p), OuterLayerProvider.Get(p)));
        }

        /// <summary>
        /// With no layer polygons the result is empty. With nothing to combine it is DeepCopy of
        /// the layer. Otherwise Holder1952.ApplyBooleanArea merges both sets with the arguments 0,
        /// true, true.
        /// </summary>
        private static List<List<List<ScaledPoint>>> CombineLayerPolygons(
            List<List<List<ScaledPoint>>> layerPolygons,
            List<List<List<ScaledPoint>>> otherPolygons)
        {
            if (!layerPolygons.TrueAny())
            {
                return [];
            }
            if (!otherPolygons.TrueAny())
            {
                return SingletonHolder5622.DeepCopy(layerPolygons);
            }
            return Holder1952.ApplyBooleanArea(layerPolygons, otherPolygons, 0, true, true);
        }

        /// <summary>
        /// Follows the same three cases as CombineLayerPolygons, applied to infill polygons.
        /// </summary>
        private static List<List<List<ScaledPoint>>> CombineInfillPolygons(
            List<List<List<ScaledPoint>>> infillPolygons,
            List<List<List<ScaledPoint>>> otherPolygons)
        {
            if (!infillPolygons.TrueAny())
            {
                return [];
            }
            if (!otherPolygons.TrueAny())
            {
                return SingletonHolder5622.DeepCopy(infillPolygons);
            }
            return Holder1952.ApplyBooleanArea(infillPolygons, otherPolygons, 0, true, true);
        }
    }
}
