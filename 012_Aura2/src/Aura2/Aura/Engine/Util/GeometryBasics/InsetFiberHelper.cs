/*
 * Builds fiber perimeter areas (InsetFArea) from polygon islands, and then fibers from those
 * areas. In each island the first contour is treated as the outer boundary and the rest as holes.
 * GetInsetFInners pairs each qualifying hole with a band offset around it, and GetInsetFOuters
 * does the same for the outer boundary. Both then remove overlaps between bands, build areas, and
 * hand back the leftover island area left after subtracting every consumed contour.
 * CalcInsetOuters repeats the outer step layer by layer, feeding each layer's leftovers into the
 * next, then turns the collected areas into contour trees and fibers through
 * GeneratePolygonByTree. The ref and out island lists carry the unconsumed area from one call to
 * the next, so callers pass each step the previous step's leftovers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.TreeBuilder;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using System.Diagnostics;
using g3;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public partial class InsetFiberHelper
    {
        /// <summary>
        /// Shared optimizer, used in GeneratePolygonByTree to optimize tree paths and in PathFiber
        /// when converting a path to a fiber. It is set once by the constructor.
        /// </summary>
        private readonly PolygonOptimizer.PolygonOptimizer polygonOptimizer;

        /// <summary>
        /// Stores the optimizer as given, with no null check, so a null optimizer only fails once a
        /// path is optimized or converted.
        /// </summary>
        public InsetFiberHelper(PolygonOptimizer.PolygonOptimizer polygonOptimizer)
        {
            this.polygonOptimizer = polygonOptimizer;
        }

        /// <summary>
        /// Passes null inner contours, so the holes are taken from areaOutline itself: every
        /// contour after the first.
        /// </summary>
        public List<InsetFArea> GetInsetFInners(List<List<ScaledPoint>> areaOutline, int ewum,
                                                List<List<ScaledPoint>> border,
                                                out List<List<List<ScaledPoint>>> newAreaIslands)
        {
            return GetInsetFInners(areaOutline, ewum, border, out newAreaIslands, null);
        }

        /// <summary>
        /// Core of the inner variant. The holes are grown and filtered, each surviving hole gets a
        /// band built by offsetting with the cut-extended distance, overlapping bands are cleared,
        /// and areas are built from what survives. The leftover islands come from subtracting every
        /// used band and inner from the original outline.
        /// </summary>
        private List<InsetFArea> GetInsetFInners(List<List<ScaledPoint>> areaOutline, int outerPerimeterWidthUM, List<List<ScaledPoint>> border, out List<List<List<ScaledPoint>>> newAreaIslands, IReadOnlyCollection<List<ScaledPoint>> innerContours)
        {
            // Set before any check, so every early return hands the caller the untouched island as
            // its leftover.
            newAreaIslands = new List<List<List<ScaledPoint>>>{ areaOutline };
            // An island with one contour has no holes. Nothing is built, and null rather than an
            // empty list is returned.
            if (areaOutline == null || !areaOutline.Any() || areaOutline.Count == 1)
            {
                return null;
            }
            var outer = areaOutline.First();
            List<List<ScaledPoint>> inners;
            if (innerContours != null)
            {
                // When explicit contours are supplied, only non-empty ones are kept, and the holes
                // inside areaOutline are ignored.
                inners = innerContours.Where(x => x.TrueAny()).ToList();
            }
            else
            {
                inners = areaOutline.Skip(1).ToList();
            }
            if (!inners.Any())
            {
                return null;
            }

            // Math.Round uses banker's rounding by default, so a product of 212.5 becomes 212
            // while 213.5 becomes 214 before the cast to long.
            var cutExtendedForInnerUM = (long) Math.Round(ConstantProvider.NumericConstants(72) * outerPerimeterWidthUM);

            // Keeps only the grown holes that meet the outer contour and relate to a border hole
            // (see CreateOffsetInners). All later steps work on these grown contours, not on the
            // raw holes.
            var offsetInners = CreateOffsetInners(outerPerimeterWidthUM, border, inners, outer);
            // Distance used near the end of the method to offset each area's inner contour before
            // it replaces the stored inners.
            var perimeterOffsetUM = (long) Math.Round(ConstantProvider.NumericConstants(16) * outerPerimeterWidthUM);
            // Working list shared with ClearIntersectionsInnerWithOuter_ForInners, which rewrites
            // entries in place by index. The isIgnore flag marks entries to drop.
            var innersInOutersForFinding = new List<(List<List<ScaledPoint>> Inners, List<ScaledPoint> outer, bool isIgnore, PolygonHelper.ClockWise clockWise)>();
            for (var i = 0;
                 i < offsetInners.Count;
                 i++)
            {
                // The winding picks the offset sign: clockwise contours are offset by the negative
                // distance and counterclockwise ones by the positive distance.
                var clockWise = offsetInners[i].CalcClockWiseA();
                var offsetContours = clockWise == PolygonHelper.ClockWise.Clockwise
                                ? offsetInners[i].CorrectOffsetDistance4OuterAmide(-cutExtendedForInnerUM)
                                : offsetInners[i].CorrectOffsetDistance4OuterAmide(cutExtendedForInnerUM);
                var inner = offsetInners[i];
                List<ScaledPoint> newOuter;
                // When the offset splits into several pieces, the largest piece becomes the band
                // and the inner is rebuilt from it. If no piece qualifies or the rebuild is empty,
                // the hole is skipped.
                if (offsetContours.Count > 1)
                {
                    // The sign here is the reverse of the one used above (clockwise uses +cut here
                    // against -cut there), so the inner is rebuilt by offsetting back from the
                    // chosen band.
                    var (newInner, selectedOuter) = GetNewInnerFromMultipleOutersForInners(offsetContours, clockWise == PolygonHelper.ClockWise.Clockwise ? cutExtendedForInnerUM : -cutExtendedForInnerUM);
                    if (!newInner.TrueAny())
                    {
                        continue;
                    }
                    newOuter = selectedOuter;
                    inner = newInner;
                }
                else
                {
                    // A single offset piece is taken as the band directly, and an empty result
                    // skips this hole.
                    newOuter = offsetContours.FirstOrDefault();
                    if (!newOuter.TrueAny())
                    {
                        continue;
                    }
                }
                // Each entry starts with exactly one inner contour, is not ignored, and keeps its
                // winding for the later offsets.
                innersInOutersForFinding.Add((new List<List<ScaledPoint>>
                                             {
                                                 inner
                                             },
                                              newOuter,
                                              false,
                                              clockWise));
            }
            // Must run before the areas are built. It can replace an entry's inners and band, or
            // mark the entry ignored.
            ClearIntersectionsInnerWithOuter_ForInners(innersInOutersForFinding, cutExtendedForInnerUM);
            var insetFAreas = new List<InsetFArea>();
            for (var j = 0;
                 j < innersInOutersForFinding.Count;
                 j++)
            {
                // Entries flagged by the overlap clearing, or left with no inners, produce no
                // area.
                if (innersInOutersForFinding[j].isIgnore)
                {
                    continue;
                }
                if (innersInOutersForFinding[j].Inners is null)
                {
                    continue;
                }
                if (!innersInOutersForFinding[j].Inners.Any())
                {
                    continue;
                }
                var insetFArea = new InsetFArea();
                insetFArea.SetOuter(innersInOutersForFinding[j].outer);
                insetFArea.SetClockwise(innersInOutersForFinding[j].clockWise);
                insetFArea.SetInners(innersInOutersForFinding[j].Inners);
                // Offsets the first inner by perimeterOffsetUM, signed by winding, and keeps the
                // first resulting contour as a closed path. First() throws when the offset yields
                // nothing, so the offset must leave a contour.
                if (insetFArea.GetClockwise() == PolygonHelper.ClockWise.Clockwise)
                {
                    insetFArea.ReplaceInners(insetFArea.GetInners().First().CorrectOffsetDistance4OuterAmide(-perimeterOffsetUM).First()
                                                       .PolygonConvertToPath(true, ConstantProvider.NumericConstants(2)));
                }
                // Winding values other than these two leave the inners exactly as set above.
                if (insetFArea.GetClockwise() == PolygonHelper.ClockWise.Counterclockwise)
                {
                    insetFArea.ReplaceInners(insetFArea.GetInners().First().CorrectOffsetDistance4OuterAmide(perimeterOffsetUM).First()
                                                       .PolygonConvertToPath(true, ConstantProvider.NumericConstants(2)));
                }
                insetFAreas.Add(insetFArea);
            }

            // The leftover is computed from the full original outline, so contours dropped earlier
            // still count as area that was not consumed.
            var sourceIslands = areaOutline;
            var usedContours = new List<List<ScaledPoint>>();
            foreach (var area in insetFAreas)
            {
                // Each area contributes its band and every inner, and all of them are removed from
                // the source when the leftover is computed. With no areas the list stays empty.
                usedContours.Add(area.GetOuter());
                usedContours.AddRange(area.GetInners());
            }

            newAreaIslands = sourceIslands.BoolListToTopPoint(usedContours, 10, false, true);
            return insetFAreas;
        }

        /// <summary>
        /// Picks the piece with the greatest CalcSize(true), then offsets it by offsetDistance and
        /// returns the first resulting contour (or null) together with that piece. Ties keep the
        /// earlier piece because equal sizes are skipped: sizes 1, 50 and 50 select the first 50.
        /// When no piece exceeds 1, the result is (null, null).
        /// </summary>
        public static (List<ScaledPoint> inner, List<ScaledPoint> outer) GetNewInnerFromMultipleOutersForInners(List<List<ScaledPoint>> outers, long offsetDistance)
        {
            // The start value of 1 means a piece must measure more than 1 to be chosen at all.
            var maxSize = 1L;
            List<ScaledPoint> largestOuter = null;
            foreach (var item in outers)
            {
                var size = item.CalcSize(true);
                if (size <= maxSize)
                {
                    continue;
                }
                maxSize = size;
                largestOuter = item;
            }

            if (largestOuter is null)
            {
                return (null, null);
            }
            return (largestOuter.CorrectOffsetDistance4OuterAmide(offsetDistance).FirstOrDefault(), largestOuter);
        }

        /// <summary>
        /// Compares every pair of bands once (i &lt; j). Overlapping regions are collected per
        /// entry first and applied afterwards, so each entry is trimmed against the original bands,
        /// not against bands already trimmed in this call. An entry with overlaps has its inners
        /// reduced by them and its band rebuilt from the first remaining inner offset by w110. The
        /// entry is marked ignored when nothing remains. With fewer than two entries there is
        /// nothing to compare.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static void ClearIntersectionsInnerWithOuter_ForInners(List<(List<List<ScaledPoint>> Inners, List<ScaledPoint> outer, bool isIgnore, PolygonHelper.ClockWise clockWise)> innersToOuters, long w110)
        {
            if (innersToOuters is null || innersToOuters.Count < 2)
            {
                return;
            }
            // Snapshot of the bands. The rewrites in the second pass don't change the pairs
            // compared here.
            var outers = innersToOuters.Select(x => x.outer).ToList();
            // Bounding boxes give a cheap rejection before the costlier InnerIntersections call.
            var boxes = outers.Select(CreateInnerBoundingBox).ToList();
            // One accumulator per entry, aligned by index with innersToOuters.
            var newOuters = Enumerable.Range(0,
                                             innersToOuters.Count)
                                      .Select(_ => new List<List<ScaledPoint>>())
                                      .ToList();
            for (var i = 0;
                 i < innersToOuters.Count;
                 i++)
            {
                for (int j = i + 1;
                     j < innersToOuters.Count;
                     j++)
                {
                    // Skips pairs with an ignored or null band, pairs whose boxes don't meet, and
                    // pairs where InPath reports one band within the other. Such nested bands are
                    // left untouched.
                    if (innersToOuters[i].isIgnore
                        || innersToOuters[j].isIgnore
                        || outers[i] is null
                        || outers[j] is null
                        || !boxes[i].Intersects(boxes[j])
                        || outers[i].InPath(outers[j])
                        || outers[j].InPath(outers[i]))
                    {
                        continue;
                    }

                    var intersections = outers[i]
                                       .InnerIntersections(new List<List<ScaledPoint>> { outers[j] });
                    if (!intersections.TrueAny())
                    {
                        continue;
                    }

                    // The same overlap is recorded for both entries, so both lose it in the second
                    // pass.
                    newOuters[i].AddRange(intersections);
                    newOuters[j].AddRange(intersections);
                }
            }

            for (var item = 0;
                 item < innersToOuters.Count;
                 item++)
            {
                var entry = innersToOuters[item];
                if (entry.isIgnore)
                {
                    continue;
                }
                if (!newOuters[item].TrueAny())
                {
                    continue;
                }
                // Subtracts all recorded overlaps from the entry's inners and flattens the
                // resulting islands into a flat contour list.
                var restInners = entry.Inners.BoolListToTopPoint(newOuters[item], 10, false, true).FlattenIslands();
                if (!restInners.TrueAny())
                {
                    // Nothing remains, so the original data is kept but the entry is flagged for
                    // skipping.
                    innersToOuters[item] = (entry.Inners, entry.outer, true, entry.clockWise);
                    continue;
                }
                // Same sign rule as when the band was first built: negative for clockwise,
                // positive otherwise.
                var offset = entry.clockWise == PolygonHelper.ClockWise.Clockwise ? -w110 : w110;
                // Only the first remaining inner is used to rebuild the band, even when several
                // remain.
                var newOuter = restInners.First().CorrectOffsetDistance4OuterAmide(offset).MaxPath();
                if (newOuter.TrueAny())
                {
                    innersToOuters[item] = (restInners, newOuter, false, entry.clockWise);
                }
                else
                {
                    innersToOuters[item] = (entry.Inners, entry.outer, true, entry.clockWise);
                }
            }
        }

        /// <summary>
        /// Axis-aligned box from the minimum and maximum X and Y, with Z set to 0. For points
        /// (0,0), (10,5) and (3,-2) the box runs from (0,-2) to (10,5). An empty contour gives a
        /// box at the default point.
        /// </summary>
        private static BoundingBox CreateInnerBoundingBox(List<ScaledPoint> contour)
        {
            if (!contour.TrueAny())
            {
                return new BoundingBox(default(ScaledPoint),
                                       default(ScaledPoint));
            }
            var minX = contour.Min(x => x.X);
            var minY = contour.Min(x => x.Y);
            var lb = new ScaledPoint(minX,
                                     minY,
                                     0);
            var maxX = contour.Max(x => x.X);
            var maxY = contour.Max(x => x.Y);
            return new BoundingBox(lb,
                                   new ScaledPoint(maxX,
                                                   maxY,
                                                   0));
        }

        /// <summary>
        /// Returns the island with the largest absolute CalcSize. Ties go to the smallest minimum X
        /// over all its points, then the smallest minimum Y. Null input gives null, and input with
        /// no non-empty islands also gives null through FirstOrDefault.
        /// </summary>
        private static List<List<ScaledPoint>> GetInnerContoursForOuter(IEnumerable<List<List<ScaledPoint>>> lists)
        {
            if (lists is null)
            {
                return null;
            }
            return lists.Where(x => x.TrueAny())
                        .OrderByDescending(x => Math.Abs(x.CalcSize()))
                        .ThenBy(x => x.SelectMany(y => y)
                                      .Min(z => z.X))
                        .ThenBy(x => x.SelectMany(y => y)
                                      .Min(z => z.Y))
                        .FirstOrDefault();
        }

        /// <summary>
        /// Same selection as above, but per single path and by absolute CalcArea. Ties go to the
        /// smallest minimum X, then Y, and null input or no non-empty path gives null.
        /// </summary>
        private static List<ScaledPoint> GetInnerPointsWithMaxAture(IEnumerable<List<ScaledPoint>> paths)
        {
            if (paths is null)
            {
                return null;
            }
            return paths.Where(x => x.TrueAny())
                        .OrderByDescending(x => Math.Abs(x.CalcArea()))
                        .ThenBy(x => x.Min(y => y.X))
                        .ThenBy(x => x.Min(y => y.Y))
                        .FirstOrDefault();
        }

        /// <summary>
        /// Grows every hole by ewum, then walks the grown contours and drops those that don't
        /// qualify. A contour is dropped when PointInPath against the outer holds or when it has no
        /// boundary intersection with the outer. A clockwise contour is also dropped when no border
        /// hole is InPath of it. A counterclockwise one is grown further and kept only if a source
        /// hole with PointInPath against it also has a border hole InPath of it. Contours with
        /// fewer than three points are removed last.
        /// </summary>
        public static List<List<ScaledPoint>> CreateOffsetInners(int ewum,
                                                                 List<List<ScaledPoint>> border,
                                                                 List<List<ScaledPoint>> inners,
                                                                 List<ScaledPoint> outer)
        {
            var cutExtendedForOuterUM = (long) Math.Round(ConstantProvider.NumericConstants(73) * ewum);
            var offsetInners = inners.CorrectOffsetDistance4Outers(ewum);
            // Iterates backwards so removing an entry doesn't shift the indices still to be
            // visited.
            for (var i = offsetInners.Count - 1;
                 i >= 0;
                 i--)
            {
                // Grown contours for which PointInPath against the outer contour holds are
                // discarded.
                if (offsetInners[i].PointInPath(outer))
                {
                    offsetInners.Remove(offsetInners[i]);
                    continue;
                }
                // The grown hole must touch the outer boundary. A null or empty intersection
                // result drops it.
                var intersections = outer.BoundaryIntersection(offsetInners[i], false);
                if (intersections is null || !intersections.Any())
                {
                    offsetInners.Remove(offsetInners[i]);
                    continue;
                }
                if (offsetInners[i].CalcClockWiseA() == PolygonHelper.ClockWise.Clockwise)
                {
                    var insideBorderHole = false;
                    // The first border contour is skipped, so only the later border contours count
                    // as border holes.
                    foreach (var borderHole in border.Skip(1))
                    {
                        if (!borderHole.InPath(offsetInners[i]))
                        {
                            continue;
                        }
                        insideBorderHole = true;
                        break;
                    }
                    if (!insideBorderHole)
                    {
                        offsetInners.Remove(offsetInners[i]);
                    }
                    continue;
                }
                // Grows the contour by cutExtendedForOuterUM and takes the first piece. First()
                // throws if the offset yields nothing.
                var item = offsetInners[i]
                          .CorrectOffsetDistance4OuterAmide(cutExtendedForOuterUM)
                          .First();
                var isValid = false;
                // Valid only when a source hole passes PointInPath against the grown contour and
                // that same hole has a border hole InPath of it.
                foreach (var sourceInner in inners)
                {
                    if (!sourceInner.PointInPath(item))
                    {
                        continue;
                    }
                    foreach (var borderHole in border.Skip(1))
                    {
                        if (!borderHole.InPath(sourceInner))
                        {
                            continue;
                        }
                        isValid = true;
                        break;
                    }
                    if (isValid)
                    {
                        break;
                    }
                }
                if (!isValid)
                {
                    offsetInners.Remove(offsetInners[i]);
                }
            }
            // Contours of two points or fewer can't enclose an area and are left out of the
            // result.
            return offsetInners.Where(x => x.Count > 2)
                               .ToList();
        }

        /// <summary>
        /// Runs the inner variant on each island, gathers every area, and replaces areaIslands with
        /// the concatenated leftovers. An island that yields no areas comes back as its own
        /// leftover, because the out value is set before any early return.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public List<InsetFArea> GetInsetFInners(ref List<List<List<ScaledPoint>>> areaIslands,
                                                List<List<ScaledPoint>> border,
                                                int ewum)
        {
            var list = new List<InsetFArea>();
            var restIslands = new List<List<List<ScaledPoint>>>();
            foreach (var item in areaIslands)
            {
                var appropriate = GetInsetFInners(item, ewum, border, out var innerIslandsRest);
                if (appropriate != null && appropriate.Any())
                {
                    list.AddRange(appropriate);
                }
                if (innerIslandsRest != null && innerIslandsRest.Any())
                {
                    restIslands.AddRange(innerIslandsRest);
                }
            }

            areaIslands = restIslands;
            return list;
        }

        /// <summary>
        /// Grows all holes by the scaled offset and splits the result into islands. For each island
        /// it takes the first contour and skips it when PointInPath against the outer is false
        /// while InPath against it is true. Otherwise every original hole that is InPath of that
        /// contour is collected once. The result is an empty list, not null, when there are fewer
        /// than two contours or ewum is not positive.
        /// </summary>
        public static List<List<ScaledPoint>>? GetInnerContoursJoinedToOuter(List<List<ScaledPoint>> areaOutlines,
                                                                             int ewum,
                                                                             CancellationToken cancellationToken = default)
        {
            // Cancellation is checked at entry, inside both loops and before returning, so a
            // cancelled token raises OperationCanceledException instead of returning a partial
            // list.
            cancellationToken.ThrowIfCancellationRequested();
            if (!areaOutlines.TrueAny() || areaOutlines.Count <= 1 || ewum <= 0)
            {
                return [];
            }

            var outer = areaOutlines.First();
            var inners = areaOutlines.Skip(1).ToList();
            var offset = (long)Math.Round(ConstantProvider.NumericConstants(72) * ewum);
            var joinedInners = new List<List<ScaledPoint>>();
            foreach (var island in inners.CorrectOffsetDistance4Outers(offset, 10, false)
                                         .GetIslands())
            {
                cancellationToken.ThrowIfCancellationRequested();
                var firstOrDefault = island
                                    .FirstOrDefault();
                if (!firstOrDefault.TrueAny())
                {
                    continue;
                }
                if (!firstOrDefault.PointInPath(outer) && firstOrDefault.InPath(outer))
                {
                    continue;
                }

                foreach (var contour in inners)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (!contour.InPath(firstOrDefault))
                    {
                        continue;
                    }

                    // == on List compares references, so the same hole object is added once, while
                    // two separate lists with equal points could both be added.
                    if (joinedInners.Any(e => e == contour))
                    {
                        continue;
                    }

                    joinedInners.Add(contour);
                }
            }
            cancellationToken.ThrowIfCancellationRequested();
            return joinedInners;
        }

        /// <summary>
        /// Outer variant: carves the outer boundary into bands. Unlike the inner variant, a
        /// single-contour island is accepted, and only null or empty input returns null. The
        /// leftover is computed from the original outline minus every used band and inner, as in
        /// the inner variant.
        /// </summary>
        public List<InsetFArea>? GetInsetFOuters(List<List<ScaledPoint>>? areaOutlines,
                                                 int ewum,
                                                 out List<List<List<ScaledPoint>>>? newAreaIslands,
                                                 CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Preset so early returns hand back the whole island, and a null outline becomes a
            // list holding one null island.
            newAreaIslands = new List<List<List<ScaledPoint>>>{ areaOutlines };
            if (areaOutlines is null || !areaOutlines.Any())
            {
                return null;
            }
            var outer = areaOutlines.First();
            var inners = areaOutlines.Skip(1)
                                     .ToList();
            // Shrink distance for the inset contours. outerDistance below is the target distance
            // of the band.
            var insetDistance = (long)Math.Round(ConstantProvider.NumericConstants(16) * ewum);
            var outerDistance = (long)Math.Round(ConstantProvider.NumericConstants(73) * ewum);
            // Starts with the outer contour alone. Each contour from DoPreOuter is then added into
            // these islands as a hole.
            var islands = new List<List<List<ScaledPoint>>>
                          {
                              new List<List<ScaledPoint>> { outer }
                          };
            foreach (var preOuter in areaOutlines.DoPreOuter(ewum, cancellationToken))
            {
                cancellationToken.ThrowIfCancellationRequested();
                islands = islands.AddInnerToIslands(preOuter, false);
                for (var x = inners.Count - 1;
                     x >= 0;
                     x--)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Matches by reference or by identical point sequence. Iterating backwards
                    // keeps RemoveAt from skipping the entry that slides into the removed slot.
                    if (!ReferenceEquals(inners[x], preOuter) && !inners[x].SequenceEqual(preOuter))
                    {
                        continue;
                    }
                    inners.RemoveAt(x);
                }
            }

            var insetFAreas = new List<InsetFArea>();
            var insetIslands = new List<List<List<ScaledPoint>>>();
            foreach (var island in islands)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Shrinks each island by insetDistance and collects every resulting island. A
                // shrink can split one island into several or remove it.
                var offsetIslands = island.CorrectOffsetDistance4Outers(-insetDistance, 10, false)
                                          .GetIslands();
                if (offsetIslands != null && offsetIslands.Any())
                {
                    insetIslands.AddRange(offsetIslands);
                }
            }

            var innersToOuters = new List<(List<List<ScaledPoint>> Inners, List<List<ScaledPoint>> outer, bool isIgnore)>();
            var outlines = new List<List<ScaledPoint>>();
            // Clamped to at least 1: with outerDistance 300 and insetDistance 400 the difference
            // is -100, so the offset becomes 1.
            var outerOffset = Math.Max(1L, outerDistance - insetDistance);
            foreach (var island in insetIslands)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (!island.TrueAny())
                {
                    continue;
                }
                // The inner contours come from a second shrink by insetDistance. The band comes
                // from growing the already shrunk island by outerOffset, so the two offsets add up
                // to outerDistance whenever that difference is positive.
                var innerContours = island.CorrectOffsetDistance4Outers(-insetDistance, 10, false)
                                          .Where(b => b.TrueAny())
                                          .ToList();
                var outerContours = island.CorrectOffsetDistance4Outers(outerOffset, 10, false)
                                          .GetIslands()
                                          .FirstOrDefault();
                if (!innerContours.TrueAny() || !outerContours.TrueAny())
                {
                    continue;
                }
                // outlines stays aligned by index with innersToOuters and is read back through
                // outlines[j]. ToList stores a copy of the island's first contour.
                outlines.Add(island.First()
                                   .ToList());
                innersToOuters.Add((innerContours, outerContours, false));
            }

            // Uses outerDistance to rebuild any trimmed band, so a rebuilt band is grown straight
            // from the remaining inners.
            ClearIntersectionsInnerWithOuter_ForOuters(innersToOuters, outerDistance, cancellationToken);
            for (var j = 0;
                 j < innersToOuters.Count;
                 j++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (innersToOuters[j].isIgnore
                    || innersToOuters[j].Inners is null
                    || !innersToOuters[j].Inners.Any())
                {
                    continue;
                }
                var insetFArea = new InsetFArea();
                // The computed inner contours are set first and then passed through ReplaceInners
                // with the island's outline converted to a closed path. The area's outer is the
                // first contour of its band.
                insetFArea.SetInners(innersToOuters[j].Inners);
                insetFArea.ReplaceInners(outlines[j].PolygonConvertToPath(true, ConstantProvider.NumericConstants(2)));
                insetFArea.SetOuter(innersToOuters[j].outer.First());
                insetFAreas.Add(insetFArea);
            }

            var sourceIslands = areaOutlines;
            var usedContours = new List<List<ScaledPoint>>();
            foreach (var area in insetFAreas)
            {
                cancellationToken.ThrowIfCancellationRequested();
                usedContours.Add(area.GetOuter());
                usedContours.AddRange(area.GetInners());
            }

            // Every band and inner used by an area is subtracted from the original outline. The
            // rest is handed back as the leftover islands.
            newAreaIslands = sourceIslands.BoolListToTopPoint(usedContours,
                                                              10,
                                                              false,
                                                              true);
            cancellationToken.ThrowIfCancellationRequested();
            return insetFAreas;
        }

        /// <summary>
        /// Compares every pair of entries and applies each overlap at once. An entry trimmed in one
        /// pair is therefore compared with its trimmed data in later pairs. Both entries of an
        /// overlapping pair lose the overlap from their inners, keep only the first remaining
        /// island, and get a band rebuilt by growing it by w110 with no winding check. An entry
        /// with nothing left is marked ignored.
        /// </summary>
        public static void ClearIntersectionsInnerWithOuter_ForOuters(List<(List<List<ScaledPoint>> Inners, List<List<ScaledPoint>> outer, bool isIgnore)> innersToOuters, long w110, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            for (var i = 0;
                 i < innersToOuters.Count;
                 i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                for (int j = i + 1;
                     j < innersToOuters.Count;
                     j++)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (innersToOuters[i].isIgnore
                        || innersToOuters[j].isIgnore)
                    {
                        continue;
                    }

                    // No bounding-box or nesting pre-check here. InnerIntersections runs on every
                    // pair of entries that are not ignored.
                    var intersections = innersToOuters[i]
                                       .outer.InnerIntersections(innersToOuters[j]
                                                                .outer);
                    if (intersections == null)
                    {
                        continue;
                    }

                    if (!intersections.Any())
                    {
                        continue;
                    }

                    // Only the first island of the remaining inners is kept, so any other pieces
                    // of a split are discarded.
                    var restInnersI = innersToOuters[i]
                                     .Inners.BoolListToTopPoint(intersections,
                                                                10,
                                                                false,
                                                                true)
                                     .FirstOrDefault();
                    if (restInnersI == null || !restInnersI.Any())
                    {
                        innersToOuters[i] = (innersToOuters[i].Inners, innersToOuters[i].outer, true);
                    }
                    else
                    {
                        // First() requires the growth to yield at least one contour, otherwise it
                        // throws.
                        var newOuterI = new List<List<ScaledPoint>>
                                        {
                                            restInnersI.CorrectOffsetDistance4Outers(w110, 10, false)
                                                       .First()
                                        };
                        innersToOuters[i] = (restInnersI, newOuterI, false);
                    }

                    // The j entry is trimmed against the same overlap, whatever happened to the i
                    // entry above.
                    var restInnersJ = innersToOuters[j]
                                     .Inners.BoolListToTopPoint(intersections,
                                                                10,
                                                                false,
                                                                true)
                                     .FirstOrDefault();
                    if (restInnersJ == null || !restInnersJ.Any())
                    {
                        innersToOuters[j] = (innersToOuters[j].Inners, innersToOuters[j].outer, true);
                        continue;
                    }

                    var newOuterJ = new List<List<ScaledPoint>>
                                    {
                                        restInnersJ.CorrectOffsetDistance4Outers(w110, 10, false)
                                                   .First()
                                    };
                    innersToOuters[j] = (restInnersJ, newOuterJ, false);
                }
            }
        }

        /// <summary>
        /// Runs the outer variant on each island, collects the areas, and replaces areaIslands with
        /// the concatenated leftovers. A null leftover list is not added.
        /// </summary>
        public List<InsetFArea>? GetInsetFOuters(ref List<List<List<ScaledPoint>>> areaIslands,
                                                 int ewum,
                                                 CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var list = new List<InsetFArea>();
            var restIslands = new List<List<List<ScaledPoint>>>();
            foreach (var item in areaIslands)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var insetFOuters =
                    GetInsetFOuters(item,
                                    ewum,
                                    out var newAreaIslands,
                                    cancellationToken);
                if (insetFOuters is not null && insetFOuters.Any())
                {
                    list.AddRange(insetFOuters);
                }
                if (newAreaIslands is not null && newAreaIslands.Any())
                {
                    restIslands.AddRange(newAreaIslands);
                }
            }
            cancellationToken.ThrowIfCancellationRequested();
            areaIslands = restIslands;
            return list;
        }

        /// <summary>
        /// Returns the first area where the given outer is InPath of the area's largest outer path
        /// (MaxPath), or default when none matches. The order of insetFAreas therefore decides
        /// which match wins.
        /// </summary>
        public InsetFArea GetAppropriate(IEnumerable<InsetFArea> insetFAreas,
                                         List<ScaledPoint> outer)
        {
            foreach (var item in insetFAreas)
            {
                if (outer.InPath(item.GetOuter()
                                     .MaxPath()))
                {
                    return item;
                }
            }
            return default;
        }

        /// <summary>
        /// For each contour tree it fixes the paths, optimizes them, converts every path that
        /// CheckSelectedPath rejects into a fiber, and gathers error areas from short nodes and
        /// from paths of positive height. Flags accumulated over all trees pick the status when no
        /// fiber is produced. The result is the unsorted fibers, the fibers sorted by
        /// SortOuterPath, the error areas, and the status.
        /// </summary>
        public (List<PolygonFiber> path, List<List<List<ScaledPoint>>>
            good, List<List<List<ScaledPoint>>>
            error,
            FiberPerimeterGenerationStatus) GeneratePolygonByTree
            (GeneratePolygonByTreeContainer container,
             ref List<List<List<ScaledPoint>>>
             outAreaIslandRest,
             bool needReverse,
             int minStraightSegmentLengthUM,
             int minTrueCurveLengthUM,
             List<MarkerPartData> markerPartDatas,
             SessionSet sessionSet,
             bool isHole,
             CancellationToken cancellationToken = default)
        {
            var fibers = new List<PolygonFiber>();
            var errorAreas = new List<List<List<ScaledPoint>>>();
            var hadPaths = false;
            var hadShortNodes = false;
            var hadOptimizedPaths = false;
            var hadSelectedPaths = false;
            var hadInactivePaths = false;
            cancellationToken.ThrowIfCancellationRequested();
            foreach (var fiberContourTree in container.FiberContourTrees.Trees)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var (bestPaths, shortNodes) = fiberContourTree.FixAllPath(container.EWUM,
                                                                          container.LengthOfCutExtended,
                                                                          container.MinPerimeterLength);
                cancellationToken.ThrowIfCancellationRequested();
                // Flags are combined with |= across trees, so a flag raised by any one tree stays
                // raised.
                hadPaths |= bestPaths.TrueAny();
                hadShortNodes |= shortNodes.TrueAny();
                // The optimizer works on bestPaths by ref and may replace or shrink it. All later
                // checks in this iteration see the optimized list.
                polygonOptimizer.OptimizePolygonPath(ref bestPaths,
                                                     container.LayerIndex,
                                                     container.EvaluateMinimumOnJoinedPath,
                                                     container.AbsoluteZUM,
                                                     container.LengthOfCutExtended,
                                                     markerPartDatas,
                                                     sessionSet,
                                                     isHole,
                                                     container.BoundaryIsland);
                cancellationToken.ThrowIfCancellationRequested();
                hadOptimizedPaths |= bestPaths.TrueAny();
                hadSelectedPaths |= bestPaths.Any((e) => InsetHelpers.CheckSelectedPath(e, container.BoundaryIsland, container.EvaluateMinimumOnJoinedPath));
                hadInactivePaths |= bestPaths.Any((e) => InsetHelpers.CheckSelectedPath(e, container.BoundaryIsland, container.EvaluateMinimumOnJoinedPath));
                // Only paths that fail CheckSelectedPath are turned into fibers.
                var longPaths = bestPaths.Where((e) => !InsetHelpers.CheckSelectedPath(e, container.BoundaryIsland, container.EvaluateMinimumOnJoinedPath)).ToList();
                if (longPaths.Any())
                {
                    foreach (var polygonPath in longPaths)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var pathProcessed = PathFiber(polygonPath, container, needReverse, minStraightSegmentLengthUM, minTrueCurveLengthUM);
                        if (ShouldKeepPath(polygonPath, pathProcessed, container.BoundaryIsland))
                        {
                            pathProcessed = PathFiber(polygonPath, container, needReverse, minStraightSegmentLengthUM, minTrueCurveLengthUM);
                        }
                        // A fiber with no centerline segments is dropped and adds neither a fiber
                        // nor coverage.
                        if (pathProcessed is null || !pathProcessed.Segments1.TrueAny())
                        {
                            continue;
                        }
                        var coverage = polygonPath.PolygonContour2Path();

                        // Coverage is attached only when the contour path is non-empty and every
                        // node's maximum-height area has a clockwise outer.
                        if (coverage.TrueAny() && polygonPath.Nodes.TrueAny() && polygonPath.Nodes.All(g => g.GetMaxHeightNodeArea().GetOuter().IsClockWise()))
                        {
                            pathProcessed.Coverage = coverage;
                        }
                        fibers.Add(pathProcessed);
                    }
                }
                // The ref target here is errorAreas, so paths with positive height, taken from the
                // full optimized list, are merged into the returned error areas.
                ProcessNotLongEnoughPaths(container.LengthOfCutExtended, ref errorAreas, (bestPaths, shortNodes));
                // Null when there are no short nodes, in which case nothing is added.
                var nodesToCoverage = ProcessShortNodes(bestPaths, shortNodes);
                if (nodesToCoverage is not null)
                {
                    errorAreas.AddRange(nodesToCoverage);
                }
            }
            cancellationToken.ThrowIfCancellationRequested();
            // Sorting uses the layer's absolute Z. The sorted form is returned as the second item,
            // while fibers itself is returned unsorted.
            var sortedPaths = fibers.SortOuterPath(container.AbsoluteZUM);
            cancellationToken.ThrowIfCancellationRequested();
            FiberPerimeterGenerationStatus status;
            // Any fiber means Success. Otherwise the first matching flag in this order decides the
            // status, and NoPaths is used when no flag is set.
            if (fibers.TrueAny())
            {
                status = FiberPerimeterGenerationStatus.Success;
            }
            else if (hadInactivePaths)
            {
                status = FiberPerimeterGenerationStatus.InactivePaths;
            }
            else if (hadSelectedPaths)
            {
                status = FiberPerimeterGenerationStatus.PathsRejected;
            }
            else if (hadPaths && !hadOptimizedPaths)
            {
                status = FiberPerimeterGenerationStatus.AllPathsOptimizedAway;
            }
            else if (hadShortNodes)
            {
                status = FiberPerimeterGenerationStatus.OnlyShortNodes;
            }
            else
            {
                status = FiberPerimeterGenerationStatus.NoPaths;
            }

            return (fibers, sortedPaths, errorAreas, status);
        }

        /// <summary>
        /// Returns an empty list for null input, for a width of 0 or less, or when no fiber has
        /// centerline segments. Otherwise the physical coverage is computed from the Polygon1 of
        /// every remaining fiber at the given width.
        /// </summary>
        public static List<List<List<ScaledPoint>>> BuildBatchFiberPhysicalCoverage(IEnumerable<PolygonFiber> paths,
                                                                                    long extrusionWidthUM)
        {
            if (paths == null || extrusionWidthUM <= 0)
            {
                return [];
            }
            var list = paths.Where(e => e is not null && e.Segments1.TrueAny())
                            .ToList();
            if (!list.TrueAny())
            {
                return [];
            }
            return list.Select(e => e.Polygon1)
                       .ToList()
                       .CBECalcCoverageAreaToPhysic(extrusionWidthUM,
                                                    true,
                                                    true,
                                                    StringTable.GetFormatString(9748),
                                                    ConstantProvider.NumericConstants(2));
        }

        /// <summary>
        /// ConditionalAttribute removes calls, including the evaluation of their arguments, unless
        /// SLICING_DIAGNOSTICS is defined.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        private static void OutputAreaIslands(string title,
                                              GeneratePolygonByTreeContainer container,
                                              int treeIndex,
                                              List<PolygonPath> bestPaths,
                                              List<ITreeNode> shortNodes,
                                              bool isHole)
        {
        }

        /// <summary>
        /// Converts the tree path with the container's Z and the reverse flag, then replaces the
        /// fiber's segments with the centerline of its polygon, computed from the container's EWUM
        /// and the two minimum lengths.
        /// </summary>
        private PolygonFiber PathFiber(PolygonPath outPath,
                                       GeneratePolygonByTreeContainer container,
                                       bool needReverse,
                                       int minStraightSegmentLengthUM,
                                       int minTrueCurveLengthUM)
        {
            var fiber = Plumbing.ConvertPolygonPath(outPath,
                                                    container.AbsoluteZUM,
                                                    needReverse,
                                                    polygonOptimizer);
            fiber.Segments1 = fiber.Polygon1.CalculateCenterline(container.EWUM,
                                                                 minStraightSegmentLengthUM,
                                                                 minTrueCurveLengthUM);
            return fiber;
        }

        /// <summary>
        /// False when the fiber has no segments or the contour is empty. Otherwise it sums CalcSize
        /// over the second item of CalcCoverage2 and needs more than 10. Sizes 4 and 6 total 10 and
        /// give false, while 4 and 7 give true.
        /// </summary>
        private static bool CheckFiberClosest(PolygonFiber path, List<List<ScaledPoint>> contour)
        {
            if (path == null || !path.Segments1.TrueAny() || !contour.TrueAny())
            {
                return false;
            }
            var len = path.Polygon1.CalcCoverage2(contour).Item2;
            return len.Sum((e) => e.CalcSize()) > 10;
        }

        /// <summary>
        /// All four checks must pass. Short-circuiting tests node for null before calling its
        /// methods, and runs the costlier coverage check before NodeCheckOk.
        /// </summary>
        internal static bool ShouldKeepPath(PolygonPath node, PolygonFiber path, List<List<ScaledPoint>> contour)
        {
            return node != null && node.CheckHeightIsMinHeight() && CheckFiberClosest(path, contour) && node.NodeCheckOk();
        }

        /// <summary>
        /// Returns null when there are no short nodes. Otherwise it returns the 2D union of every
        /// short node's maximum-height inner area. bestPaths is not consulted.
        /// </summary>
        public List<List<List<ScaledPoint>>> ProcessShortNodes(List<PolygonPath> bestPaths, List<ITreeNode> shortNodes)
        {
            if (!shortNodes.TrueAny())
            {
                return null;
            }

            var list = new List<List<List<ScaledPoint>>>();
            foreach (var shortNode in shortNodes)
            {
                var area = shortNode.GetMaxHeightNodeArea();
                list = list.ListPolygonContourUnion2D(area.GetInner(), false);
            }

            return list;
        }

        /// <summary>
        /// Collects the paths whose CheckHeight is positive, unions their contour paths into one
        /// set, and unions that set into the ref list. If no path qualifies, the list is left as it
        /// was. Only the path list in the tuple is read.
        /// </summary>
        public void ProcessNotLongEnoughPaths(int lengthOfCutExtended,
                                              ref List<List<List<ScaledPoint>>> outAreaIslandRest,
                                              (List<PolygonPath>, List<ITreeNode>) paths)
        {
            var notLongEnough = paths.Item1.Where(e => e.CheckHeight() > 0).ToList();
            if (!notLongEnough.Any())
            {
                return;
            }
            var union = new List<List<List<ScaledPoint>>>();
            foreach (var node in notLongEnough)
            {
                union = union.ListPolygonContourUnion2D(new List<List<List<ScaledPoint>>> { node.PolygonContour2Path() }, false);
            }
            outAreaIslandRest = outAreaIslandRest.ListPolygonContourUnion2D(union, false);
        }

        /// <summary>
        /// Runs up to outersCount layers of outer insets, each on the previous layer's leftovers,
        /// and stops at the first layer that yields no area. With no areas at all it returns empty
        /// lists, the remaining islands and NoOuterAreas. Otherwise it builds contour trees from
        /// the layered areas and generates fibers with reversal on and isHole false.
        /// </summary>
        public (List<PolygonFiber>, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>,
            List<List<List<ScaledPoint>>>, FiberPerimeterGenerationStatus) CalcInsetOuters(List<List<List<ScaledPoint>>> outAreaIslandRest, int ewUM, int outersCount, List<List<ScaledPoint>> border, int minPerimeterLengthUM,
                                                                        int cutDistanceUMExtended, int macroLayerIndex, long absoluteZUM, int minStraightSegmentLengthUM, List<MarkerPartData> markerPartDatas, SessionSet sessionSet,
                                                                        CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var list = new List<List<InsetFArea>>();
            // Example with outersCount 3: layer 0 yields areas and layer 1 yields none. The loop
            // breaks with one layer in the list, and outAreaIslandRest already holds the leftovers
            // of layer 1.
            for (var layer = 0;
                 layer < outersCount;
                 layer++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var layerAreas = new List<InsetFArea>();
                var restIslands = new List<List<List<ScaledPoint>>>();
                foreach (var x in outAreaIslandRest)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Each island is wrapped in its own list, so the ref call replaces only this
                    // local list, never the list being iterated.
                    var islands = new List<List<List<ScaledPoint>>>
                                  {
                                      x
                                  };
                    var source = GetInsetFOuters(ref islands,
                                                 ewUM,
                                                 cancellationToken);
                    // Areas are kept whether or not leftover islands remain.
                    if (source != null && source.Any())
                    {
                        layerAreas.AddRange(source);
                    }
                    if (islands != null && islands.Any())
                    {
                        restIslands.AddRange(islands);
                    }
                }

                if (layerAreas.Any())
                {
                    list.Add(layerAreas);
                }

                // Assigned before the break check, so the leftovers of the last, empty layer are
                // what gets returned.
                outAreaIslandRest = restIslands;
                if (!layerAreas.Any())
                {
                    break;
                }
            }

            cancellationToken.ThrowIfCancellationRequested();
            if (!list.TrueAny())
            {
                return (new List<PolygonFiber>(),
                        new List<List<List<ScaledPoint>>>(),
                        new List<List<List<ScaledPoint>>>(),
                        outAreaIslandRest,
                        FiberPerimeterGenerationStatus.NoOuterAreas);
            }

            var fiberContourTrees = InsetFor_Result_Exclude_InnerLessFiber(list);
            // The int cast truncates toward zero rather than rounding, so 212.9 becomes 212.
            var minTrueCurveLengthUM = (int) (ewUM * ConstantProvider.NumericConstants(38));
            // Evaluation of the minimum on joined paths is always on for outers, and the border
            // doubles as the boundary island.
            var container = new GeneratePolygonByTreeContainer
                            {
                                FiberContourTrees = fiberContourTrees,
                                LayerIndex = macroLayerIndex,
                                AbsoluteZUM = absoluteZUM,
                                LengthOfCutExtended = cutDistanceUMExtended,
                                MinPerimeterLength = minPerimeterLengthUM,
                                EWUM = ewUM,
                                EvaluateMinimumOnJoinedPath = true,
                                BoundaryIsland = border
                            };
            var isHole = false;
            var (item, item2, item3, fiberPerimeterGenerationStatus) = GeneratePolygonByTree(container,
                                                                                             ref outAreaIslandRest,
                                                                                             true,
                                                                                             minStraightSegmentLengthUM,
                                                                                             minTrueCurveLengthUM,
                                                                                             markerPartDatas,
                                                                                             sessionSet,
                                                                                             isHole,
                                                                                             cancellationToken);

            return (item,
                    item2,
                    item3,
                    outAreaIslandRest,
                    fiberPerimeterGenerationStatus);
        }

        /// <summary>
        /// Delegates with evaluateMinimumOnJoinedPath set to false.
        /// </summary>
        public (List<PolygonFiber> paths, List<List<List<ScaledPoint>>> good, List<List<List<ScaledPoint>>> error,
            List<List<List<ScaledPoint>>> grooveInsetPath) CalcInsetInners(
            List<List<List<ScaledPoint>>> outAreaIslandRest, int ewUM, int innerCount, List<List<ScaledPoint>> border,
            int minPerimeterLengthUM, int cutDistanceExtendedUM, int macroLayerIndex, long absoluteZUM,
            int minStraightSegmentLengthUM, List<MarkerPartData> markerPartDatas, SessionSet sessionSet)
        {
            return CalcInsetInners(outAreaIslandRest, ewUM, innerCount, border, minPerimeterLengthUM,
                                   cutDistanceExtendedUM, macroLayerIndex, absoluteZUM, minStraightSegmentLengthUM,
                                   markerPartDatas, sessionSet, false);
        }

        /// <summary>
        /// Delegates with no loop schedule.
        /// </summary>
        public (List<PolygonFiber>, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)
            CalcInsetInners(List<List<List<ScaledPoint>>> outAreaIslandRest, int ewUM, int innerCount,
                                   List<List<ScaledPoint>> border, int minPerimeterLengthUM, int cutDistanceExtendedUM,
                                   int macroLayerIndex, long absoluteZUM, int minStraightSegmentLengthUM,
                                   List<MarkerPartData> markerPartDatas, SessionSet sessionSet,
                                   bool evaluateMinimumOnJoinedPath)
        {
            return CalcInsetInners(outAreaIslandRest,
                                   ewUM,
                                   innerCount,
                                   border,
                                   minPerimeterLengthUM,
                                   cutDistanceExtendedUM,
                                   macroLayerIndex,
                                   absoluteZUM,
                                   minStraightSegmentLengthUM,
                                   markerPartDatas, 
                                   sessionSet, 
                                   evaluateMinimumOnJoinedPath, null);
        }

        /// <summary>
        /// innerCount is the largest positive loopIndex in the schedule, and 0 when the schedule is
        /// null or has no positive index. Indices 0, 2 and 1 give 2, while all zeros give 0. The
        /// schedule itself is passed on together with the count.
        /// </summary>
        public (List<PolygonFiber> paths, List<List<List<ScaledPoint>>> good, List<List<List<ScaledPoint>>> error, List<List<List<ScaledPoint>>> grooveInsetPath) CalcInsetInners(
            List<List<List<ScaledPoint>>> outAreaIslandRest, int ewUM,
            IReadOnlyList<(List<ScaledPoint> boundary, int loopIndex)>? loopSchedule, List<List<ScaledPoint>> border,
            int minPerimeterLengthUM, int cutDistanceExtendedUM, int macroLayerIndex, long absoluteZUM,
            int minStraightSegmentLengthUM, List<MarkerPartData> markerPartDatas, SessionSet sessionSet, bool evaluateMinimumOnJoinedPath)
        {
            var innerCount =
                loopSchedule is null
                    ? 0
                    : loopSchedule.Where(s => s.loopIndex > 0)
                                  .Select(s => s.loopIndex)
                                  .DefaultIfEmpty(0)
                                  .Max();
            return CalcInsetInners(outAreaIslandRest, ewUM, innerCount, border, minPerimeterLengthUM, cutDistanceExtendedUM,
                                   macroLayerIndex, absoluteZUM, minStraightSegmentLengthUM, markerPartDatas, sessionSet, evaluateMinimumOnJoinedPath, loopSchedule);
        }

        /// <summary>
        /// Returns the holes of region (every contour after the first) for which some schedule
        /// boundary satisfies PointInPath or InPath. An empty region or a null schedule gives an
        /// empty list, not null.
        /// </summary>
        internal static List<List<ScaledPoint>> GetInnerContoursForSchedule(
           List<List<ScaledPoint>> region,
           IReadOnlyList<(List<ScaledPoint> boundary, int loopIndex)>? loopSchedule,
           int boundaryLevel)
        {
            if (!region.TrueAny() || loopSchedule is null)
            {
                return new List<List<ScaledPoint>>();
            }
            return region
                   .Skip(1)
                   .Where(r => loopSchedule.Any(s => r.PointInPath(s.boundary) || r.InPath(s.boundary)))
                   .ToList();
        }

        /// <summary>
        /// Symmetric check: true when either contour is InPath of the other, and false when either
        /// one is empty.
        /// </summary>
        private static bool ExtendedContoursEquivalent(List<ScaledPoint>? a, List<ScaledPoint>? b)
        {
            if (!a.TrueAny() || !b.TrueAny())
            {
                return false;
            }
            if (a.InPath(b))
            {
                return true;
            }
            return b.InPath(a);
        }

        /// <summary>
        /// Second diagnostic overload. Its calls are removed under the same ConditionalAttribute
        /// rule unless SLICING_DIAGNOSTICS is defined.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        private static void OutputAreaIslands(string title,
                                              int count,
                                              long absoluteZUM,
                                              int cutDistanceUMExtended,
                                              List<List<ScaledPoint>> outAreaIslandRest,
                                              List<List<InsetFArea>> result,
                                              List<List<List<ScaledPoint>>> groove,
                                              FiberPerimeterGenerationStatus? status = null)
        {
        }

        /// <summary>
        /// Bundles the per-layer inputs for GeneratePolygonByTree. Being a struct, it is copied
        /// when passed by value, so property changes made by a callee don't reach the caller's
        /// copy.
        /// </summary>
        public struct GeneratePolygonByTreeContainer
        {
            /// <summary>
            /// Trees that GeneratePolygonByTree iterates, one fixed and optimized path set per
            /// tree.
            /// </summary>
            public FiberContourTreeCollection FiberContourTrees { get; set; }

            /// <summary>
            /// Passed to FixAllPath, to the optimizer and to ProcessNotLongEnoughPaths.
            /// </summary>
            public int LengthOfCutExtended { get; set; }

            /// <summary>
            /// Used by the optimizer, by path-to-fiber conversion and by SortOuterPath.
            /// </summary>
            public long AbsoluteZUM { get; set; }

            /// <summary>
            /// Only passed to FixAllPath.
            /// </summary>
            public int MinPerimeterLength { get; set; }

            /// <summary>
            /// Only passed to the optimizer.
            /// </summary>
            public int LayerIndex { get; set; }

            /// <summary>
            /// Passed to FixAllPath and used as the width for centerline calculation in PathFiber.
            /// </summary>
            public int EWUM { get; set; }

            /// <summary>
            /// Passed to the optimizer and to every CheckSelectedPath call.
            /// </summary>
            public bool EvaluateMinimumOnJoinedPath { get; set; }

            /// <summary>
            /// Passed to the optimizer, to CheckSelectedPath and, as the contour for coverage, to
            /// ShouldKeepPath.
            /// </summary>
            public List<List<ScaledPoint>> BoundaryIsland { get; set; }
        }
    }
}
