/*
 * Builds the polygon sets that the micro layer uses for infill and exposed surfaces, and generates
 * its micro infill paths. Static helpers combine a base surface with extra areas by union, then
 * remove other areas by Boolean difference, and return an empty list as soon as nothing is left.
 * ComputeExposedAreas fills the bridgeRegions and accumulatedArea fields, which GetExposedAreas
 * and GetExposedSurfaces then return. GenerateMicroInfill takes a shrunk model surface, turns it
 * into micro regions and line segments, and appends the result as a print island to _microInfill.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.SettingsDB.Enums;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : ILayerEntity, IInfillAngles, IExtrusionPathProvider
{
    /// <summary>
    /// Null sets are skipped and the rest are flattened into one list. The list is then unioned and
    /// the layer's post-process shrink is subtracted, so an empty input or a fully removed result
    /// gives an empty list.
    /// </summary>
    private List<List<List<ScaledPoint>>> CollectAreas(params List<List<List<ScaledPoint>>>[] a)
    {
        var result = a
            .Where(x => x != null)
            .SelectMany(x => x!)
            .ToList();

        if (!result.TrueAny())
        {
            return [];
        }
        
        result = result.UnionPolygonsList();
        
        result = result.BooleanDifference(GetPostProcessShrink());
        
        if (!result.TrueAny())
        {
            return [];
        }
        
        return result;
    }

    internal List<List<List<ScaledPoint>>> MergeLayerAreas()
    {
        var macroModelSurface = GetMacroModelSurface();
        var insetP0Gaps = _insetP0Gaps;
        var areaMacroLayer = _areaMacroLayer;
        var postProcessingShrink = GetPostProcessShrink();

        // The arguments are passed by position. The macro layer area is subtracted from the macro
        // surface and the inset gaps are unioned in. The post-process grow, pre-shrink, pre-growth
        // and support areas are subtracted next, and the post-process shrink is subtracted last.
        return ComputeInfillCandidates(macroModelSurface, areaMacroLayer, insetP0Gaps, postProcessingShrink, GetPostProcessGrow(),
            GetPreShrink(), GetPreGrowth(), GetSupportArea());
    }

    internal List<List<List<ScaledPoint>>> MergeAreasWithGaps()
    {
        var modelSurface = GetMacroModelSurface();
        var insetP0Gaps = _insetP0Gaps;
        var postProcessingShrink = GetPostProcessShrink();

        // By position, the result is the macro surface unioned with the inset gaps, minus the
        // post-process shrink.
        var growMacroModelSurface = SubtractFromAreas(modelSurface, insetP0Gaps, postProcessingShrink);
        return growMacroModelSurface;
    }

    internal static List<List<List<ScaledPoint>>> SubtractFromAreas(List<List<List<ScaledPoint>>> modelSurface, List<List<List<ScaledPoint>>> areaMacroLayer, List<List<List<ScaledPoint>>> insetP0Gaps)
    {
        // Each polygon's point lists are copied, so later union and difference steps work on new
        // lists rather than on the caller's.
        var shrinkElevatedModelSurface = modelSurface.TrueAny() ? modelSurface.Select(m => m.Select(it => it.ToList()).ToList()).ToList() : new List<List<List<ScaledPoint>>>();

        if (areaMacroLayer.TrueAny())
        {
            // The union is taken only when both sets have polygons. Otherwise the second set is
            // copied and used alone.
            shrinkElevatedModelSurface = shrinkElevatedModelSurface.TrueAny()
                ? shrinkElevatedModelSurface.Concat(areaMacroLayer).ToList().UnionPolygonsList()
                : areaMacroLayer.Select(m => m.Select(it => it.ToList()).ToList()).ToList();
        }

        if (!shrinkElevatedModelSurface.TrueAny())
        {
            return [];
        }

        return shrinkElevatedModelSurface.BooleanDifference(insetP0Gaps);
    }
    
    internal static List<List<List<ScaledPoint>>> ComputeInfillCandidates(List<List<List<ScaledPoint>>> modelSurface, List<List<List<ScaledPoint>>> insetP0Gaps, List<List<List<ScaledPoint>>> preGrowth, List<List<List<ScaledPoint>>> preShrink, params List<List<List<ScaledPoint>>>[] postProcess)
    {
        // The outer list is copied when there is nothing to subtract, so later reassignments never
        // touch the caller's list.
        var shrinkElevatedModelSurface = modelSurface.TrueAny()
            ? insetP0Gaps.TrueAny() ? modelSurface.BooleanDifference(insetP0Gaps) : new List<List<List<ScaledPoint>>>(modelSurface)
            : [];

        if (preGrowth.TrueAny())
        {
            shrinkElevatedModelSurface = shrinkElevatedModelSurface.TrueAny()
                ? shrinkElevatedModelSurface.Concat(preGrowth).ToList().UnionPolygonsList()
                : new List<List<List<ScaledPoint>>>(preGrowth);
        }

        if (!shrinkElevatedModelSurface.TrueAny())
        {
            return [];
        }

        // Empty groups are dropped and the rest are merged, so one difference removes all of them
        // together.
        var postProcessUnion = postProcess.Where(x => x.TrueAny()).SelectMany(x => x).ToList();

        if (postProcessUnion.TrueAny())
        {
            shrinkElevatedModelSurface = shrinkElevatedModelSurface.BooleanDifference(postProcessUnion.UnionPolygonsList());
        }
        
        // The fourth argument is always subtracted last, after any postProcess areas.
        return shrinkElevatedModelSurface.BooleanDifference(preShrink);
    }

    internal List<List<List<ScaledPoint>>> GetExposedAreas()
    {
        // Without a gap filler, both accessors return an empty list whatever the fields hold.
        if (!HasGapFiller())
        {
            return [];
        }
        // This is a shallow copy of the outer list. The inner polygon lists are still shared with
        // the field.
        return bridgeRegions.ToList();
    }
    
    internal List<List<List<ScaledPoint>>> GetExposedSurfaces()
    {
        if (!HasGapFiller())
        {
            return [];
        }
        return accumulatedArea.ToList();
    }

    internal static List<List<List<ScaledPoint>>> ClipSurfacesForRole(bool isExtrusionType, LayerEntity layerEntity, List<List<List<ScaledPoint>>> postProcessShrink, RegionGroups? layerConfig)
    {
        // A non-empty result needs all of these: an extrusion-type profile, SolidInfill set
        // without GapFill, a non-empty shrink, and a config with a Top role. Any other case
        // returns an empty list.
        if (isExtrusionType)
        {
            if (layerEntity.HasFlag(LayerEntity.SolidInfill))
            {
                if (!layerEntity.HasFlag(LayerEntity.GapFill))
                {
                    if (postProcessShrink.TrueAny())
                    {
                        if (layerConfig != null && layerConfig.HasSurfaceRole(FillSurfaceRole.Top))
                        {
                            return postProcessShrink.BooleanDifference(layerConfig.GetPostProcessingShrinked(FillSurfaceRole.Top));
                        }
                    }
                }
            }
        }
        return [];
    }

    private void ComputeExposedAreas()
    {
        var modelSurface = LayerConfig.GetPostProcessingShrinked(FillSurfaceRole.Top);
        // This holds the macro post-process shrink with the config's top-role area removed.
        bridgeRegions = ClipSurfacesForRole(LayerContext.GetSettings().IsExtrusionType, LayerEntity, GetMacroPostProcessShrink(), LayerConfig);
        
        // This is the top surface, plus any bridge regions when they exist.
        accumulatedArea = bridgeRegions.TrueAny() ? modelSurface.BooleanUnion(bridgeRegions) : modelSurface;
    }
    
    internal void GenerateMicroInfill(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // When the macro layer has a topmost micro layer, that layer's surface is used instead of
        // this layer's own.
        var modelSurface = _macroLayer.HasTopMostMicroLayer()
            ? _macroLayer.TopMostMostMicroLayer.GetModelPostProcessingShrink()
            : GetModelPostProcessingShrink();

        if (!modelSurface.TrueAny())
        {
            return;
        }

        var profilePp = LayerContext.GetSettings();

        var lineSpacing = profilePp.MicroInfillLineSpacing;
        // The value is truncated to int. For example, a spacing of 400 with a factor of 2.5 gives
        // 1000, and with a factor of 1.3 it gives 520.
        var infillSpacing = (int)(lineSpacing * profilePp.MicroInfillDensityFactor);
        // The deep copy is the geometry that is later added to the island's Areas.
        var surface = modelSurface.Select(m => m.Select(it => it.ToList()).ToList()).ToList();

        var microFill = CreateMicroRegions(surface, lineSpacing, infillSpacing, FillSurfaceRole.Top,
            _macroLayer.HasTopMostMicroLayer() ? _macroLayer.TopMostMostMicroLayer : null, true, true).GetBoundaries();

        // Cancellation is checked between each costly stage, so a cancelled run stops before
        // anything is appended.
        cancellationToken.ThrowIfCancellationRequested();

        if (!microFill.TrueAny())
        {
            return;
        }

        var boundingBox = microFill.GetBoundingBox();
        // The extrusion width passed to both generators is the line spacing itself.
        var lineWidth = lineSpacing;

        var infillLines = profilePp.MicroInfillType switch
        {
            MicroInfillType.Sparse => SparseInfillGenerator.Rectalinear(_helpers.MicroInfillProcessor, microFill, boundingBox, lineWidth, 45, GetMicroInfillDirection(LayerContext), profilePp.MicroInfillAngle),
            _ => BridgeInfillGenerator.CtiLineStrutnict(_helpers.MicroInfillProcessor, microFill, microFill, lineWidth, GetMicroInfillDirection(LayerContext), LayerContext.MinimumTolerance, 45).SelectMany(x => x).ToList()
        };

        cancellationToken.ThrowIfCancellationRequested();

        if (!infillLines.TrueAny())
        {
            return;
        }

        var microInfill =
            _layerStructFactory.PreparePrintIslandStructFactory(LayerContext,
                _helpers.GeometryHelper, FiberContext,
                IslandContext,
                profilePp.MicroInfillSpeed,
                profilePp.MicroInfillFlow);

        microInfill.Areas.AddRange(surface);
        microInfill.Segments.AddRange(infillLines);
        
        // The list is created on first use. Each successful call appends one more island and never
        // replaces earlier ones.
        _microInfill ??= [];
        _microInfill.Add(microInfill);
    }
}
