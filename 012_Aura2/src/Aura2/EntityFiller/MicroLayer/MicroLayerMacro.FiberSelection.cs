/*
 * Decides, for one layer, which fibers to lay over a batch of fill patches and which areas that
 * batch carries. BuildLayerResult gathers the patch areas and asks SelectOverlappingFibers for
 * mutually non-overlapping fibers that together cover every patch contour. It falls back to
 * MergeLayerSets when no such set exists, when the combined areas leave the read surface, or when
 * fiber volumes cut into fiber-bearing regions outside the batch. SelectOverlappingFibers runs a
 * backtracking search through TryAssignCover, then adds any leftover fiber that clashes with none
 * already chosen. ExtractFiberLayers caches a fiber's polygons on the fiber, so later overlap
 * tests reuse that shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller.MicroLayer;

public partial class MicroLayerMacro : MicroLayerBase
{
    /// <summary>
    /// currentPatchIndices must hold at least one entry, since the slice core is built from the
    /// first one, and every entry must index both groups and results.
    /// </summary>
    private FillBatch BuildLayerResult(LayerContext context, IReadOnlyList<FiberGroup> groups,
        IReadOnlyList<FillResult> results, IReadOnlyList<int> currentPatchIndices, SurfaceGeometryD read,
        int layerIndex)
    {
        var patchCoords = new List<List<List<ScaledPoint>>>();
        var patchChoiceOptions = new List<(List<ScaledPoint> contour, int wasteCleared)>();
        var totalWasteCleared = 0;
        foreach (var patchIndex in currentPatchIndices)
        {
            var result = results[patchIndex];
            patchCoords = patchCoords.Concat(result.Areas).ToList();
            patchChoiceOptions.Add((groups[patchIndex].Contour, result.Region.WasteCleared));
            // Keeps the largest value, not a sum: patches clearing 3 and 5 give 5.
            totalWasteCleared = Math.Max(totalWasteCleared, result.Region.WasteCleared);
        }

        var value = new MicroLayerSliceCore(this, context, groups[currentPatchIndices[0]].SliceData);
        value.PatchAreas = SurfaceConverter.ToSurface(patchCoords);
        // Each patch is offered to ApplyPatchChoices as its contour paired with its own
        // cleared-waste count.
        ApplyPatchChoices(value, value.Parameters, patchChoiceOptions, layerIndex);

        var contours = currentPatchIndices.Select(x => groups[x].Contour).ToList();
        var availableFibers = SelectOverlappingFibers(value.Fibers, contours, value.ErrorOffset);
        // When no fiber set covers all contours, the batch is returned as a plain merge of rear
        // areas with no fibers.
        if (!availableFibers.TrueAny())
        {
            return MergeLayerSets(results, currentPatchIndices, totalWasteCleared);
        }

        var fibersVolumeAreas = availableFibers.SelectMany(x => ExtractFiberLayers(x, value.ErrorOffset)).ToList();
        // An empty list is kept as is rather than passed to Union.
        fibersVolumeAreas = fibersVolumeAreas.TrueAny()
            ? Holder0132.Union(fibersVolumeAreas)
            : new List<List<List<ScaledPoint>>>();

        // The batch falls back to a plain merge if patch areas plus fiber volumes are not inside
        // read, or if the volumes intersect a fiber-bearing region outside this batch.
        if (!patchCoords.Concat(fibersVolumeAreas).ToList().IsContainedIn(read)
            || HasUnsupportedLayers(fibersVolumeAreas, results, currentPatchIndices))
        {
            return MergeLayerSets(results, currentPatchIndices, totalWasteCleared);
        }

        var rearRegions = SingletonHolder5622.Merge(value.OuterAreas);
        var stencilAreas = new List<List<List<ScaledPoint>>>();
        var triggerAreas = new List<List<List<ScaledPoint>>>();
        foreach (var index in currentPatchIndices)
        {
            // A patch holding a chosen fiber wholly inside its contour contributes its full Areas
            // to stencil and trigger areas. Any other patch contributes only its RearAreas, to
            // rear and stencil areas.
            if (availableFibers.Any(x => x.IsCompletelyInsideOf(groups[index].Contour)))
            {
                stencilAreas = stencilAreas.Concat(results[index].Areas).ToList();
                triggerAreas = triggerAreas.Concat(results[index].Areas).ToList();
            }
            else
            {
                rearRegions = rearRegions.Concat(results[index].RearAreas).ToList();
                stencilAreas = stencilAreas.Concat(results[index].RearAreas).ToList();
            }
        }

        stencilAreas = stencilAreas.Concat(fibersVolumeAreas).ToList();

        return new FillBatch
        {
            fibers = availableFibers,
            fibersVolumeAreas = fibersVolumeAreas,
            rearRegions = rearRegions,
            stencilAreas = stencilAreas,
            triggerAreas = triggerAreas,
            maxWasteCleared = totalWasteCleared
        };
    }

    internal static List<PolygonFiber> SelectOverlappingFibers(IReadOnlyList<PolygonFiber> fibersToResolve,
        IReadOnlyList<List<ScaledPoint>> availablePatches, long errorOffset = 0)
    {
        if (fibersToResolve == null! || availablePatches == null! || fibersToResolve.Count == 0 ||
            availablePatches.Count == 0)
        {
            return new List<PolygonFiber>();
        }

        // Fibers covering no patch, or reporting a patch index out of range, are dropped. The rest
        // are sorted by how many patches they cover, most first, with ties kept in input order.
        // This order decides which option TryAssignCover tries first.
        var fibersWithPolygons = fibersToResolve
            .Select((fiber, index) => new IndexedFiber(fiber, index, availablePatches, errorOffset))
            .Where(row => row.CoveredPatches.Count > 0 && row.CoveredPatches.All(x => x < availablePatches.Count))
            .OrderByDescending(row => row.CoveredPatches.Count)
            .ThenBy(row => row.Index)
            .ToList();

        if (fibersWithPolygons.Count == 0)
        {
            return new List<PolygonFiber>();
        }

        // Symmetric matrix. The diagonal stays false and is never read, because a fiber is only
        // tested against other, already chosen fibers.
        var overlappingFibers = new bool[fibersWithPolygons.Count, fibersWithPolygons.Count];
        for (var i = 0; i < fibersWithPolygons.Count; i++)
        {
            for (var j = i + 1; j < fibersWithPolygons.Count; j++)
            {
                var fibersAreOverlapping = ArePolygonsOverlapping(fibersWithPolygons[i].Fiber,
                    fibersWithPolygons[j].Fiber, errorOffset);
                overlappingFibers[i, j] = fibersAreOverlapping;
                overlappingFibers[j, i] = fibersAreOverlapping;
            }
        }

        var workingUpon = new bool[fibersWithPolygons.Count];
        var inFavorsOf = new bool[availablePatches.Count];
        // Without a full cover the result is empty, even if some fibers would fit on their own.
        var hasSolution = TryAssignCover(fibersWithPolygons, overlappingFibers, workingUpon, inFavorsOf);
        if (!hasSolution)
        {
            return new List<PolygonFiber>();
        }

        // Greedy fill in sorted order. Each addition is written to workingUpon at once, so later
        // candidates are also tested against fibers added in this pass.
        for (var i = 0; i < fibersWithPolygons.Count; i++)
        {
            if (workingUpon[i])
            {
                continue;
            }

            if (!Enumerable.Range(0, fibersWithPolygons.Count).Any(x => workingUpon[x] && overlappingFibers[i, x]))
            {
                workingUpon[i] = true;
            }
        }

        return Enumerable.Range(0, fibersWithPolygons.Count)
            .Where(x => workingUpon[x])
            .Select(x => fibersWithPolygons[x].Fiber)
            .ToList();
    }

    /// <summary>
    /// Backtracking cover search over patches. workingUpon and inFavorsOf are shared across
    /// recursion and restored on failure, so on success they hold the chosen fibers. Example: fiber
    /// A covers patches {0,1}, B covers {0}, C covers {1}, and B overlaps C. Patch 0 has options A
    /// and B, and patch 1 has A and C. On the tie patch 0 is picked and A is tried first. That
    /// covers both patches, so the next call returns true.
    /// </summary>
    private static bool TryAssignCover(IReadOnlyList<IndexedFiber> sortedPatchFiberOptions,
        bool[,] doesFiberOverlap, bool[] workingUpon, bool[] inFavorsOf)
    {
        if (inFavorsOf.All(x => x))
        {
            return true;
        }

        List<int>? bestOptions = null;
        for (var i = 0; i < inFavorsOf.Length; i++)
        {
            if (inFavorsOf[i])
            {
                continue;
            }

            // Candidates for patch i are unchosen fibers that cover it and overlap no chosen
            // fiber.
            var optionsThatFit = Enumerable.Range(0, sortedPatchFiberOptions.Count)
                .Where(x => !workingUpon[x]
                            && sortedPatchFiberOptions[x].CoveredPatches.Contains(i)
                            && !Enumerable.Range(0, sortedPatchFiberOptions.Count)
                                .Any(y => workingUpon[y] && doesFiberOverlap[x, y]))
                .ToList();

            // One uncovered patch with no candidate ends this branch at once.
            if (optionsThatFit.Count == 0)
            {
                return false;
            }

            // The patch with the fewest candidates is branched on. With a strict comparison, ties
            // keep the earliest patch.
            if (bestOptions == null || optionsThatFit.Count < bestOptions.Count)
            {
                bestOptions = optionsThatFit;
            }
        }

        foreach (var index in bestOptions!)
        {
            // A fiber may cover patches that are already covered, so the whole array is
            // snapshotted and restored rather than unmarking its patches one by one.
            var temp = inFavorsOf.ToArray();
            workingUpon[index] = true;
            foreach (var patchIndex in sortedPatchFiberOptions[index].CoveredPatches)
            {
                inFavorsOf[patchIndex] = true;
            }

            if (TryAssignCover(sortedPatchFiberOptions, doesFiberOverlap, workingUpon, inFavorsOf))
            {
                return true;
            }

            workingUpon[index] = false;
            Array.Copy(temp, inFavorsOf, inFavorsOf.Length);
        }

        return false;
    }

    private static bool ArePolygonsOverlapping(PolygonFiber fiber, PolygonFiber otherFiber, long errorOffset)
    {
        var theseRegions = ExtractFiberLayers(fiber, errorOffset);
        var thoseRegions = ExtractFiberLayers(otherFiber, errorOffset);
        // A fiber with no extractable shape is treated as overlapping nothing.
        if (!theseRegions.TrueAny() || !thoseRegions.TrueAny())
        {
            return false;
        }

        return Holder1972.IntersectArea(theseRegions, thoseRegions).TrueAny();
    }

    private static List<List<List<ScaledPoint>>> ExtractFiberLayers(PolygonFiber? fiber, long errorOffset)
    {
        // Once set, the cached polygons are returned whatever errorOffset is passed.
        if (fiber?.Polygons != null)
        {
            return fiber.Polygons;
        }

        if (fiber != null && fiber.Segments.TrueAny() && errorOffset > 0)
        {
            // Segments are turned into polygons only when errorOffset is positive, and the result
            // is stored on the fiber.
            fiber.Polygons = Holder1522.WriteSegmentsOutput(fiber.Segments, errorOffset);
            return fiber.Polygons;
        }

        // Otherwise the raw coordinates form a single contour, or the result is empty.
        return fiber != null && fiber.Coords.TrueAny()
            ? [fiber.Coords]
            : [];
    }

    private static bool HasUnsupportedLayers(List<List<List<ScaledPoint>>> targetRegions,
        IReadOnlyList<FillResult> regions, IReadOnlyList<int> targetIndices)
    {
        if (!targetRegions.TrueAny())
        {
            return false;
        }

        var indices = targetIndices.ToHashSet();
        for (var i = 0; i < regions.Count; i++)
        {
            if (indices.Contains(i))
            {
                continue;
            }

            var region = regions[i];
            // Only regions whose fiber already has populated polygons are checked.
            if (region == null || region.Fiber?.Polygons.TrueAny() != true)
            {
                continue;
            }

            if (Holder1972.IntersectArea(targetRegions, region.Region.Areas).TrueAny())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Fallback batch without fibers, fiber volumes or trigger areas. Both lists gather each listed
    /// region's RearAreas, and only the stencil copy goes through Merge.
    /// </summary>
    internal static FillBatch MergeLayerSets(IReadOnlyList<FillResult> subRegions,
        IReadOnlyList<int> regionMergeIndices, int maxWasteCleared)
    {
        var rearRegions = new List<List<List<ScaledPoint>>>();
        var frontRegions = new List<List<List<ScaledPoint>>>();

        foreach (var index in regionMergeIndices)
        {
            rearRegions = rearRegions.Concat(subRegions[index].RearAreas).ToList();
            frontRegions = frontRegions.Concat(subRegions[index].RearAreas).ToList();
        }

        return new FillBatch
        {
            rearRegions = rearRegions,
            stencilAreas = SingletonHolder5622.Merge(frontRegions),
            maxWasteCleared = maxWasteCleared
        };
    }
}
