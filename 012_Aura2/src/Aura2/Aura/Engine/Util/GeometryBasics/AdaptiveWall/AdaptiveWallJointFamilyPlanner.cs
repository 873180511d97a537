using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using Aura2;
using Aura2.Geometry;
using Newtonsoft.Json;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public static class AdaptiveWallJointFamilyPlanner
    {

        // Diagnostics - wrapped in SLICING_DIAGNOSTICS conditional compilation
        [Conditional("SLICING_DIAGNOSTICS")]
        private static void Diag(Action<string> diagnostic, string message)
        {
#if SLICING_DIAGNOSTICS
            diagnostic?.Invoke(message);
#endif
        }

        public static bool TryGenerate(List<List<ScaledPoint>> island, IReadOnlyList<AdaptiveWallFamilyRequest> families, long nozzleDiameterUM, long layerHeightUM, out AdaptiveWallJointFamilyPlan plan, bool useProductionComplexityPolicy = true, Action<string> diagnostic = null, System.Threading.CancellationToken cancellationToken = default, Action<AdaptiveWallPlanningStage> planningStageChanged = null)
        {
            cancellationToken.ThrowIfCancellationRequested();
            plan = null;
            if (!island.TrueAny())
            {
                return false;
            }

            if (families == null || families.Count == 0)
            {
                return false;
            }

            if (nozzleDiameterUM <= 0)
            {
                return false;
            }

            if (layerHeightUM <= 0)
            {
                return false;
            }

            if (families.Any(f => f == null))
            {
                return false;
            }

            if (families.FirstOrDefault(f => f.LineSize <= 0 || f.LineCount <= 0) != null)
            {
                return false;
            }

            List<long> lineSizes = families.SelectMany(f => Enumerable.Repeat(f.LineSize, f.LineCount)).ToList();
            var request = new AdaptiveWallPlanningRequest(
                lineSizes[0], lineSizes.Count, nozzleDiameterUM, layerHeightUM,
                cancellationToken,
                planningStageChanged);
            AdaptiveWallPlannerOptions options = AdaptiveWallPlannerOptions.FromRequest(request);
            {
                options.OuterLineSizeUM = lineSizes[0];
                cancellationToken.ThrowIfCancellationRequested();
                options.InnerLineSizeUM = families.Count > 1
                    ? families[1].LineSize
                    : families[0].LineSize;
                options.Validate();

                if (planningStageChanged != null)
                    planningStageChanged(AdaptiveWallPlanningStage.PreparingOutline);

                // --- Outline cleanup: detect a deferred failure BEFORE planning ---
                // If preparation defers, return false and do NOT build paths.
                List<List<List<ScaledPoint>>> exteriorLoops = null;
                AdaptiveWallOutlinePreparationStatus cleanupStatus = Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallGeometryAdapter.PrepareOutline(island, lineSizes[0], ref exteriorLoops, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                if (cleanupStatus == AdaptiveWallOutlinePreparationStatus.DeferredGoacoreFailure)
                {
                    return false;
                }

                var planResult = Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallGeometryAdapter.PlanPaths(
                    island, exteriorLoops, options, useProductionComplexityPolicy, injectedTestProfile: true, cancellationToken, planningStageChanged);
                AdaptiveWallGenerationResult generated = planResult.Generated;
                AdaptiveWallEntityPaths generatedPaths = planResult.Paths;
                List<List<List<ScaledPoint>>> trackOutlines = planResult.CleanedOutlines;
                cancellationToken.ThrowIfCancellationRequested();
                Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallGeometryAdapter.UpdateInnermostAssignments(generatedPaths);

                var plans = new List<AdaptiveWallFamilyPlan>();
                var completeBoundaryLoops = new List<List<List<ScaledPoint>>>();
                var remainingOutlines = trackOutlines.DeepCopyList();
                int startIndex = 0;
                foreach (AdaptiveWallFamilyRequest family in families)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    AdaptiveWallEntityPaths familyPaths = new AdaptiveWallEntityPaths();
                    familyPaths.OuterWall = generatedPaths.OuterWall.Skip(startIndex).Take(family.LineCount).Select(path => path.ToList()).ToList();
                    familyPaths.InnerWall = generatedPaths.InnerWall.Skip(startIndex).Take(family.LineCount).Select(path => path.ToList()).ToList();

                    var outlines = GetRawOuterWallOutlines(familyPaths, family.LineSize);
                    if (outlines.TrueAny())
                    {
                        completeBoundaryLoops = completeBoundaryLoops.TrueAny()
                            ? completeBoundaryLoops.Concat(outlines).DeepCopyList(deepCopyPaths: false)
                            : outlines.DeepCopyList();
                    }

                    var allLoops = startIndex + family.LineCount == lineSizes.Count
                        ? generated.RemainingIsland.DeepCopyList()
                        : completeBoundaryLoops.TrueAny() ?
                            remainingOutlines.ConcatenateRemainderButInsertOuterWalls(completeBoundaryLoops) :
                            remainingOutlines.DeepCopyList();

                    plans.Add(new AdaptiveWallFamilyPlan
                    {
                        Family = family.Family,
                        StartIndex = startIndex,
                        LineCount = family.LineCount,
                        Paths = familyPaths,
                        BoundaryLoops = outlines,
                        CompleteBoundaryLoops = allLoops
                    });
                    startIndex += family.LineCount;
                }

                plan = new AdaptiveWallJointFamilyPlan
                {
                    Request = options,
                    Generated = generated,
                    Families = plans
                };
                return true;
            }
        }




        private static string DescribePaths(AdaptiveWallGenerationResult gen, AdaptiveWallEntityPaths paths, int startIndex = 0, int? walls = null)
        {
            int endIndex = walls.HasValue ? startIndex + walls.Value : Math.Max(gen.Tracks.Select(t => t.Index).DefaultIfEmpty(-1).Max() + 1, Math.Max(paths?.OuterWall?.Count ?? 0, paths?.InnerWall?.Count ?? 0));
            var parts = new List<string>();
            for (int wallIndex = startIndex; wallIndex < endIndex; wallIndex++)
            {
                List<AdaptiveWallTrack> tracks = gen.Tracks.Where(t => t.Index == wallIndex).ToList();
                List<List<Segment>> wall = GetWallOrEmpty(paths?.OuterWall, wallIndex);
                List<List<Segment>> iw = GetWallOrEmpty(paths?.InnerWall, wallIndex);
                parts.Add(string.Format(CultureInfo.InvariantCulture, "{0}:{1}/{2}:{3},{4},{5},{6},{7},{8}",
                    wallIndex, tracks.Count, tracks.Count(t => t.IsClosed), tracks.Count(t => t.IsClosed == false), tracks.Count(t => t.IsOdd), tracks.Sum(n => n.Points.Count),
                    wall.Count(path => path.TrueAny()), iw.Count(path => path.TrueAny()),
                    wall.Concat(iw).Where(path => path.TrueAny()).Sum(path => path.Count)));
            }

            return parts.Count > 0 ? string.Join(";", parts) : "none";
        }

        private static List<List<Segment>> GetWallOrEmpty(List<List<List<Segment>>> paths, int index)
        {
            if (paths == null || index < 0 || index >= paths.Count || paths[index] == null)
            {
                return new List<List<Segment>>();
            }

            return paths[index];
        }

        private static int CountPaths(List<List<List<Segment>>> paths)
        {
            if (paths == null)
            {
                return 0;
            }

            return paths.Where(wall => wall != null).SelectMany(wall => wall).Count(path => path.TrueAny());
        }

        private static int CountSegments(AdaptiveWallEntityPaths paths)
        {
            return EnumerateNonEmptyPaths(paths).Sum(path => path.Count);
        }

        private static int CountClosedPaths(AdaptiveWallEntityPaths paths)
        {
            return EnumerateNonEmptyPaths(paths).Count(path => path.IsClosedPath());
        }

        private static int CountOpenPaths(AdaptiveWallEntityPaths paths)
        {
            return EnumerateNonEmptyPaths(paths).Count(path => !path.IsClosedPath());
        }

        private static double TotalPathLength(AdaptiveWallEntityPaths paths)
        {
            return EnumerateNonEmptyPaths(paths).Sum(path => path.PathLengthUM()) / ConstantProvider.NumericConstants(9);
        }

        private static IEnumerable<List<Segment>> EnumerateNonEmptyPaths(AdaptiveWallEntityPaths paths)
        {
            if (paths == null)
            {
                return Array.Empty<List<Segment>>();
            }

            var outer = paths.OuterWall ?? new List<List<List<Segment>>>();
            var inner = paths.InnerWall ?? new List<List<List<Segment>>>();
            return outer.Concat(inner).Where(wall => wall != null).SelectMany(wall => wall).Where(path => path.TrueAny());
        }

        private static double PathArea(List<List<ScaledPoint>> path)
        {
            if (!path.TrueAny())
            {
                return ConstantProvider.NumericConstants(7);
            }

            return Math.Abs(Slicer.Area(path)) / ConstantProvider.NumericConstants(71);
        }

        private static double PathArea(IEnumerable<List<List<ScaledPoint>>> path)
        {
            if (path == null)
            {
                return ConstantProvider.NumericConstants(7);
            }

            return path.Sum((List<List<ScaledPoint>> p) => PathArea(p));
        }

        private static List<List<List<ScaledPoint>>> GetRawOuterWallOutlines(AdaptiveWallEntityPaths paths, long lineSizeUM)
        {
            if (paths == null || lineSizeUM <= 0)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            var outer = paths.OuterWall ?? new List<List<List<Segment>>>();
            var inner = paths.InnerWall ?? new List<List<List<Segment>>>();
            List<List<Segment>> allPaths = outer.Concat(inner).Where(wall => wall != null).SelectMany(wall => wall).Where(path => path.TrueAny()).ToList();
            return Slicer.SegmentsToOutlines(allPaths, lineSizeUM, true, true, "", ConstantProvider.NumericConstants(2));
        }

    }
}
