/*
 * Generates successive inward wall loops (insets) for an area made of outlines. For each loop it
 * yields the segment chains of every island's first outline and of its remaining outlines. It also
 * returns the area left after the last loop and the narrow regions the walls do not reach.
 * GenerateInsets drives the loop: each pass replaces the current islands with the results of
 * GetInsetIslands or ApplyClassicInternalInsetOpening, so islands flow from one loop into the
 * next. GenerateInsetsWithContourSimplification first runs it on a simplified copy of the area,
 * then validates, patches and re-checks that result against the original, and otherwise falls back
 * to the unsimplified area. The static helpers build wall bands from the segments and measure how
 * much of the source they and the islands leave uncovered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>
    /// Has no mutable fields, so each call depends only on its arguments.
    /// </summary>
    public class InsetPlasticHelper
    {
        private const double GapWidthRatio = 4D / 10;

        private const int GapMargin = 10;

        public virtual (List<List<List<ScaledPoint>>> insetIslands, List<List<List<Segment>>> outList1, List<List<List<Segment>>> outList2, List<List<List<ScaledPoint>>> innerIslands) GenerateInsetsWithContourSimplification(
            int ewUM,
            int loops,
            List<List<ScaledPoint>> area,
            out bool usedSimplifiedInput,
            bool doOffsetRound,
            bool doClean,
            bool firstLoopGap = true,
            bool preserveEmptyLevels = false,
            bool useClassicInternalWallOpening = false,
            bool firstLoopIsExternal = true,
            bool collectTrailingGap = false
        )
        {
            // Set up front so every fallback path reports false; only an accepted simplified
            // result sets it to true.
            usedSimplifiedInput = false;

            List<List<ScaledPoint>> normalisedArea = null;
            // When the simplification call returns false, normalisedArea is ignored and the
            // original area is inset directly.
            if (!Holder1862.TryCreateSimplifiedPolygon(area, ref normalisedArea))
            {
                return GenerateInsets(
                    ewUM,
                    loops,
                    area,
                    doOffsetRound,
                    doClean,
                    firstLoopGap,
                    preserveEmptyLevels,
                    useClassicInternalWallOpening,
                    firstLoopIsExternal,
                    collectTrailingGap
                );
            }

            // Exceptions from the simplified run, the checks or the restoration never surface;
            // they lead to a plain run on the original area, and only that run can throw.
            try
            {
                var primary = GenerateInsets(
                    ewUM,
                    loops,
                    normalisedArea,
                    doOffsetRound,
                    doClean,
                    firstLoopGap,
                    preserveEmptyLevels,
                    useClassicInternalWallOpening,
                    firstLoopIsExternal,
                    collectTrailingGap
                );

                // The checks compare against the original area rather than the simplified one, so
                // islands that stray from the real outline reject the shortcut.
                if (!HasExpectedInsetGeometry(primary, loops, preserveEmptyLevels, area))
                {
                    return GenerateInsets(
                        ewUM,
                        loops,
                        area,
                        doOffsetRound,
                        doClean,
                        firstLoopGap,
                        preserveEmptyLevels,
                        useClassicInternalWallOpening,
                        firstLoopIsExternal,
                        collectTrailingGap
                    );
                }

                // Source area that the simplified walls and islands miss is folded back into
                // insetIslands before the coverage test, so later fills still reach it.
                primary = RestoreOriginalPerimeterGeometry(primary, ewUM, area);
                // Second gate: after restoration, the wall bands plus the islands must leave no
                // part of the original area uncovered.
                if (!HasUsablePerimeterGeometry(primary, ewUM, area))
                {
                    return GenerateInsets(
                        ewUM,
                        loops,
                        area,
                        doOffsetRound,
                        doClean,
                        firstLoopGap,
                        preserveEmptyLevels,
                        useClassicInternalWallOpening,
                        firstLoopIsExternal,
                        collectTrailingGap
                    );
                }

                usedSimplifiedInput = true;

                return primary;
            }
            catch
            {
                return GenerateInsets(
                    ewUM,
                    loops,
                    area,
                    doOffsetRound,
                    doClean,
                    firstLoopGap,
                    preserveEmptyLevels,
                    useClassicInternalWallOpening,
                    firstLoopIsExternal,
                    collectTrailingGap
                );
            }
        }

        /// <summary>
        /// Runs `loops` passes, insetting every current island once per pass. The returned
        /// insetIslands are whatever remains inside the last pass. Example: a hole-free square
        /// gives an empty tmp2 on every pass, so outList2 stays empty unless preserveEmptyLevels is
        /// set. If the square closes after two of three loops, the third outList1 level is also
        /// dropped.
        /// </summary>
        public virtual (List<List<List<ScaledPoint>>> insetIslands, List<List<List<Segment>>> outList1, List<List<List<Segment>>> outList2, List<List<List<ScaledPoint>>> innerIslands) GenerateInsets(
            int ewUM,
            int loops,
            List<List<ScaledPoint>> area,
            bool doOffsetRound,
            bool doClean,
            bool firstLoopGap = true,
            bool preserveEmptyLevels = false,
            bool useClassicInternalWallOpening = false,
            bool firstLoopIsExternal = true,
            bool collectTrailingGap = false
        )
        {
            // An area with no outlines yields four empty lists rather than nulls.
            if (!area.TrueAny())
            {
                return (new List<List<List<ScaledPoint>>>(), new List<List<List<Segment>>>(), new List<List<List<Segment>>>(), new List<List<List<ScaledPoint>>>());
            }

            // The deep copy keeps the caller's outlines apart from the working islands, which are
            // replaced through ref on every pass.
            var workingArea = SingletonHolder5336.DeepCopy(area);

            // Starts with the whole area as a single island; an island is a list of outlines.
            List<List<List<ScaledPoint>>> insetIslands = new() { workingArea };
            List<List<List<ScaledPoint>>> innerIslands = new();
            List<List<List<Segment>>> outList1 = new();
            List<List<List<Segment>>> outList2 = new();

            for (var i = 0; i < loops; i++)
            {
                var tmp1 = new List<List<Segment>>();
                var tmp2 = new List<List<Segment>>();
                var nextInsetIslands = new List<List<List<ScaledPoint>>>();

                foreach (var old in insetIslands)
                {
                    // Wrapped as a one-island list because the helpers take and replace a list of
                    // islands by ref. After the call, profile holds this island's next, smaller
                    // islands.
                    var profile = new List<List<List<ScaledPoint>>>() { old };

                    (List<List<InsetP>> insets, List<List<List<ScaledPoint>>> extraInsets) clipData;
                    // Classic opening runs on every loop when the first loop is not external, and
                    // otherwise from the second loop on. The first external loop keeps the plain
                    // half-width inset.
                    if (useClassicInternalWallOpening && (!firstLoopIsExternal || i > 0))
                    {
                        // doClean selects a constant clean distance; otherwise 0 is passed.
                        clipData = ApplyClassicInternalInsetOpening(
                            ref profile,
                            ewUM,
                            doClean ? ConstantProvider.GetConstant(2) : 0,
                            doOffsetRound
                        );
                    }
                    else
                    {
                        clipData = GetInsetIslands(
                            ref profile,
                            ewUM,
                            doClean ? ConstantProvider.GetConstant(2) : 0,
                            doOffsetRound
                        );
                    }

                    var union = clipData.insets;
                    var innerExyraInsets = clipData.extraInsets;

                    // An island that closed up leaves profile empty and simply drops out of the
                    // next loop.
                    if (profile.TrueAny())
                    {
                        nextInsetIslands.AddRange(profile);
                    }

                    // With firstLoopGap false, gaps from the first loop are discarded; later loops
                    // always contribute theirs.
                    if (firstLoopGap || i > 0)
                    {
                        innerIslands.AddRange(innerExyraInsets);
                    }

                    if (union.TrueAny())
                    {
                        // Index 0 of each inset group becomes segments for outList1, and indices 1
                        // and up go to outList2. Groups whose conversion yields no segments are
                        // dropped.
                        var lst = union
                            .Select(a =>
                            {
                                var first = a[0];
                                // Copied to a local because ToSegments takes its argument by ref.
                                return Holder2042.ToSegments(ref first);
                            })
                            .Where(a => a.TrueAny())
                            .ToList();

                        var merged = new List<List<Segment>>();
                        foreach (var inner in union)
                        {
                            if (inner.Count > 1)
                            {
                                var add =
                                    inner
                                        .Skip(1)
                                        .Select(a => Holder2042.ToSegments(ref a))
                                        .Where(a => a.TrueAny())
                                        .ToList();
                                merged.AddRange(add);
                            }
                        }

                        if (lst.Count > 0)
                        {
                            tmp1.AddRange(lst);
                        }

                        if (merged.Count > 0)
                        {
                            tmp2.AddRange(merged);
                        }
                    }
                }

                // Swapped only after every island of this pass is processed, so the foreach never
                // sees islands made in the same pass.
                insetIslands = nextInsetIslands;

                // Empty levels are skipped by default, so list index equals loop number only when
                // preserveEmptyLevels is set or no level came out empty.
                if (preserveEmptyLevels || tmp1.Count > 0)
                {
                    outList1.Add(tmp1);
                }

                if (preserveEmptyLevels || tmp2.Count > 0)
                {
                    outList2.Add(tmp2);
                }
            }

            // One extra classic pass on the leftover islands collects the gaps the next wall would
            // leave. Its insets and next islands are thrown away, and insetIslands stays
            // unchanged.
            if (useClassicInternalWallOpening && collectTrailingGap)
            {
                foreach (var tailIsland in insetIslands)
                {
                    var tailProfile = new List<List<List<ScaledPoint>>>() { tailIsland };
                    var classicInnerIslands = ApplyClassicInternalInsetOpening(
                        ref tailProfile,
                        ewUM,
                        doClean ? ConstantProvider.GetConstant(2) : 0,
                        doOffsetRound
                    ).extraInsets;

                    if (classicInnerIslands.TrueAny())
                    {
                        innerIslands.AddRange(classicInnerIslands);
                    }
                }
            }

            return (insetIslands, outList1, outList2, innerIslands);
        }

        /// <summary>
        /// Accepts a simplified-input result only when four conditions hold. All four lists must
        /// exist, and each segment list must have exactly `loops` levels when preserveEmptyLevels
        /// is set. Every island and chain must be well formed. The islands must give an empty
        /// result from the boolean call against the original source.
        /// </summary>
        private static bool HasExpectedInsetGeometry(
            (List<List<List<ScaledPoint>>> insetIslands,
            List<List<List<Segment>>> outList1,
            List<List<List<Segment>>> outList2,
            List<List<List<ScaledPoint>>> innerIslands) result,
            int loops,
            bool preserveEmptyLevels,
            List<List<ScaledPoint>> source
        )
        {
            if (result.insetIslands == null || result.outList1 == null || result.outList2 == null || result.innerIslands == null)
            {
                return false;
            }

            if (preserveEmptyLevels)
            {
                if (result.outList1.Count != loops || result.outList2.Count != loops)
                {
                    return false;
                }
            }

            if (!AreValidIslands(result.insetIslands)
                || !AreValidIslands(result.innerIslands)
                || !AreValidSegmentGroups(result.outList1)
                || !AreValidSegmentGroups(result.outList2))
            {
                return false;
            }

            // Inset and gap islands are tested together; an empty combined set passes.
            var islands = result.insetIslands.Concat(result.innerIslands).ToList();
            if (islands.TrueAny())
            {
                // Islands go first and the untouched source second; any non-empty remainder fails
                // the check.
                return !Holder1952.ApplyBooleanArea(
                    islands,
                    new List<List<List<ScaledPoint>>> { source },
                    0,
                    true,
                    true
                ).TrueAny();
            }

            return true;
        }

        /// <summary>
        /// An island passes only if it has outlines and each outline is non-null with at least a
        /// fixed minimum number of points.
        /// </summary>
        private static bool AreValidIslands(IEnumerable<List<List<ScaledPoint>>> islands) =>
            islands.All(island =>
                island.TrueAny()
                && island.All(outline => outline != null && outline.Count >= ConstantProvider.GetConstant(8)));

        /// <summary>
        /// A level may be empty, but each chain in it must be non-empty, connected and chain into
        /// at least the same minimum number of points.
        /// </summary>
        private static bool AreValidSegmentGroups(IEnumerable<List<List<Segment>>> groups) =>
            groups.All(group =>
                group != null
                && group.All(segments =>
                {
                    if (!segments.TrueAny() || !Holder1832.IsConnected(segments))
                    {
                        return false;
                    }

                    var points = SingletonHolder1465.ChainPoints(segments);
                    return points != null && points.Count >= ConstantProvider.GetConstant(8);
                }));

        /// <summary>
        /// Returns result unchanged when the source is fully covered. Otherwise the uncovered parts
        /// of the source join insetIslands, while the segment lists and gap islands stay as they
        /// were.
        /// </summary>
        private static (List<List<List<ScaledPoint>>> insetIslands,
            List<List<List<Segment>>> outList1,
            List<List<List<Segment>>> outList2,
            List<List<List<ScaledPoint>>> innerIslands) RestoreOriginalPerimeterGeometry(
            (List<List<List<ScaledPoint>>> insetIslands,
            List<List<List<Segment>>> outList1,
            List<List<List<Segment>>> outList2,
            List<List<List<ScaledPoint>>> innerIslands) result,
            int ewUM,
            List<List<ScaledPoint>> source
        )
        {
            // Covered area is the wall bands from both segment lists, clipped to the source,
            // united with the inset and gap islands.
            var coveredArea = Holder1632.UnionAreas(
                BuildPerimeterPolygons(result.outList1, result.outList2, ewUM, source),
                result.insetIslands.Concat(result.innerIslands).ToList(),
                true
            );
            // Works on a deep copy of the source so the boolean call gets its own outlines.
            var restoredInnerIslands = Holder1952.ApplyBooleanArea(
                new List<List<List<ScaledPoint>>> { SingletonHolder5336.DeepCopy(source) },
                coveredArea,
                0,
                true,
                true
            );

            if (!restoredInnerIslands.TrueAny())
            {
                return result;
            }

            // A union with the existing islands lets overlapping pieces form single islands; with
            // no existing islands, the restored parts are used alone.
            return (
                result.insetIslands.TrueAny()
                    ? Holder0132.UnionAll(result.insetIslands.Concat(restoredInnerIslands).ToList())
                    : restoredInnerIslands,
                result.outList1,
                result.outList2,
                result.innerIslands
            );
        }

        /// <summary>
        /// Builds the covered area the same way as RestoreOriginalPerimeterGeometry; the result is
        /// usable only if none of the source is left outside it.
        /// </summary>
        private static bool HasUsablePerimeterGeometry(
            (List<List<List<ScaledPoint>>> insetIslands,
            List<List<List<Segment>>> outList1,
            List<List<List<Segment>>> outList2,
            List<List<List<ScaledPoint>>> innerIslands) result,
            int ewUM,
            List<List<ScaledPoint>> source
        )
        {
            var coveredArea = Holder1632.UnionAreas(
                BuildPerimeterPolygons(result.outList1, result.outList2, ewUM, source),
                result.insetIslands.Concat(result.innerIslands).ToList(),
                true
            );
            var uncoveredArea = Holder1952.ApplyBooleanArea(
                new List<List<List<ScaledPoint>>> { SingletonHolder5336.DeepCopy(source) },
                coveredArea,
                0,
                true,
                true
            );

            return !uncoveredArea.TrueAny();
        }

        /// <summary>
        /// Flattens both segment lists, skipping null levels and empty chains, and turns the chains
        /// into polygons of width ewum clipped to area. When no polygons come out, it returns an
        /// empty list.
        /// </summary>
        private static List<List<List<ScaledPoint>>> BuildPerimeterPolygons(
            IEnumerable<List<List<Segment>>> a,
            IEnumerable<List<List<Segment>>> b,
            int ewum,
            List<List<ScaledPoint>> area)
        {
            var polygons = Holder1532.BuildPolygons(
                a.Concat(b).Where(seg => seg != null).SelectMany(o => o).Where(seg => seg.TrueAny()).ToList(),
                ewum,
                false,
                true,
                StringTable.GetFormatString(9844),
                ConstantProvider.NumericConstants(2)
            );

            if (!polygons.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            return Holder1972.IntersectArea(polygons, new List<List<List<ScaledPoint>>> { area });
        }

        /// <summary>
        /// Insets each island by a morphological opening so that parts too narrow for a wall plus a
        /// gap vanish instead of yielding thin loops. Wall paths go into the inset list, uncovered
        /// parts of the island become gap islands, and the walls' inner edges replace the caller's
        /// islands.
        /// </summary>
        private (List<List<InsetP>> insets, List<List<List<ScaledPoint>>> extraInsets) ApplyClassicInternalInsetOpening(ref List<List<List<ScaledPoint>>> loop,
            int ewUM, int cleanDistance, bool doOffsetRound)
        {
            var res = new List<List<InsetP>>();
            // Gap width scales with ewUM but is never below 1.
            var gapWidth = Math.Max(1L, (long)Math.Round(ewUM * ConstantProvider.NumericConstants(55)));
            // Integer halves: ewUM = 401 gives halfWidth 200.
            var halfWidth = (long)ewUM / 2;
            var halfGap = gapWidth / 2;
            var innerIslands = new List<List<List<ScaledPoint>>>();
            var resIsland = new List<List<List<ScaledPoint>>>();

            foreach (var t in loop)
            {
                // Shrinking by halfWidth + halfGap and growing back by halfGap removes parts
                // narrower than about twice that first distance. What remains sits halfWidth
                // inside the outline as the wall path. With halfWidth 200 and a gapWidth of 100,
                // the outline moves in 250 and then out 50.
                var shrunk = doOffsetRound
                    ? Holder1232.ClipperOffset(t, -(halfWidth + halfGap), cleanDistance, true)
                    : Holder1982.ClipperMarlinOffset(t, -(halfWidth + halfGap), cleanDistance, true);
                var opened = doOffsetRound
                    ? Holder1232.ClipperOffset(shrunk, halfGap, cleanDistance, true)
                    : Holder1982.ClipperMarlinOffset(shrunk, halfGap, cleanDistance, true);

                var openedIslands = SingletonHolder2865.ClipperClean(opened);
                if (openedIslands.TrueAny())
                {
                    res.AddRange(SeparateIslands(openedIslands));
                }

                // Growing the path back out by halfWidth plus a constant margin approximates the
                // band this wall covers; island area outside it becomes a gap island.
                var grown = doOffsetRound
                    ? Holder1232.ClipperOffset(opened, halfWidth + ConstantProvider.GetConstant(2), cleanDistance, true)
                    : Holder1982.ClipperMarlinOffset(opened, halfWidth + ConstantProvider.GetConstant(2), cleanDistance, true);
                var gaps = Holder1162.ClippingOperationDifference(t, grown, cleanDistance, true, true);
                if (gaps.TrueAny())
                {
                    innerIslands.AddRange(gaps);
                }

                // The wall's inner edge, halfWidth inside the path, becomes the island for the
                // next loop.
                var next = doOffsetRound
                    ? Holder1232.ClipperOffset(opened, -halfWidth, cleanDistance, true)
                    : Holder1982.ClipperMarlinOffset(opened, -halfWidth, cleanDistance, true);
                if (next.TrueAny())
                {
                    resIsland.AddRange(SingletonHolder2865.ClipperClean(next));
                }
            }

            // Replaces the caller's island list with the next islands, as the ref overload of
            // GetInsetIslands does.
            loop = resIsland;

            return (res, innerIslands);
        }

        /// <summary>
        /// Insets one island (its outlines) by half of ewum to get the wall path, then offsets that
        /// path out and in by half of ewum. The inward result, simplified and cleaned, is the next
        /// island. The original outline minus the outward result gives the gap regions. A null or
        /// empty outline list returns three nulls.
        /// </summary>
        public (List<List<InsetP>> insets, List<List<List<ScaledPoint>>> nextIslands, List<List<List<ScaledPoint>>> extraInsets)
            GetInsetIslands(List<List<ScaledPoint>> areaOutline, int ewum, int cleanDistance, bool doOffsetRound)
        {
            if (areaOutline == null || areaOutline.Count == 0)
            {
                return (null, null, null);
            }

            var res = new List<List<InsetP>>(); // all the points on opposite ends of two islands
            // -ewum / 2 negates before dividing, and C# division truncates toward zero, so ewum =
            // 401 gives -200, the same as -(ewum / 2).
            var islandOutline = doOffsetRound
                ? Holder1232.ClipperOffset(areaOutline, -ewum / 2, cleanDistance, false)
                : Holder1982.ClipperMarlinOffset(areaOutline, -ewum / 2, cleanDistance, false); // inset outline to find island topologies
            var isl = SingletonHolder2865.ClipperClean(islandOutline);
            var insets = SeparateIslands(isl);
            res.AddRange(insets);

            // Both offsets start from the uncleaned islandOutline, not from the cleaned islands in
            // isl.
            var positiveOffset = doOffsetRound
                ? Holder1232.ClipperOffset(islandOutline, ewum / 2, cleanDistance, false)
                : Holder1982.ClipperMarlinOffset(islandOutline, ewum / 2, cleanDistance, false);
            var negativeOffset = doOffsetRound
                ? Holder1232.ClipperOffset(islandOutline, -ewum / 2, cleanDistance, false)
                : Holder1982.ClipperMarlinOffset(islandOutline, -ewum / 2, cleanDistance, false);

            var islNic = SingletonHolder2865.ClipperClean(Holder2002.Simplify(
                negativeOffset,
                cleanDistance,
                false,
                ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195)
            ));

            var islLin = SingletonHolder2865.ClipperClean(positiveOffset);

            // Uses the constant clean distance whatever cleanDistance is, unlike the offsets
            // above.
            var resExtra = Holder2012.ClippingOperationDifference(areaOutline, islLin, ConstantProvider.GetConstant(2), true);

            return (res, islNic, resExtra);
        }

        /// <summary>
        /// Runs the single-island overload on each island, gathers all inset groups, replaces
        /// areaIslands with every next island and returns the gap regions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public (List<List<InsetP>> insets, List<List<List<ScaledPoint>>> extraInsets) GetInsetIslands(
            ref List<List<List<ScaledPoint>>> areaIslands,
            int ewum,
            int cleanDistance,
            bool doOffsetRound)
        {
            var outside = new List<List<List<ScaledPoint>>>();
            var inside = new List<List<List<ScaledPoint>>>();
            var res = new List<List<InsetP>>(); // all the points on opposite ends of two islands

            foreach (var island in areaIslands)
            {
                var (list, list2, list3) = GetInsetIslands(island, ewum, cleanDistance, doOffsetRound);
                res.AddRange(list);
                if (list2.TrueAny())
                {
                    inside.AddRange(list2);
                }

                if (list3.TrueAny())
                {
                    outside.AddRange(list3);
                }
            }

            areaIslands = inside;
            return (res, outside);
        }

        /// <summary>
        /// Maps each island to one InsetP per outline, in outline order, storing the outline as a
        /// polyline. GenerateInsets relies on this order when it treats index 0 apart from the
        /// rest.
        /// </summary>
        private IEnumerable<List<InsetP>> SeparateIslands(
            IEnumerable<List<List<ScaledPoint>>> areaIslands) =>
            areaIslands
                .Select(i => i.Select(o =>
                {
                    // Each InsetP starts as default and gets its outline through SetOutline by
                    // ref.
                    var inset = default(InsetP);
                    Holder2052.SetOutline(ref inset, Holder0262.ToPolyline(o, true, ConstantProvider.NumericConstants(2)));
                    return inset;
                }).ToList())
                .ToList();
    }
}
