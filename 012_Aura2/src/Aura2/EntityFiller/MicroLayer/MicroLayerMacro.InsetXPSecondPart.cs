/*
 * Builds inset geometry for micro-layer areas and stores what comes out as the support-area
 * result. The instance entry point gathers the main area and each internal mask. Those that pass
 * IsInsetEligible are run through GenerateOffsetWithCachedSessionSetGuard, using state taken from
 * the per-session cache layerDataBySession. The others are passed through unchanged.
 * SplitAreaLayers peels a polygon group into successive offset profiles and records the holes an
 * offset reaches. FilterInsetAreas uses such recorded holes to decide which inner rings of a
 * profile are kept.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer;

public partial class MicroLayerMacro : MicroLayerBase
{
    #region Offset Logic

    /// <summary>
    /// Treats group[0] as the outer ring and every later ring as a hole. Returns the offset
    /// profiles made over up to localSteps rounds, plus the holes that were touched along the way.
    /// </summary>
    private static (List<List<List<ScaledPoint>>> Profiles, List<List<ScaledPoint>> SupportAreaFixedPolygons) SplitAreaLayers(
        List<List<ScaledPoint>> group, int localSteps, int workersCount, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        // An empty group, zero or negative steps, or zero or negative workers all give two empty
        // lists rather than an error.
        if (group.TrueAny() == false || localSteps <= 0 || workersCount <= 0)
        {
            return ([], []);
        }

        var subGroupPolygons = new List<List<List<ScaledPoint>>>() { group.DeepCopy() };
        // The holes are taken once from the original group, so later rounds still test against the
        // starting holes and not against newly formed rings.
        var holes = group.Skip(1).ToList();
        var profileGroups = new List<List<List<ScaledPoint>>>();
        var supportAreaFixedPolygons = new List<List<ScaledPoint>>();
        // The loop can also end early at the break below, once a round produces no offsets at all.
        for (var step = 0; step < localSteps && subGroupPolygons.TrueAny(); step++)
        {
            token.ThrowIfCancellationRequested();
            var subGroupOffsetsForSingleStep = new List<List<List<ScaledPoint>>>();
            foreach (var subGroupPolygon in subGroupPolygons)
            {
                token.ThrowIfCancellationRequested();
                var layerOffsetNow = SessionSetUtil.GenerateSkeletonOffset(subGroupPolygon, workersCount, cancellationToken: token);
                foreach (var offsetPolygon in layerOffsetNow)
                {
                    token.ThrowIfCancellationRequested();
                    foreach (var hole in holes)
                    {
                        token.ThrowIfCancellationRequested();
                        // A hole is recorded at most once, even when several offset polygons or
                        // several rounds touch it.
                        if (offsetPolygon.IsMemberOf([hole]) && hole.IsMemberOf(supportAreaFixedPolygons) == false)
                        {
                            supportAreaFixedPolygons.Add(hole);
                        }
                    }
                }

                // The outer ring of the current area is paired with its skeleton offsets. Only the
                // ring count is passed to the offset, 1 when offsets exist and 0 when there are
                // none.
                var offsetGroup = new List<List<ScaledPoint>>() { subGroupPolygon[0].DeepCopy() };
                if (layerOffsetNow.TrueAny())
                {
                    offsetGroup.AddRange(layerOffsetNow.Select(polygon => polygon.DeepCopy()));
                }

                // Subtracting a copy of the current area keeps only the band that the offset
                // produced beyond it.
                var offsetResults = SessionSetUtil.GenerateOffsetWithoutOpenPolyLine(offsetGroup, 1, layerOffsetNow.TrueAny() ? 1 : 0, workersCount, token)
                    .CalculateLayerDifference([subGroupPolygon.DeepCopy()]);
                if (offsetResults.TrueAny())
                {
                    subGroupOffsetsForSingleStep.AddRange(offsetResults);
                }
            }

            if (subGroupOffsetsForSingleStep.TrueAny() == false)
            {
                break;
            }

            subGroupOffsetsForSingleStep = subGroupOffsetsForSingleStep.TrimGeometry();
            profileGroups.AddRange(subGroupOffsetsForSingleStep);
            // The areas for the next round come from ApplyBooleanArea, which combines the current
            // areas with this round's trimmed results.
            subGroupPolygons = subGroupPolygons.ApplyBooleanArea(subGroupOffsetsForSingleStep, 0, false, false);
        }

        token.ThrowIfCancellationRequested();
        var finalProfileGroups = profileGroups.TrueAny() ? profileGroups.TrimGeometry() : [];
        token.ThrowIfCancellationRequested();
        return (finalProfileGroups, supportAreaFixedPolygons);
    }

    /// <summary>
    /// Keeps each group's outer ring and filters its inner rings. Groups that are empty are
    /// dropped.
    /// </summary>
    private static List<List<List<ScaledPoint>>> FilterInsetAreas(List<List<List<ScaledPoint>>> areaRes, int localSteps, long workersCount, SurfaceGeometryD surfaceForArea, IReadOnlyCollection<List<ScaledPoint>> supportAreaFixedPolygons)
    {
        if (areaRes.TrueAny() == false)
        {
            // A null input gives a new empty list. Every other return is a deep copy, so the
            // caller never shares rings with areaRes.
            return areaRes?.DeepCopy() ?? [];
        }

        if (localSteps <= 0)
        {
            return areaRes.DeepCopy();
        }

        var monoProfiles = new List<List<List<ScaledPoint>>>();
        foreach (var inputProfileGroup in areaRes)
        {
            if (inputProfileGroup.TrueAny() == false)
            {
                continue;
            }

            var profileGroup = new List<List<ScaledPoint>>() { inputProfileGroup[0].DeepCopy() };
            for (var index = 1; index < inputProfileGroup.Count; index++)
            {
                // Holes already recorded as fixed support polygons are dropped without the offset
                // test.
                if (inputProfileGroup[index].IsMemberOf(supportAreaFixedPolygons))
                {
                    continue;
                }

                // The ring is offset together with the outer ring across localSteps. The ring is
                // kept only when BlockInsetTrueUsage accepts that offset against the surface.
                var checkPolygon = SessionSetUtil.GenerateOffsetWithoutOpenPolyLine(
                    new List<List<ScaledPoint>>() { inputProfileGroup[0].DeepCopy(), inputProfileGroup[index].DeepCopy() },
                    0, localSteps, workersCount, default(CancellationToken));
                if (checkPolygon.BlockInsetTrueUsage(surfaceForArea))
                {
                    profileGroup.Add(inputProfileGroup[index].DeepCopy());
                }
            }

            monoProfiles.Add(profileGroup);
        }

        return monoProfiles;
    }

    private static bool HasValidInset(List<List<List<ScaledPoint>>> areaRes, SurfaceGeometryD surface)
    {
        // With no areas there is nothing to check, so the result is false without calling
        // IsValidInset.
        if (areaRes.TrueAny())
        {
            return areaRes.ToSurfacePolygons().IsValidInset(surface);
        }

        return false;
    }

    public void GenerateInsetXPSecondPart(CancellationToken cancellationToken = default, Action<AdaptiveWallPlanningStage>? onPlanningStageChanged = null)
    {
        cancellationToken.ThrowIfCancellationRequested();
        // The inset layers are refreshed before GetAreaResult is read, so the area is taken from
        // the refreshed state.
        RefreshInsetLayers();
        var areaRes = GetAreaResult();
        List<(List<List<List<ScaledPoint>>> CopyResults, SessionSet SessionSet, bool IsFinalExecution, List<List<List<ScaledPoint>>> Results, List<List<List<ScaledPoint>>> Profiles)> pipeline = [];
        var supportAreaFixedPolygons = new List<List<List<ScaledPoint>>>();
        // The main area is checked first, then each internal mask in the order GetSupportAreaSet
        // yields them.
        if (IsInsetEligible(GetSupportArea(), GetAreaSessionSetSkin()))
        {
            pipeline.Add(GetCachedSessionState(areaRes, GetAreaSessionSetSkin()));
        }
        else if (areaRes.TrueAny())
        {
            // Areas that are not eligible go into the result as copies, ahead of any processed
            // output. Pipeline results are only appended after every source has been sorted.
            supportAreaFixedPolygons.AddRange(areaRes.DeepCopy());
        }

        foreach (var internalMask in GetSupportAreaSet())
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (IsInsetEligible(internalMask.MaskLayerEntity, internalMask.GetArea()))
            {
                pipeline.Add(GetCachedSessionState(internalMask.GetResult(), internalMask.GetArea()));
            }
            else if (internalMask.GetResult().TrueAny())
            {
                supportAreaFixedPolygons.AddRange(internalMask.GetResult().DeepCopy());
            }
        }

        foreach (var tuple in pipeline)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var results = GenerateOffsetWithCachedSessionSetGuard(tuple.SessionSet, tuple.CopyResults, tuple.IsFinalExecution, tuple.Results, tuple.Profiles, cancellationToken, onPlanningStageChanged);
            // Empty results from a pipeline entry add nothing to the result.
            if (results.TrueAny())
            {
                supportAreaFixedPolygons.AddRange(results);
            }
        }

        cancellationToken.ThrowIfCancellationRequested();
        // The result is stored only after all sources are handled. A cancellation before this
        // point leaves the previous support-area result in place.
        SetSupportAreaResult(supportAreaFixedPolygons);
    }

    /// <summary>
    /// Returns true only when the mask includes the Skin flag and the session set reports at least
    /// one up glue line usage. The Skin test is bitwise, so a mask such as Skin combined with
    /// another flag still passes.
    /// </summary>
    private static bool IsInsetEligible(LayerEntity maskLayerEntity, SessionSet sessionSet)
    {
        if ((maskLayerEntity & LayerEntity.Skin) != LayerEntity.Skin)
        {
            return false;
        }

        if (sessionSet.GetUpGlueLineUsageList().TrueAny())
        {
            return sessionSet.GetUpGlueLineUsageList().Count > 0;
        }

        return false;
    }

    /// <summary>
    /// Runs a single area through the same cached path as the main entry point. It has no
    /// cancellation and no stage callback, and it returns the result instead of storing it.
    /// </summary>
    public List<List<List<ScaledPoint>>> GenerateInsetXPSecondPart(SessionSet sessionSet, List<List<List<ScaledPoint>>> areaRes)
    {
        var (CopyResults, SessionSet, IsFinalExecution, Results, Profiles) = GetCachedSessionState(areaRes, sessionSet);
        return GenerateOffsetWithCachedSessionSetGuard(SessionSet, CopyResults, IsFinalExecution, Results, Profiles, default(CancellationToken), null);
    }

    private (List<List<List<ScaledPoint>>> CopyResults, SessionSet SessionSet, bool IsFinalExecution, List<List<List<ScaledPoint>>> Results, List<List<List<ScaledPoint>>> Profiles) GetCachedSessionState(List<List<List<ScaledPoint>>> areaRes, SessionSet sessionSet)
    {
        // The presence of a cache entry becomes the IsFinalExecution flag. On a miss, layerBuckets
        // is null, so both cached lists come back empty.
        var hasCache = layerDataBySession.TryGetValue(sessionSet, out var layerBuckets);
        List<List<List<ScaledPoint>>> results = layerBuckets == null || layerBuckets.Results.TrueAny() == false ? [] : layerBuckets.Results.TrimGeometry();
        List<List<List<ScaledPoint>>> profiles = layerBuckets == null || layerBuckets.Profiles.TrueAny() == false ? [] : layerBuckets.Profiles.TrimGeometry();
        // areaRes is returned as the same reference, without a copy.
        return (areaRes, sessionSet, hasCache, results, profiles);
    }
    #endregion
}
