/*
 * Combines nested contour lists (groups of ScaledPoint polygons) and reads or writes per-layer
 * state on a LayerContext or on this macro, through static provider, writer and geometry helpers.
 * The contour combiners share a pattern: an empty primary input gives a new empty list, an empty
 * secondary input gives a clone of the primary, and only when both hold data is a Holder1952 or
 * Holder1972 area operation run. ApplyLayerSettings writes the context's clip area and then
 * empties every other output. BuildPerimeterLayers and UpdateLayerOutput gather contour groups,
 * and UpdateLayerOutput registers them on this macro before converting them into surfaces.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB.Models;

namespace Aura2.EntityFiller.MicroLayer
{

    public partial class MicroLayerMacro : MicroLayerBase
    {
        /// <summary>
        /// With 2 base groups and 3 support groups, contourz holds 5 groups, bases first, and all
        /// of them go into one boolean-area call against the full support contour.
        /// </summary>
        private static List<List<List<ScaledPoint>>> MergeLayerGroups(List<List<List<ScaledPoint>>> supportFullContour,
            List<List<List<ScaledPoint>>> modelBasesContour, List<List<List<ScaledPoint>>> supportsContours)
        {
            // Without a full support contour nothing is built, whatever the other two inputs hold.
            if (!supportFullContour.TrueAny())
                return new List<List<List<ScaledPoint>>>();

            var hasBases = modelBasesContour.TrueAny();
            var hasSuppq = supportsContours.TrueAny();

            // With neither bases nor supports, the result is a clone of the full contour, so the
            // caller never shares the input lists.
            if (!hasBases && !hasSuppq)
                return LayerResultFactory.Create(SingletonHolder5622.Clone(supportFullContour));

            List<List<List<ScaledPoint>>> contourz;
            // When only one of the two lists has data, it is passed through as is, with no copy.
            if (!hasBases)
                contourz = supportsContours;
            else if (!hasSuppq)
                contourz = modelBasesContour;
            else
            {
                contourz = new List<List<List<ScaledPoint>>>(modelBasesContour.Count + supportsContours.Count);
                contourz.AddRange(modelBasesContour);
                contourz.AddRange(supportsContours);
            }

            return LayerResultFactory.Create(
                Holder1952.ApplyBooleanArea(supportFullContour, contourz, 0, true, true));
        }

        private void ApplyLayerSettings(LayerContext model)
        {
            // The context's clip area becomes a one-group list, the same construction
            // BuildTemplatedLayers uses.
            List<List<List<ScaledPoint>>> areas =
            [
                SingletonHolder5336.ToPolygon(ContextClipRule.GetArea(model))
            ];
            FiberLayerWriter.Write(model, areas);

            // Every later output is written as an empty list, and the perimeter status ends as
            // Failed.
            PolygonFiberApplier.Apply(model, new List<PolygonFiber>());
            BridgeApplier.Apply(model, new List<List<List<ScaledPoint>>>());
            SkinApplier.Apply(model, new List<List<List<ScaledPoint>>>());
            ThermalApplier.Apply(model, new List<List<List<ScaledPoint>>>());
            FiberListWriter.Write(model, new List<PolygonFiber>());
            GeometryListWriter.Write(model, new List<List<List<ScaledPoint>>>());
            HoleListWriter.Write(model, new List<List<List<ScaledPoint>>>());
            ResultWriter.Write(model, new List<List<List<ScaledPoint>>>());
            GeometryStore.Store(model, new List<List<List<ScaledPoint>>>());
            BrimApplier.Apply(model, new List<List<List<ScaledPoint>>>());
            InnerWriter.Write(model, new List<List<List<ScaledPoint>>>());
            OverlapWriter.Write(model, new List<List<List<ScaledPoint>>>());
            PerimeterStatusApplier.Apply(model, FiberPerimeterGenerationStatus.Failed);
        }

        private bool HasPrimaryFibers(LayerContext macroTemplate)
        {
            return FiberCollectionProvider.GetFibers(macroTemplate).Count > 0;
        }

        private static bool IsStatusCodeThree(LayerContext macroTemplate)
        {
            // True only when the cast fill status equals 0.
            return (int)FillStatusReader.GetStatus(macroTemplate) == 0;
        }

        private static bool IsStatusCodeThirteen(LayerContext macroTemplate)
        {
            // The code compared against comes from ConstantProvider at index 13.
            return (int)FillStatusReader.GetStatus(macroTemplate) == ConstantProvider.GetConstant(13);
        }

        private bool HasAnyFibers(LayerContext macroTemplate)
        {
            // Returns true only when the primary fibers, the support fibers and the outer layers
            // are all empty; any non-empty one gives false.
            if (FiberCollectionProvider.GetFibers(macroTemplate).Count == 0
                && SupportFiberProvider.GetFibers(macroTemplate).Count == 0)
            {
                return OuterLayerProvider.GetLayers(macroTemplate).Count == 0;
            }

            return false;
        }

        private void ApplyFlagSettings(LayerContext macroTemplate)
        {
            FlagWriterA.SetFlag(macroTemplate, true);
            FlagWriterB.SetFlag(macroTemplate, true);
        }

        private void ProcessIfEligible(LayerContext macroTemplate)
        {
            // The && short-circuits, so AvailabilityChecker runs only after CompletionPredicate
            // has returned true.
            if (CompletionPredicate.Evaluate(this, macroTemplate) && AvailabilityChecker.IsAvailable(macroTemplate))
            {
                EligibleProcessor.Process(this, macroTemplate);
            }
        }

        private List<PolygonFiber> CollectFibers(LayerContext macroTemplate)
        {
            // ContextLayerSource fibers come first, then FiberCollectionProvider fibers; nothing
            // is deduplicated, and each source is read once for the check and once for the copy.
            var list = new List<PolygonFiber>();
            if (ContextLayerSource.GetFibers(macroTemplate).TrueAny())
            {
                list.AddRange(ContextLayerSource.GetFibers(macroTemplate));
            }
            if (FiberCollectionProvider.GetFibers(macroTemplate).TrueAny())
            {
                list.AddRange(FiberCollectionProvider.GetFibers(macroTemplate));
            }
            return list;
        }

        private List<List<List<ScaledPoint>>> BuildPerimeterLayers(LayerContext macroTemplate,
            List<List<List<ScaledPoint>>> supplementalInformation, List<List<List<ScaledPoint>>> rotatingArea)
        {
            var list = new List<List<List<ScaledPoint>>>();

            // A null contour set is replaced by an empty list, so later TrueAny checks and
            // Accumulate work on a list.
            var portions = StatusProvider.GetContours(macroTemplate);
            var list2 = ((portions != null) ? SingletonHolder5622.Clone(portions) : null);
            if (list2 == null)
            {
                list2 = new List<List<List<ScaledPoint>>>();
            }

            // The supplemental groups are accumulated in only when the context has no
            // ContextLayerSource fibers.
            if (!ContextLayerSource.GetFibers(macroTemplate).TrueAny())
            {
                list2 = LayerAccumulator.Accumulate(list2, supplementalInformation);
            }

            // Only the overlap between the contours and the supplemental information reaches the
            // result, merged into it without the flag.
            if (list2.TrueAny() && supplementalInformation.TrueAny())
            {
                var overlap = Holder1972.IntersectArea(list2, supplementalInformation);
                if (overlap.TrueAny())
                {
                    list = Holder1632.Merge(list, overlap, false);
                }
            }

            // The same steps as the first pass, this time with the outer layers, with
            // rotatingArea, and gated on the FiberCollectionProvider fibers.
            var outerLayers = OuterLayerProvider.GetLayers(macroTemplate);
            var list3 = ((outerLayers != null) ? SingletonHolder5622.Clone(outerLayers) : null);
            if (list3 == null)
            {
                list3 = new List<List<List<ScaledPoint>>>();
            }

            if (!FiberCollectionProvider.GetFibers(macroTemplate).TrueAny())
            {
                list3 = LayerAccumulator.Accumulate(list3, rotatingArea);
            }

            if (list3.TrueAny() && rotatingArea.TrueAny())
            {
                var overlap = Holder1972.IntersectArea(list3, rotatingArea);
                if (overlap.TrueAny())
                {
                    list = Holder1632.Merge(list, overlap, false);
                }
            }

            return list;
        }

        private void UpdateLayerOutput(List<List<List<ScaledPoint>>> items)
        {
            if (!items.TrueAny())
                return;

            // Registered layers are the existing ones merged with items, or a clone of items when
            // none exist yet.
            InsetRegistrar.Register(this, LayerSourceProvider.GetLayers(this).TrueAny()
                ? Holder1632.Merge(LayerSourceProvider.GetLayers(this), items, false)
                : SingletonHolder5622.Clone(items));
            // The layers are read back after the first Register call, simplified using constants
            // 11, 194 and 195, and registered again.
            InsetRegistrar.Register(this, SingletonHolder1107.Simplify(LayerSourceProvider.GetLayers(this),
                ConstantProvider.GetConstant(11), false, ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195)));

            MicroLayerMacro macroLayer = this;
            // The frame is built from this layer's model, gets the registered layers as surfaces,
            // and is applied before Holder0503.Complete runs last.
            SurfaceGroup.SurfaceFrame frame = Holder0563.CreateFrame(LayerModelProvider.GetModel(this));
            LayerHandleWriter.SetSurfaces(frame, SurfaceConverter.Convert(LayerSourceProvider.GetLayers(this)));
            LayerOutputApplier.Apply(macroLayer, frame);
            Holder0503.Complete(this);
        }

        private void ApplyInsetFibers(List<PolygonFiber> fibers, List<List<List<ScaledPoint>>> contours,
            SessionSet sessionSet)
        {
            // An empty or missing fiber list leaves the inset collection and the session
            // untouched.
            if (!fibers.TrueAny())
                return;

            // Each call creates a new inset fiber from the shared factory, helpers, fiber context
            // and this layer's index.
            IInsetXFiber insetFiber = InsetFiberFactory.Create(_layerStructFactory, sessionSet,
                GeometryHelperResolver.Resolve(_helpers), FiberContextProvider.GetContext(this),
                Holder2493.GetLayerIndex(this));

            FiberCollectionAdder.GetFibers(insetFiber).AddRange(fibers);
            // The new inset's existing contours are merged with the given ones before the inset is
            // added to _insetsXFiber by reference.
            InsetRecorder.SetContours(insetFiber,
                Holder1632.Merge(InsetFiberReader.GetContours(insetFiber), contours, false));
            this.AddMacroTemplate<IInsetXFiber>(ref _insetsXFiber, insetFiber, sessionSet);
            // The session receives the contours as passed in, not the merged set.
            SessionInsetApplier.Apply(this, contours);
        }

        private List<List<List<ScaledPoint>>> BuildTemplatedLayers(LayerContext macroTemplate,
            List<List<List<ScaledPoint>>> supplementalInformation, List<List<List<ScaledPoint>>> rotatingArea,
            bool versionInCall)
        {
            List<List<List<ScaledPoint>>> areas =
            [
                SingletonHolder5336.ToPolygon(ContextClipRule.GetArea(macroTemplate))
            ];
            // The one-group clip area is the first input to the builder, along with the
            // supplemental data, the rotating area and the flag.
            return TemplatedLayerBuilder.Build(areas, supplementalInformation, rotatingArea, versionInCall);
        }

        internal static List<List<List<ScaledPoint>>> OffsetLayerGroups(List<List<List<ScaledPoint>>> currentFullContour,
            List<List<List<ScaledPoint>>> newContours, List<List<List<ScaledPoint>>> areas,
            List<List<ScaledPoint>> polygon)
        {
            // An empty polygon or empty area set gives a new empty list.
            if (!polygon.TrueAny() || !areas.TrueAny())
                return new List<List<List<ScaledPoint>>>();

            var normalized = Holder0132.Normalize(areas);
            // The single polygon is wrapped as one group, so the normalized areas are intersected
            // with that one shape.
            List<List<List<ScaledPoint>>> clip = [polygon];
            return Holder1972.IntersectArea(normalized, clip);
        }

        private static List<List<List<ScaledPoint>>> UnionLayerGroups(List<List<List<ScaledPoint>>>
                validateBlending,
            bool trialContent,
            List<List<List<ScaledPoint>>>
                artisticWork)
        {
            // A false trialContent gives an empty result even when validateBlending holds data.
            if (!trialContent || !validateBlending.TrueAny())
                return new List<List<List<ScaledPoint>>>();

            if (!artisticWork.TrueAny())
                return SingletonHolder5622.Clone(validateBlending);

            // Reached only when both lists hold data, with the same fixed arguments
            // MergeLayerGroups passes.
            return Holder1952.ApplyBooleanArea(validateBlending, artisticWork, 0, true, true);
        }
    }
}
