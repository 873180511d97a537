/*
 * Builds the inset and infill regions for one island and keeps per-session results for later use.
 * GenerateInsetXF exits early when no layered regions are needed. Otherwise it builds a
 * LayerContext that the later steps share, then derives insets, bypass islands, wall areas and
 * fiber areas from the context's clip area. It clips those areas against each other and records
 * the pieces in BottomMostAreas and the per-session buckets. The context's Mode selects between
 * the single-layer and multi-layer step helpers, and FillLayerBodies retries with a raised
 * PrimaryCount before restoring the base value.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        protected List<List<List<ScaledPoint>>> GenerateInsetXF(List<List<ScaledPoint>> island, SessionSet sessionSet, int count, List<List<List<ScaledPoint>>> fiberPerimeterExclusionArea = null, List<List<List<ScaledPoint>>> secondPhaseBypassArea = null, CancellationToken cancellationToken = default)
        {
            // Cancellation is checked between the expensive geometry stages, so a cancelled slice
            // stops before the next boolean operation starts.
            cancellationToken.ThrowIfCancellationRequested();
            // When TryBuildRegions returns false, layer is already the final answer: an empty list
            // for an empty island, or one deep copy of the island when layered regions are turned
            // off.
            if (!TryBuildRegions(island, sessionSet, out var layer))
            {
                return layer;
            }

            LayerContext context = BuildLayerContext(island, sessionSet, fiberPerimeterExclusionArea, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            PrepareLayer(context);
            cancellationToken.ThrowIfCancellationRequested();

            // The insets at PrimaryCount are joined with the context's threshold areas and
            // simplified as one set; an empty set skips Simplify and becomes a fresh empty list.
            List<List<List<ScaledPoint>>> insets = GenerateInsets(context.ClipArea, context.PrimaryCount, context.FillRule, context.Bounds, cancellationToken)
                .Concat(context.ThresholdAreas)
                .ToList();
            insets = insets.TrueAny() ? Holder0132.Simplify(insets) : new List<List<List<ScaledPoint>>>();

            StoreInsets(insets);
            // Base insets use BasePrimaryCount, the count taken from settings, so they stay the
            // same even if PrimaryCount is changed on the context later.
            List<List<List<ScaledPoint>>> baseInsets = GenerateInsets(context.ClipArea, context.BasePrimaryCount, context.FillRule, context.Bounds, cancellationToken);
            List<(List<ScaledPoint> contour, List<List<List<ScaledPoint>>> holesXF)> bypassIslandAreas = FindBypassIslands(context.ClipArea, context.Threshold, context.FillRule, context.Bounds, context.SliceInfo);

            // The holes of every bypass island are flattened into one list, which BuildWallAreas
            // receives as the excluded islands.
            List<List<List<ScaledPoint>>> excludedIslands = bypassIslandAreas.SelectMany(e => e.holesXF).ToList();
            excludedIslands = excludedIslands.TrueAny() ? Holder0132.Simplify(excludedIslands) : new List<List<List<ScaledPoint>>>();

            List<PolygonFiber> fibers = CollectFibers(context);
            List<List<List<ScaledPoint>>> fiberAreas = CombineLayerTuples(fibers, context.FillRule, context.ClipArea);
            bool isFiberMode = Holder1783.IsActive(FiberInfillModeProvider.GetFiberInfillMode(sessionSet));
            List<List<List<ScaledPoint>>> wallXFInfillPolygons = BuildWallAreas(context, baseInsets, excludedIslands);

            // The fiber perimeter exclusion area is applied only when both sides have geometry,
            // which avoids a boolean call on empty input.
            if (wallXFInfillPolygons.TrueAny() && fiberPerimeterExclusionArea.TrueAny())
            {
                wallXFInfillPolygons = Holder1952.ApplyBooleanArea(wallXFInfillPolygons, fiberPerimeterExclusionArea, ConstantProvider.GetConstant(2), true, false);
            }

            // BuildFiberAreas gets two fresh empty lists, so only fiberAreas and the clip area
            // shape the fiber infill here.
            List<List<List<ScaledPoint>>> fiberInfillAreas = BuildFiberAreas(new List<List<List<ScaledPoint>>>(), new List<List<List<ScaledPoint>>>(), fiberAreas, context.ClipArea);
            List<List<List<ScaledPoint>>> bypassAreas = BuildBypassAreas(context, baseInsets, bypassIslandAreas);
            // Bypass areas are folded into the wall polygons before the fiber infill is clipped,
            // so the step below clips fiber infill against bypass areas as well.
            wallXFInfillPolygons = AccumulateLayers(wallXFInfillPolygons, bypassAreas);

            if (wallXFInfillPolygons.TrueAny() && fiberInfillAreas.TrueAny())
            {
                fiberInfillAreas = Holder1952.ApplyBooleanArea(fiberInfillAreas, wallXFInfillPolygons, 0, true, true);
            }

            // Select is lazy, and ToList forces When to run on every fiber; the resulting list
            // itself is discarded.
            fibers.Select(e => e.When()).ToList();
            if (isFiberMode)
            {
                // The wall polygons are stored as fiber exclusion only in fiber infill mode.
                StoreFiberExclusion(wallXFInfillPolygons);
            }

            RegisterFibers(fibers, fiberAreas, sessionSet);
            BottomMostAreas.AddRange(fiberInfillAreas.DifferenceMultipleXF());

            List<List<List<ScaledPoint>>> outputLayer = CollectOutputLayer(context, fiberInfillAreas, wallXFInfillPolygons, isFiberMode);

            // The overlap with the second-phase bypass area is computed only when that area is
            // supplied; otherwise it is an empty list.
            List<List<List<ScaledPoint>>> bypassOverlap = secondPhaseBypassArea.TrueAny()
                ? Holder1972.IntersectArea(outputLayer, secondPhaseBypassArea)
                : new List<List<List<ScaledPoint>>>();

            // With an overlap, the output layer is combined with the whole second-phase bypass
            // area; without one, it goes through DifferenceMultipleXF alone.
            List<List<List<ScaledPoint>>> differenceMultipleXF = bypassOverlap.TrueAny()
                ? Holder1952.ApplyBooleanArea(outputLayer, secondPhaseBypassArea, 0, true, true)
                : outputLayer.DifferenceMultipleXF();
            // The recorded geometry can differ from the returned outputLayer, which is left
            // unchanged by the bypass handling.
            RecordLayerData(sessionSet, differenceMultipleXF, bypassOverlap);

            return outputLayer;
        }

        /// <summary>
        /// Accumulates geometry per SessionSet in layerDataBySession, creating the bucket on first
        /// use, so repeated calls for the same session append rather than replace.
        /// </summary>
        void RecordLayerData(SessionSet sessionSet, List<List<List<ScaledPoint>>> wallXFInfillPolygons, List<List<List<ScaledPoint>>> wallBorderGeometry)
        {
            // A null session records nothing, which also avoids using null as a dictionary key.
            if (sessionSet == null)
            {
                return;
            }

            if (!this.layerDataBySession.TryGetValue(sessionSet, out var acc))
            {
                acc = new LayerBuckets();
                this.layerDataBySession.Add(sessionSet, acc);
            }
            // Empty inputs are skipped, so a new bucket can stay empty; the bypass overlap passed
            // in by GenerateInsetXF ends up in WallBorderUnion.
            if (wallXFInfillPolygons.TrueAny())
                acc.WallInfillAreaUnion.AddRange(wallXFInfillPolygons.DifferenceMultipleXF());
            if (wallBorderGeometry.TrueAny())
                acc.WallBorderUnion.AddRange(wallBorderGeometry.DifferenceMultipleXF());
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to these empty methods are removed at
        /// compile time unless SLICING_DIAGNOSTICS is defined.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        void LogFiberDiagnostics(LayerContext context, List<PolygonFiber> fibers, List<List<List<ScaledPoint>>> fiberAreas, List<List<List<ScaledPoint>>> wallAreas, List<List<List<ScaledPoint>>> bypassAreas, bool isFiberMode)
        {
        }

        [Conditional("SLICING_DIAGNOSTICS")]
        void LogSegmentDiagnostics(LayerContext context, List<List<Segment>> segments, List<List<List<ScaledPoint>>> fiberAreas, List<List<List<ScaledPoint>>> wallAreas, List<List<List<ScaledPoint>>> bypassAreas)
        {
        }

        /// <summary>
        /// Returns true only for a non-empty island whose settings have a nonzero primary or
        /// secondary count and have Holder1723 enabled; every false result still sets layer.
        /// </summary>
        bool TryBuildRegions(
            List<List<ScaledPoint>> island,
            SessionSet sessionSet,
            out List<List<List<ScaledPoint>>> layer)
        {
            layer = new List<List<List<ScaledPoint>>>();
            if (!island.TrueAny())
            {
                return false;
            }

            var settings = SingletonHolder2975.GetSettings(sessionSet);
            bool hasLayers = Holder3543.GetPrimaryCount(settings) != 0 || Holder3553.GetSecondaryCount(settings) != 0;
            if (hasLayers && Holder1723.IsEnabled(settings))
            {
                return true;
            }

            // SetCount sizes the list to one null slot without Add, and the span write fills that
            // slot with a deep copy so callers cannot change the island through it.
            var count = 1;
            List<List<List<ScaledPoint>>> singleton = new List<List<List<ScaledPoint>>>(count);
            CollectionsMarshal.SetCount(singleton, count);
            var single = CollectionsMarshal.AsSpan(singleton);
            var i = 0;
            single[i] = island.CloneFully();
            layer = singleton;
            return false;
        }

        LayerContext BuildLayerContext(
            List<List<ScaledPoint>> island,
            SessionSet sessionSet,
            List<List<List<ScaledPoint>>> fiberPerimeterExclusionArea,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The island is wrapped as a single region before conversion, so the fiber surface
            // starts from exactly that island.
            SurfaceGeometryD originalSurfaceGeometry = new List<List<List<ScaledPoint>>> { island }.ToSurfaceGeometry();
            SurfaceGeometryD fiberExclusionSurfaceGeometry = CombineSurfaces(
                originalSurfaceGeometry,
                fiberPerimeterExclusionArea.TrueAny()
                    ? fiberPerimeterExclusionArea.ToSurfaceGeometry()
                    : Holder2342.Empty());
            var settings = SingletonHolder2975.GetSettings(sessionSet);
            // Fiber ids are computed only for a positive primary count; otherwise an empty list is
            // used so later steps need no null check.
            List<List<ScaledPoint>> fibId =
                Holder3543.GetPrimaryCount(settings) > 0
                    ? ComputeFiberIds(island, Holder3543.GetPrimaryCount(settings), SingletonHolder3345.GetSlotDistance(settings), cancellationToken)
                    : new List<List<ScaledPoint>>();

            var context = new LayerContext();
            context.Island = island;
            context.Inset = ComputeInset(island, sessionSet);
            context.FiberSurface = fiberExclusionSurfaceGeometry;
            context.FiberIds = fibId;
            context.SessionSet = sessionSet;
            context.SlotDistance = SingletonHolder3345.GetSlotDistance(settings);
            context.FiberLayers = new List<List<List<ScaledPoint>>> { island.CloneFully() };
            context.PrimaryCount = Holder3543.GetPrimaryCount(settings);
            context.SecondaryCount = Holder3553.GetSecondaryCount(settings);
            // The base counts are snapshots of the initial counts; FillLayerBodies restores
            // PrimaryCount from BasePrimaryCount after its retries.
            context.BasePrimaryCount = Holder3543.GetPrimaryCount(settings);
            context.BaseSecondaryCount = Holder3553.GetSecondaryCount(settings);
            context.ExtruderSettings = ExtruderSettingsReader.Read((ExtruderCSettings)ExtruderResolver.Resolve(CompositeFactory.CreateComposite(sessionSet)));
            // Layer height comes from LayerSessionSet rather than the sessionSet argument used for
            // the other settings.
            context.LayerHeight = SingletonHolder3365.Scale(SingletonHolder2975.GetSettings(LayerSessionSet).LayerHeight);
            // The product is cast to int, which drops any fractional part of the scaled minimum
            // area.
            context.MinimumArea = (int)(settings.MinimumFeatureSize * ConstantProvider.NumericConstants(9));
            context.PrintIslands = PrintIslands;
            context.FiberContext = FiberContext;
            context.WallOverlap = settings.WallOverlap;
            context.FiberOverlap = settings.FiberOverlap;
            context.CancellationToken = cancellationToken;
            return context;
        }

        void RenderLayer(LayerContext context)
        {
            // RenderFixedLayers runs only when HasFixedLayers is set; every other context goes to
            // RenderVariableLayers.
            context.CancellationToken.ThrowIfCancellationRequested();
            if (!context.HasFixedLayers)
            {
                RenderVariableLayers(context);
                return;
            }

            RenderFixedLayers(context);
        }

        /// <summary>
        /// Mode 0 writes the current layer and then selects the stored selection; Mode 1 first
        /// selects the current layer and then branches on ShouldStep; any other mode does nothing.
        /// </summary>
        void ExecuteLayerSteps(LayerContext context)
        {
            if (context.Mode == 0)
            {
                WriteLayer(context, context.CurrentLayer);
                SelectLayer(context, context.SelectedLayer);
                return;
            }

            if (context.Mode == 1)
            {
                SelectLayer(context, context.CurrentLayer);
                if (ShouldStep(context))
                {
                    ClearLayer(context);
                    WriteLayer(context, context.CurrentLayer);
                    SelectLayer(context, context.SelectedLayer);
                    return;
                }

                // When ShouldStep is false, the source layer is written in place of clearing and
                // rewriting.
                WriteLayer(context, context.SourceLayer);
            }
        }

        /// <summary>
        /// The same Mode values as in ExecuteLayerSteps pick the edit variant; other modes leave
        /// the context untouched.
        /// </summary>
        void ApplyLayerEdits(LayerContext context)
        {
            if (context.Mode == 0)
            {
                ApplySingleLayerEdits(context);
                return;
            }

            if (context.Mode == 1)
            {
                ApplyMultiLayerEdits(context);
            }
        }

        /// <summary>
        /// Loops until the context reports completion or the iteration cap from ConstantProvider is
        /// reached, rewriting bodies on each pass; the bodies start as the current layer after
        /// DifferenceMultipleXF.
        /// </summary>
        void FillLayerBodies(LayerContext context)
        {
            int retryCount = 0;
            int iterations = 0;
            bool finished = false;
            List<List<List<ScaledPoint>>> bodies = context.CurrentLayer.DifferenceMultipleXF();

            while (!context.IsComplete && iterations < ConstantProvider.GetConstant(45))
            {
                context.CancellationToken.ThrowIfCancellationRequested();
                WriteLayer(context, bodies);

                // A zero primary count emits a step from the current layer; otherwise, when the
                // context is available, bodies are refreshed from the selected layer first.
                if (context.PrimaryCount == 0)
                {
                    EmitStep(context, context.CurrentLayer, ConstantProvider.GetConstant(13));
                    if (!IsStepComplete(context))
                    {
                        return;
                    }

                    ProcessEligible(context);
                }
                else if (context.IsAvailable)
                {
                    bodies = context.SelectedLayer.DifferenceMultipleXF();
                    // An available context with no available items ends the fill without emitting
                    // a step.
                    if (context.AvailableCount == 0)
                    {
                        return;
                    }

                    EmitStep(context, bodies, ConstantProvider.GetConstant(13));
                    if (!IsStepComplete(context))
                    {
                        return;
                    }

                    ProcessEligible(context);
                }
                else
                {
                    // An invalid context finishes the fill at once, with no retry.
                    if (!context.IsValid)
                    {
                        FinishFill(context, ref finished);
                        return;
                    }

                    // Each retry raises PrimaryCount by one and rebuilds bodies from the current
                    // layer; once retryCount reaches the ConstantProvider limit, PrimaryCount goes
                    // back to BasePrimaryCount and the fill finishes.
                    context.PrimaryCount += 1;
                    retryCount += 1;
                    bodies = context.CurrentLayer.DifferenceMultipleXF();
                    if (retryCount >= ConstantProvider.GetConstant(2))
                    {
                        context.PrimaryCount = context.BasePrimaryCount;
                        retryCount = 0;
                        FinishFill(context, ref finished);
                        return;
                    }
                }

                // Only passes that do not return count toward the cap, so a return exits before
                // the counter changes.
                iterations += 1;
            }
        }
    }
}
