/*
 * Turns a support island outline into brim walls and infill, and widens tree-support layers with
 * gap fills. GenerateFLSupportIslandContent reads settings from a SessionSet and asks
 * ComputeSupportLimit how many brim walls to wrap around the island. It then fills what remains
 * with line or concentric infill, plus a copy rotated by 45. BuildSupportSegments picks a
 * concentric, grid or line pattern and hands it to the infill helper or to BuildLinePass.
 * ExpandSupportLayers gives each layer its index, groups the layers, fills gaps per layer and
 * builds a new dictionary of walls and pillars, while it reports progress and checks for
 * cancellation.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Fills the polygons with one pattern chosen by infillType and returns its segment lists.
    /// Settings go into one context struct, which is passed by ref to BuildLinePass for the line
    /// passes. An unknown type throws.
    /// </summary>
    private static List<List<Segment>> BuildSupportSegments(List<List<List<ScaledPoint>>> polygons, BoundingBox boundingBox, long lineWidth, double lineDistance, TreeInterfaceSupportInfillType infillType, double angle, NormalSupportStyle normalSupportStyle, int layerIndex, double density, long defaultSpacing, bool useSpacing, InfillHelperPlastic infillHelper, double? angleOverride = null, long? spacingOverride = null, double? densityOverride = null)
    {
        InfillContextSecond context = default(InfillContextSecond);
        context.SpacingOverride = spacingOverride;
        context.InfillHelper = infillHelper;
        context.Polygons = polygons;
        context.Bounds = boundingBox;
        TreeInterfaceSupportInfillType type = infillType;
        // Example: lineWidth 400, useSpacing true, no override, defaultSpacing 500 gives a
        // LineWidth of 500. With useSpacing false it stays at 400.
        context.LineWidth = useSpacing ? Math.Max(lineWidth, context.SpacingOverride.GetValueOrDefault(defaultSpacing)) : lineWidth;
        // The gap is rounded and clamped at zero, so a negative lineDistance makes lines touch
        // rather than overlap.
        long gap = Math.Max(0L, (long)Math.Round(lineDistance));
        // Pitch between lines is width plus gap, for example 500 + 350 = 850. Checked arithmetic
        // throws OverflowException instead of wrapping.
        long spacing = checked(context.LineWidth + gap);
        double passAngle = angleOverride.GetValueOrDefault(angle);
        if (context.SpacingOverride.HasValue)
        {
            // When a spacing override is set, the caller's bounds are replaced by a fixed square
            // of ±1000000 around the origin.
            context.Bounds = new BoundingBox(new ScaledPoint(-1000000L, -1000000L, 0L), new ScaledPoint(1000000L, 1000000L, 0L));
        }
        if (type == TreeInterfaceSupportInfillType.Concentric)
        {
            // Concentric gets the raw lineWidth and not the widened context.LineWidth. Only the
            // pitch carries the spacing adjustment.
            return context.InfillHelper.GetConcentricSupportInfill(context.Polygons, context.Bounds, lineWidth, spacing, 0);
        }
        if (type == TreeInterfaceSupportInfillType.Grid)
        {
            // Grid doubles the pitch for each of its two passes, for example 850 becomes 1700.
            long gridSpacing = checked(spacing * 2);
            if (useSpacing)
            {
                List<List<Segment>> passes = BuildLinePass(gridSpacing, passAngle, ref context);
                // The second pass uses the same pitch with the angle shifted by 0.5. Both passes
                // end up in one list.
                passes.AddRange(BuildLinePass(gridSpacing, passAngle + 0.5, ref context));
                return passes;
            }
            List<List<Segment>> lines = context.InfillHelper.GetLineSupportInfill(context.Polygons, context.Bounds, lineWidth, gridSpacing, passAngle, 0);
            lines.AddRange(context.InfillHelper.GetLineSupportInfill(context.Polygons, context.Bounds, lineWidth, gridSpacing, passAngle + 0.5, 0));
            return lines;
        }
        if (type == TreeInterfaceSupportInfillType.Lines || type == TreeInterfaceSupportInfillType.Zigzag)
        {
            // Lines and Zigzag share one pass at the normal pitch. Nothing in this method tells
            // the two apart.
            return BuildLinePass(spacing, passAngle, ref context);
        }
        throw new ArgumentOutOfRangeException(nameof(infillType), infillType, null);
    }

    /// <summary>
    /// Convenience overload that always uses the non-classic brim rule.
    /// </summary>
    public static SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet, List<List<ScaledPoint>> supportIsland, InsetPlasticHelper insetPlasticHelper, InfillHelperPlastic infillHelper, int layerIndex, BoundingBox globalBoundingBox)
    {
        return GenerateFLSupportIslandContent(sessionSet, supportIsland, insetPlasticHelper, infillHelper, layerIndex, globalBoundingBox, classicBuildPlateBrim: false);
    }

    public static SupportIslandContent GenerateFLSupportIslandContent(SessionSet sessionSet, List<List<ScaledPoint>> supportIsland, InsetPlasticHelper insetPlasticHelper, InfillHelperPlastic infillHelper, int layerIndex, BoundingBox globalBoundingBox, bool classicBuildPlateBrim)
    {
        // Each setting is read once from the session and used for the whole island.
        int plasticWallThickness = LastInternalProjectInfo.GetPlasticWallThickness(sessionSet);
        SupportType supportType = LastInternalProjectInfo.GetSupportType(sessionSet);
        // The density for the active support type is raised by 0.5 before use, so a setting of 20
        // becomes 20.5.
        double infillDensity = (double)((supportType == SupportType.Normal) ? LastInternalProjectInfo.GetNormalSupportDensity(sessionSet) : LastInternalProjectInfo.GetTreeSupportDensity(sessionSet)) + 0.5;
        int supportBrimThickness = LastInternalProjectInfo.GetSupportBrimThickness(sessionSet);
        // Number of brim walls: 1 for any non-Normal type, otherwise the brim thickness setting or
        // 1 for a classic build-plate brim.
        int num = ComputeSupportLimit(supportType, supportBrimThickness, classicBuildPlateBrim);
        List<List<Segment>> list = new List<List<Segment>>();
        List<List<List<ScaledPoint>>> item5;
        if (num > 0)
        {
            List<List<List<ScaledPoint>>> item;
            List<List<List<Segment>>> item2;
            List<List<List<Segment>>> item3;
            (item, item2, item3, _) = insetPlasticHelper.MakeWallTool(plasticWallThickness, num, supportIsland, false, true, false, false, false, true, false);
            item5 = item;
            list.AddRange(PolygonHelper.MakeAHugeMess(item3));
            list.AddRange(PolygonHelper.MakeAHugeMess(item2));
        }
        else
        {
            // With zero walls, which happens only for Normal support with brim thickness 0 and no
            // classic brim, the whole island is filled and the brim stays empty.
            item5 = new List<List<List<ScaledPoint>>>(1) { supportIsland };
        }
        // Tree support gets concentric infill and every other type gets line infill. Both share
        // one delegate signature, so a single call serves both.
        Func<List<List<List<ScaledPoint>>>, BoundingBox, long, int, double, long, int, double, long, List<List<Segment>>> func = ((supportType == SupportType.Tree) ? new Func<List<List<List<ScaledPoint>>>, BoundingBox, long, int, double, long, int, double, long, List<List<Segment>>>(infillHelper.GetConcentricInfill) : new Func<List<List<List<ScaledPoint>>>, BoundingBox, long, int, double, long, int, double, long, List<List<Segment>>>(infillHelper.GetLineInfill));
        // An explicit line width is passed only for tree support. Other types pass 0.
        long num3 = ((supportType == SupportType.Tree) ? checked((long)Math.Round(LastInternalProjectInfo.GetTreeSupportInfillLineWidth(sessionSet))) : 0);
        List<List<Segment>> list2 = func(item5, globalBoundingBox, plasticWallThickness, 45, infillDensity, num3, layerIndex, 1.0, 0L);
        // A copy rotated by 45 is appended to the original segments, so the result holds both
        // orientations.
        list2.AddRange2D(list2.Rotated(45));
        // InfillContour keeps the unshrunk island. IsToolpath is true only for Normal support.
        return new SupportIslandContent
        {
            BrimPattern = list,
            InfillPolygon = list2,
            InfillContour = supportIsland,
            IsToolpath = (supportType == SupportType.Normal)
        };
    }

    /// <summary>
    /// Wrapper that always uses the non-classic brim rule.
    /// </summary>
    internal static int ComputeSupportValue(SupportType supportType, int supportBrimThickness)
    {
        return ComputeSupportLimit(supportType, supportBrimThickness, classicBuildPlateBrim: false);
    }

    internal static int ComputeSupportLimit(SupportType supportType, int supportBrimThickness, bool classicBuildPlateBrim)
    {
        if (supportType != SupportType.Normal)
        {
            return 1;
        }
        // The unsigned cast also catches negative values, because they become huge. Only 0, 1 and
        // 2 pass.
        if ((uint)supportBrimThickness > 2u)
        {
            throw new ArgumentOutOfRangeException("supportBrimThickness", supportBrimThickness, "support brim thickness not in 1-5 range");
        }
        int brimPattern = supportBrimThickness;
        // A classic build-plate brim forces one wall, whatever the thickness setting.
        return classicBuildPlateBrim ? 1 : brimPattern;
    }

    /// <summary>
    /// Returns a new dictionary that holds the same key objects, so changes to FinalExtras and
    /// PillarBridges also show through the input's keys.
    /// </summary>
    internal static Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> extraWalls, List<List<List<ScaledPoint>>> extraPillars)> ExpandSupportLayers(Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> extraWalls, List<List<List<ScaledPoint>>> extraPillars)> filler, IReadOnlyList<SupportLayerData> layers, TreeSupportConfig cfg, bool keepExistingExtras = false, CancellationToken cancellationToken = default(CancellationToken), Action<int, int> computationProgress = null)
    {
        PartitionProgressContext treeSupportDecorationComputationState = new PartitionProgressContext();
        treeSupportDecorationComputationState.ComputationProgress = computationProgress;
        treeSupportDecorationComputationState.FinalFiller = filler;
        cancellationToken.ThrowIfCancellationRequested();
        ArgumentNullException.ThrowIfNull(treeSupportDecorationComputationState.FinalFiller, "FinalFiller is null");
        ArgumentNullException.ThrowIfNull(layers, "SupportLayers is null");
        ArgumentNullException.ThrowIfNull(cfg, "Config is null");
        // The reset runs before the early exits below, so extras are cleared even when no gap
        // analysis follows.
        if (!keepExistingExtras)
        {
            foreach (SupportLayerData item in treeSupportDecorationComputationState.FinalFiller.Keys)
            {
                cancellationToken.ThrowIfCancellationRequested();
                item.FinalExtras = new List<List<List<ScaledPoint>>>();
            }
        }
        // In these cases the input dictionary itself is returned, not a copy.
        if (cfg.ConnectionBehavior == 0 || cfg.Fill.HeadPlateThickness <= 0 || cfg.SkipGapAnalysis || treeSupportDecorationComputationState.FinalFiller.Count == 0 || layers.Count == 0)
        {
            return treeSupportDecorationComputationState.FinalFiller;
        }
        treeSupportDecorationComputationState.ProcessedLayersCount = 0;
        // Groups are computed once for all layers. The progress callback is handed in so grouping
        // can report through the shared context.
        List<LayerGroup> layerGroups = ComputeLayerGroups(layers, cfg, cancellationToken, treeSupportDecorationComputationState.ReportProgress);
        if (layerGroups.Count == 0)
        {
            return treeSupportDecorationComputationState.FinalFiller;
        }
        // Maps each layer to its position. Null entries are skipped, and if a layer appears twice
        // the later index wins.
        Dictionary<SupportLayerData, int> dictionary = new Dictionary<SupportLayerData, int>();
        for (int i = 0; i < layers.Count; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            SupportLayerData supportLayerData = layers[i];
            if (supportLayerData != null)
            {
                dictionary[supportLayerData] = i;
            }
        }
        Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> extraWalls, List<List<List<ScaledPoint>>> extraPillars)> dictionary2 = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>> extraWalls, List<List<List<ScaledPoint>>> extraPillars)>(treeSupportDecorationComputationState.FinalFiller.Count);
        foreach (KeyValuePair<SupportLayerData, (List<List<List<ScaledPoint>>> extraWalls, List<List<List<ScaledPoint>>> extraPillars)> item2 in treeSupportDecorationComputationState.FinalFiller)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Progress counts entries finished so far against all entries, both offset by
            // ProcessedLayersCount.
            treeSupportDecorationComputationState.ComputationProgress?.Invoke(treeSupportDecorationComputationState.ProcessedLayersCount + dictionary2.Count, treeSupportDecorationComputationState.ProcessedLayersCount + treeSupportDecorationComputationState.FinalFiller.Count);
            // Entries whose layer is not in the list are copied over unchanged.
            if (!dictionary.TryGetValue(item2.Key, out var value))
            {
                dictionary2.Add(item2.Key, item2.Value);
                continue;
            }
            List<List<List<ScaledPoint>>> projectionsUnion = item2.Value.extraWalls ?? new List<List<List<ScaledPoint>>>();
            List<List<List<ScaledPoint>>> list = FillLayerGaps(projectionsUnion, value, layerGroups, cfg, cancellationToken);
            // If there is no gap to fill, the entry is copied unchanged and the key's properties
            // are left untouched.
            if (list.Count == 0)
            {
                dictionary2.Add(item2.Key, item2.Value);
                continue;
            }
            // Gap fills are merged with any existing extras into one union on the key.
            item2.Key.FinalExtras = PolygonHelper.UnionAll((item2.Key.FinalExtras ?? new List<List<List<ScaledPoint>>>()).Concat(list).ToList());
            if (cfg.FillPillarGaps)
            {
                // Bridges are built from the gap fills and this layer's HorizontalExpansion, then
                // merged with the existing bridges.
                List<List<List<ScaledPoint>>> list3 = PillarBridging.BridgePillarGapsForLayer(list, item2.Key.HorizontalExpansion);
                item2.Key.PillarBridges = PolygonHelper.UnionAll(item2.Key.PillarBridges.Concat(list3).ToList());
            }
            List<List<List<ScaledPoint>>> list4 = new List<List<List<ScaledPoint>>>();
            if (item2.Value.extraPillars != null)
            {
                list4.AddRange(item2.Value.extraPillars);
            }
            list4.AddRange(list);
            // The new pillar set is the union of the entry's old pillars (if any) and the gap
            // fills.
            List<List<List<ScaledPoint>>> extraPillars = PolygonHelper.UnionAll(list4);
            // Gap fills are offset by 2 and used as the mouth outline for chamfering the walls
            // below.
            List<List<List<ScaledPoint>>> list5 = PolygonHelper.OffsetPolygons(list, 2);
            dictionary2.Add(item2.Key, (WallTopology.ApplyInterfaceMouthChamfersInPlace(projectionsUnion, list5, 2, startMouthChamferOnFirstLayer: true), extraPillars));
        }
        cancellationToken.ThrowIfCancellationRequested();
        treeSupportDecorationComputationState.ComputationProgress?.Invoke(treeSupportDecorationComputationState.ProcessedLayersCount + dictionary2.Count, treeSupportDecorationComputationState.ProcessedLayersCount + treeSupportDecorationComputationState.FinalFiller.Count);
        // One last progress report runs after the loop, when finished equals total.
        return dictionary2;
    }
}
