/*
 * Builds microlayer wall insets for one island through adaptive wall planning. GenerateInsetXP is
 * the entry point. It either takes a constant-width path for unknown plastic fill or calls
 * TryGenerateAdaptiveWallInsets. That method wraps the island in a planning request, delegates to
 * the list-taking overload, and then has ApplyAdaptiveWallResults finish the tracks and paths in
 * place. GenerateInsetXP then turns the final tooling geometry into insets, merges the adaptive
 * segments into a new inset structure, prepares the infill area and writes the wall paths. The
 * static validators check polygons against the island grown or shrunk by 50.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;


namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
    protected bool TryGenerateAdaptiveWallInsets(
        List<List<ScaledPoint>> island,
        long nominalWidthUM,
        int wallCount,
        long nozzleDiameterUM,
        long layerHeightUM,
        string wallFamily,
        int islandIndex,
        CancellationToken cancellationToken,
        Action<AdaptiveWallPlanningStage>? onPlanningStageChanged,
        out AdaptiveWallGenerationResult? result,
        out AdaptiveWallEntityPaths? paths)
    {
        // Both outputs are cleared first, so a false return always leaves them null.
        result = null;
        paths = null;
        AdaptiveWallPlanningAttempt attempt;
        var request = new AdaptiveWallPlanningRequest(
            nominalWidthUM,
            wallCount,
            nozzleDiameterUM,
            layerHeightUM,
            cancellationToken,
            onPlanningStageChanged);
        // The single island becomes a one-element island list for the overload. The request
        // carries width, wall count, nozzle, layer height, token and stage callback.
        if (!TryGenerateAdaptiveWallInsets(new List<List<List<ScaledPoint>>> { island }, request, out attempt))
            return false;

        result = attempt.Result;
        paths = attempt.Paths;
        // Results and paths are finalized in place here, before the caller reads them.
        ApplyAdaptiveWallResults(result, paths, island, nominalWidthUM, wallFamily);
        return true;
    }

    private InvalidOperationException BuildInvalidStateException(
        string wallFamily,
        int islandIndex)
    {
        return new InvalidOperationException(
            $"Microlayer wall generation failure for {wallFamily} (extruder {ExtruderIndex}, island {islandIndex}).");
    }

    private static void ApplyAdaptiveWallResults(
        AdaptiveWallGenerationResult? result,
        AdaptiveWallEntityPaths? paths,
        List<List<ScaledPoint>> island,
        long toolWidthCenterlineUm,
        string wallFamily)
    {
        // With either input null, nothing is normalized, completed or committed.
        if (result == null || paths == null)
            return;

        // The steps run in a fixed order: optional boundary normalization, track completion, path
        // cleanup, validation against the track regions, then commit.
        if (!result.RetractOpenTrackBoundaryConnections_WIP)
        {
            result.NormalizeBoundaryConnections();
        }
        result.CompleteTracks();
        paths.CleanUp();
        TryValidateIslandInsets(result.GetTrackRegions(), island, out _);
        // Commit happens only when at least one track is non-null and has points.
        if (HasAdaptiveWallTracks(result))
        {
            CommitAdaptiveWallTracks(result, paths, island, toolWidthCenterlineUm, out _);
        }
    }

    internal static bool TryValidateIslandInsets(
        List<List<List<ScaledPoint>>>? candidatePolygons,
        List<List<ScaledPoint>> island,
        out string? failureCategory)
    {
        // Empty or null inputs report Geometry Validation. Geometry left over after the boolean
        // step reports Polygon Failure.
        failureCategory = "Polygon Failure";
        if (!candidatePolygons.TrueAny() || !island.TrueAny())
        {
            failureCategory = "Geometry Validation";
            return false;
        }

        const long expansionDistanceUM = 50L;
        // Math.Max keeps the search distance at 1 or more, so the island offset is always outward.
        // With the constant at 50 it stays 50.
        long searchBoundDistanceUM = Math.Max(1L, expansionDistanceUM);
        var islandExpansion = island.OffsetPolygons(searchBoundDistanceUM);
        if (!islandExpansion.TrueAny())
        {
            failureCategory = "Geometry Validation";
            return false;
        }

        // A non-empty result from the boolean operation against the expanded island fails the
        // check.
        var outsideRegions = candidatePolygons!.ApplyBooleanArea(
            new List<List<List<ScaledPoint>>> { islandExpansion });
        if (outsideRegions.TrueAny())
        {
            failureCategory = "Polygon Failure";
            return false;
        }

        return true;
    }

    private static bool HasAdaptiveWallTracks(AdaptiveWallGenerationResult? result)
    {
        if (result == null)
            return false;

        var tracks = result.GetAllTracks();
        return tracks.Any(track => track != null && track.Count > 0);
    }

    private static bool TryBuildInsetSegments(
        List<List<Segment>> wallSegments,
        List<List<ScaledPoint>>? island,
        long toolWidthCenterlineUm,
        out string? failureCategory)
    {
        failureCategory = "Polygon Failure";
        // Only the first contour of the island is used. It must have at least 3 points, and the
        // tool width must be positive.
        if (!wallSegments.TrueAny()
            || !island.TrueAny()
            || island![0] == null
            || island[0].Count < 3
            || toolWidthCenterlineUm <= 0)
        {
            failureCategory = "Geometry Validation";
            return false;
        }

        // The segments are widened by the tool width into area regions before any boolean test.
        var wallRegions = wallSegments.ToPolygons(toolWidthCenterlineUm, true, true);
        if (!wallRegions.TrueAny())
        {
            failureCategory = "Geometry Validation";
            return false;
        }

        var outerContour = new List<List<ScaledPoint>> { island[0].ToList() };
        const long expansionDistanceUM = 50L;
        long offsetDistanceUM = Math.Max(1L, expansionDistanceUM);
        var islandExpansion = outerContour.OffsetPolygons(offsetDistanceUM);
        if (wallRegions.ApplyBooleanArea(new List<List<List<ScaledPoint>>> { islandExpansion }).TrueAny())
        {
            failureCategory = "Polygon Failure";
            return false;
        }

        // The boundary band is the ring between the outer contour and that contour shrunk by 50.
        // If the shrink vanishes (roughly when the island is under 100 across), the whole contour
        // is the band.
        var islandShrink = outerContour.OffsetPolygons(-offsetDistanceUM);
        var boundaryBand = islandShrink.TrueAny()
            ? outerContour.SubtractPolygons(islandShrink)
            : new List<List<List<ScaledPoint>>> { outerContour.ToList() };
        // The wall regions are grown by 50. Band area still left by the boolean step against them
        // fails the check.
        var coveredArea = wallRegions.OffsetPolygonSets(offsetDistanceUM);
        if (boundaryBand.ApplyBooleanArea(coveredArea).TrueAny())
        {
            failureCategory = "Polygon Failure";
            return false;
        }

        return true;
    }

    private static double ComputeTrackLength(AdaptiveWallTrack track)
    {
        double length = 0.0;
        // The length is the sum of the distances between consecutive points. For example,
        // (0,0),(10,0),(10,10) gives 20.
        for (int i = 0; i + 1 < track.Points.Count; i++)
        {
            length += track.Points[i].Point.DistanceTo(track.Points[i + 1].Point);
        }

        // The closing edge counts only for closed tracks with more than 2 points. In the example
        // above it adds about 14.14, for about 34.14 in total.
        if (track.IsClosed && track.Points.Count > 2)
        {
            var points = track.Points;
            length += points[points.Count - 1].Point.DistanceTo(track.Points[0].Point);
        }

        return length;
    }

    protected IEnumerable<List<List<ScaledPoint>>> GenerateInsetXP(
        SessionSet sessionSet,
        int insetLoopsCount,
        List<List<ScaledPoint>> island,
        string wallFamily,
        int islandIndex,
        CancellationToken cancellationToken = default,
        Action<AdaptiveWallPlanningStage>? onPlanningStageChanged = null)
    {
        // Cancellation is checked before any work. An empty island returns an empty sequence.
        cancellationToken.ThrowIfCancellationRequested();
        if (!island.TrueAny())
            return Array.Empty<List<List<ScaledPoint>>>();

        var nominalWidthUM = sessionSet.GetSettings().GetNominalToolWidthUM(ExtruderIndex);
        // Unknown plastic fill skips adaptive planning entirely and returns constant-width insets.
        if (sessionSet.IsUnknownPlasticFillEnabled())
        {
            return GenerateConstantWidthUnknownPlasticInset(
                sessionSet,
                insetLoopsCount,
                island,
                wallFamily,
                cancellationToken);
        }
        var insetsXPlastic = _layerStructFactory.CreateInset(sessionSet, _helpers, ZIndex, ExtruderIndex);
        insetsXPlastic.LayerHeightUM = GetLayerHeightUM(sessionSet);
        int nozzleDiameterUM;
        {
            // The nozzle diameter always comes from the right extruder. The cast throws
            // InvalidCastException if it holds another settings type.
            var right = (ExtruderPSettings)sessionSet.ActualExtruderRight;
            nozzleDiameterUM = right.NozzleDiameterUM;
        }
        AdaptiveWallGenerationResult? adaptiveResult = null;
        AdaptiveWallEntityPaths? adaptivePaths = null;
        if (!TryGenerateAdaptiveWallInsets(
                island,
                nominalWidthUM,
                insetLoopsCount,
                nozzleDiameterUM,
                GetLayerHeightUM(sessionSet),
                wallFamily,
                islandIndex,
                cancellationToken,
                onPlanningStageChanged,
                out adaptiveResult,
                out adaptivePaths))
        {
            // A planning failure becomes an exception naming the wall family, extruder and island
            // index.
            throw BuildInvalidStateException(wallFamily, islandIndex);
        }
        // Insets come from the planner's final tooling geometry at the nominal tool width.
        var insets = GenerateInsetsX(adaptiveResult!.GetFinalToolingGeometry(), nominalWidthUM);
        insetsXPlastic.IsLastInset = true;
        var filedWallSegments = insetsXPlastic.GetSegments();
        // Empty tracks are filtered out before the adaptive segments are appended to the inset's
        // filed and unfiled segment lists.
        filedWallSegments.AddRange(adaptivePaths!.GetSegments().Where(track => track.IsNotEmpty()));
        var unfiledWallSegments = insetsXPlastic.GetUnfiledSegments();
        unfiledWallSegments.AddRange(adaptivePaths.GetUnfiledSegments().Where(track => track.IsNotEmpty()));
        // The inset is registered as a macro template only when it reports filed or unfiled
        // segments.
        if (insetsXPlastic.GetSegments().TrueAny() || insetsXPlastic.GetUnfiledSegments().TrueAny())
        {
            AddMacroTemplate(ref _insetsXPlastic, insetsXPlastic, sessionSet);
        }
        // The infill area is derived from the adaptive filed and unfiled segments at the nominal
        // width, limited by the island.
        var infillArea = CombineInsetSegments(
            adaptivePaths.GetSegments(),
            adaptivePaths.GetUnfiledSegments(),
            nominalWidthUM,
            island);
        PrepareInfillArea(infillArea, true);
        // The island is wrapped as a one-element list. The wall paths take the insets and the
        // value returned by cleaning the adaptive paths.
        WriteWallPaths(
            new List<List<List<ScaledPoint>>> { island },
            insets,
            true,
            adaptivePaths.CleanUp());
        return insets;
    }
}
