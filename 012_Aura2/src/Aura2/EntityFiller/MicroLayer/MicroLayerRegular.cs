/*
 * Copies perimeter and infill templates from a macro layer into this regular micro layer, and
 * keeps this layer's solid and skin areas. FillMicroFromMacro runs the perimeter transfer and then
 * the infill transfer. Each transfer picks macro items by session set, using masks built from this
 * layer's entity flags and internal masks. The _processedTimeline set is shared by all transfers,
 * so each macro item is taken at most once per layer. The skin Assign methods store an area and
 * call DoStuffForSkin, and RebuildTotalSolidArea then combines the stored skin areas into total
 * solid and skin areas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.Settings;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using d3 = Aura2.Aura.Engine.Util.GeometryBasics.UtilHelpers;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerRegular : MicroLayerBase
    {
        /// <summary>
        /// Holds macro items already taken by any transfer in this layer, compared by reference
        /// rather than by Equals. It is shared by the inset 0, inset X, fiber and infill transfers,
        /// so an item matched by two masks is copied only once. Repeating a fill does not add
        /// duplicates.
        /// </summary>
        private readonly HashSet<object> _processedTimeline = new HashSet<object>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Progress steps for FillPerimetersFromMacro, which calls its workUnitCompleted callback
        /// once per member.
        /// </summary>
        private enum WorkUnit : int
        {
            Primary = 0,
            Secondary = 1,
            Tertiary = 2
        }

        public MicroLayerRegular(int absoluteZUM, int layerIndex, int macroLayerIndex, LayerEntity layerEntity, ILayerStructFactory geometryFact, SessionSet sessionSet, d3 helpers, IEntityFillerHelperWrapper entityFillerHelper, IEntityFillerFactory eff)
            : base(absoluteZUM, layerIndex, macroLayerIndex, layerEntity, geometryFact, sessionSet, helpers, entityFillerHelper, eff)
        {
        }

        /// <summary>
        /// Number of progress callbacks one perimeter transfer raises, taken from the WorkUnit
        /// member count (three), so callers can size a progress bar before the transfer runs.
        /// </summary>
        public static int PerimeterTransferProgressWorkUnits
        {
            get
            {
                return Enum.GetValues<WorkUnit>().Length;
            }
        }

        public void FillMicroFromMacro(MicroLayerMacro macroLayer)
        {
            FillMicroFromMacro(macroLayer, CancellationToken.None);
        }

        /// <summary>
        /// Perimeters are filled before infill, and cancellation is checked at the start and at the
        /// end of the run. No progress callback is passed here.
        /// </summary>
        public void FillMicroFromMacro(MicroLayerMacro macroLayer, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            FillPerimetersFromMacro(macroLayer, cancellationToken, workUnitCompleted: null);

            FillInfillFromMacro(macroLayer, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();
        }

        public void FillPerimetersFromMacro(MicroLayerMacro macroLayer)
        {
            FillPerimetersFromMacro(macroLayer, CancellationToken.None, workUnitCompleted: null);
        }

        /// <summary>
        /// Runs three stages: inset 0 plastic, inset X plastic, then fiber insets.
        /// workUnitCompleted is called after each stage, three times in all, matching
        /// PerimeterTransferProgressWorkUnits. If the token is cancelled between stages, the stages
        /// already done keep their results.
        /// </summary>
        public void FillPerimetersFromMacro(MicroLayerMacro macroLayer, CancellationToken cancellationToken, Action workUnitCompleted)
        {
            // The context carries this layer, the macro layer and the fiber session sets. Its
            // AdaptFiberInset and IsSelectedFiberInset members are passed as delegates further
            // down.
            var context = new FillContext();
            context.owner = this;
            context.macroLayer = macroLayer;
            cancellationToken.ThrowIfCancellationRequested();

            // When this layer has an area, every macro area taken below is intersected with a copy
            // of it. Otherwise the macro area is copied whole.
            var maskArea = _layerArea.DeepCopy();
            bool useMaskArea = maskArea.TrueAny();

            var inset0Mask = GetMask(LayerEntity.Inset0Plastic);
            // The macro inset 0 area is prepared only when at least one inset was transferred in
            // this call. An inset skipped because it was already processed does not trigger it
            // again.
            if (MicroLayerRegularOpaqueMaskTransfer(context.macroLayer, inset0Mask, cancellationToken) > 0)
            {
                if (context.macroLayer._inset0PlasticArea.TrueAny())
                {
                    var area = useMaskArea ? IntersectArea(context.macroLayer._inset0PlasticArea, maskArea) : context.macroLayer._inset0PlasticArea.DeepCopy();
                    PrepareArea(area, false);
                }
            }

            if (workUnitCompleted != null)
            {
                workUnitCompleted();
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Fiber session sets are stored on the context before SafeTransferInt receives the
            // context's delegates.
            context.sessionSets = GetMask(LayerEntity.Fiber);
            var insetXMask = GetMask(LayerEntity.InsetXPlastic);
            // Inset X plastic is also wanted for fiber session sets whose profile asks for inner
            // or outer plastic insets. For example, a fiber set with Fiber_OuterPlasticInsets = 2
            // on an Extruder1CaseFRN profile joins this mask.
            insetXMask.UnionWith(context.sessionSets.Where(NeedsPlasticInsets));

            if (MicroLayerRegularOpaqueMaskTransferX(context.macroLayer, insetXMask, cancellationToken) > 0)
            {
                if (context.macroLayer._insetXPlasticArea.TrueAny())
                {
                    var area = useMaskArea ? IntersectArea(context.macroLayer._insetXPlasticArea, maskArea) : context.macroLayer._insetXPlasticArea.DeepCopy();
                    PrepareArea(area, true);
                }
            }

            if (workUnitCompleted != null)
            {
                workUnitCompleted();
            }

            cancellationToken.ThrowIfCancellationRequested();

            SafeTransferInt<IInsetXFiber>(context.macroLayer, context.macroLayer._insetsXFiber, context.sessionSets, context.AdaptFiberInset, ref _insetsXFiber, cancellationToken);
            // Unlike the plastic stages, the fiber area is prepared whenever the fiber mask is
            // non-empty, even if no fiber inset was newly transferred.
            if (context.sessionSets.Count > 0)
            {
                if (context.macroLayer._insetXFiberArea.TrueAny())
                {
                    var fiberArea = useMaskArea ? IntersectArea(context.macroLayer._insetXFiberArea, maskArea) : context.macroLayer._insetXFiberArea.DeepCopy();
                    PrepareFiberArea(fiberArea);
                }
            }

            var macroFibers = context.macroLayer._insetsXFiber;
            // Flattens the point data of the macro fiber insets that IsSelectedFiberInset accepts
            // into one list of polygons. The result is null when the macro layer has no fiber
            // insets.
            List<List<List<ScaledPoint>>> macroData = macroFibers == null ? null : macroFibers.Where(context.IsSelectedFiberInset).SelectMany(e => e._data).ToList();

            if (macroData.TrueAny())
            {
                ApplySessionInsets(macroData);
            }

            if (workUnitCompleted != null)
            {
                workUnitCompleted();
            }

            cancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Returns how many macro inset 0 templates were added. The item is marked processed before
        /// the existing-session-set check. So a template skipped because its session set already
        /// has an inset stays skipped on later calls too.
        /// </summary>
        private int MicroLayerRegularOpaqueMaskTransfer(MicroLayerMacro macroLayer, HashSet<SessionSet> fillMask, CancellationToken cancellationToken)
        {
            if (macroLayer._insets0Plastic == null || fillMask.Count == 0)
            {
                return 0;
            }
            int result = 0;
            foreach (var inset in macroLayer._insets0Plastic)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var ss = macroLayer.GetTimelineClone(inset);
                if (!fillMask.Contains(ss))
                    continue;
                if (!_processedTimeline.Add(inset))
                    continue;

                if (HasSessionSet<IInset0Plastic>(_insets0Plastic, ss))
                    continue;
                var copy = CloneInset0Plastic(inset, ss);

                AddMacroTemplate<IInset0Plastic>(ref _insets0Plastic, copy, ss);
                result += 1;
            }
            return result;
        }

        /// <summary>
        /// The first macro inset X for a session set is copied whole. Any later one for the same
        /// session set is clipped to the result of ApplyBooleanArea on the macro inset X area and
        /// ExtraArea. It is added only if the clip leaves some geometry.
        /// </summary>
        private int MicroLayerRegularOpaqueMaskTransferX(MicroLayerMacro macroLayer, HashSet<SessionSet> fillMask, CancellationToken cancellationToken)
        {
            if (macroLayer._insetsXPlastic == null || fillMask.Count == 0)
            {
                return 0;
            }
            int result = 0;
            foreach (var inset in macroLayer._insetsXPlastic)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var ss = macroLayer.GetTimelineClone(inset);
                if (!fillMask.Contains(ss))
                {
                    continue;
                }

                if (!_processedTimeline.Add(inset))
                    continue;

                if (!HasSessionSet<IInsetXPlastic>(_insetsXPlastic, ss))
                {
                    var copy = CloneInsetXPlastic(inset, ss);
                    AddMacroTemplate<IInsetXPlastic>(ref _insetsXPlastic, copy, ss);
                    result += 1;
                    continue;
                }

                // The clip area is recomputed for each such inset, from the macro layer's area and
                // this layer's ExtraArea.
                var clipped = ClipInsetXPlastic(inset, ApplyBooleanArea(macroLayer._insetXPlasticArea, ExtraArea, 10, true, false));
                if (clipped != null)
                {
                    clipped.TransitionXPosition(GetXPosition(ss));
                    AddMacroTemplate<IInsetXPlastic>(ref _insetsXPlastic, clipped, ss);
                    result += 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Compares by reference against this layer's GetTimelineClone of each item, so a set that
        /// is equal but a different instance does not count. Null data means no match.
        /// </summary>
        private bool HasSessionSet<T0>(IEnumerable<T0> data, SessionSet ss) where T0 : class
        {
            if (data == null)
            {
                return false;
            }

            return data.Any(e => ReferenceEquals(GetTimelineClone(e), ss));
        }

        /// <summary>
        /// Builds a fresh template from the factory for the target session set, bound to this
        /// layer, and positions it for that set. It then copies the postprocessors and the Extend
        /// results of the old template's data and raw manifold.
        /// </summary>
        private IInset0Plastic CloneInset0Plastic(IInset0Plastic oldTemplate, SessionSet sessionSet)
        {
            var newTemplate = _layerStructFactory.CreateInset0Plastic(sessionSet, _helpers.GeometryHelper, PolyRenderHelper, GeometryHasPolyTransitions, this);
            newTemplate.TransitionXPosition(GetXPosition(sessionSet));
            newTemplate.AddPostprocessors(oldTemplate._postprocessors);

            newTemplate._data.AddRange(oldTemplate._data.Extend());
            newTemplate._rawManifold.AddRange(oldTemplate._rawManifold.Extend());
            return newTemplate;
        }

        /// <summary>
        /// Returns null when the cluster list fails TrueAny, or when clipping leaves neither data
        /// nor raw manifold. Each cluster entry is clipped separately, and the pieces are appended
        /// in cluster order.
        /// </summary>
        private IInsetXPlastic ClipInsetXPlastic(IInsetXPlastic oldTemplate, List<List<List<ScaledPoint>>> cluster)
        {
            if (!cluster.TrueAny())
                return null;

            // The source copy is only read by ClipTo. The second copy is cleared so it can collect
            // the clipped pieces.
            var source = oldTemplate.NewSelf(PolyRenderHelper, GeometryHasPolyTransitions);
            var newTemplate = oldTemplate.NewSelf(PolyRenderHelper, GeometryHasPolyTransitions);
            newTemplate._data.Clear();
            newTemplate._rawManifold.Clear();

            foreach (var cluster1 in cluster)
            {
                var copyData = source.ClipTo(cluster1);
                newTemplate._data.AddRange(copyData._data);
                newTemplate._rawManifold.AddRange(copyData._rawManifold);
            }

            if (!newTemplate._data.TrueAny() && !newTemplate._rawManifold.TrueAny())
                return null;
            return newTemplate;
        }

        /// <summary>
        /// A null input gives an empty list. Entries that fail TrueAny are dropped, and the rest
        /// are deep-copied.
        /// </summary>
        private static List<List<List<Segment>>> CopyNonEmptySegments(IEnumerable<List<List<Segment>>> loopData)
        {
            return loopData?.Where(e => e.TrueAny()).Select(innerLoopData => innerLoopData.DeepCopy()).ToList() ?? new List<List<List<Segment>>>();
        }

        /// <summary>
        /// Fiber infill is picked by the Fiber mask and cellular infill by the CellInfillLayer
        /// mask. The transfer counts are not used here.
        /// </summary>
        private void FillInfillFromMacro(MicroLayerMacro macroLayer, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var fiberMask = GetMask(LayerEntity.Fiber);

            var cellL2Mask = GetMask(LayerEntity.CellInfillLayer);

            SafeTransferInt<IFiberInfill>(macroLayer, macroLayer._fiberInfill, fiberMask, CloneFiberInfill, ref _fiberInfill, cancellationToken);

            SafeTransferInt<ICellularInfill>(macroLayer, macroLayer._cellularInfillsInFiber, cellL2Mask, CloneCellularInfill, ref _cellularInfillsInFiber, cancellationToken);
        }

        /// <summary>
        /// Returns false for a null session set, a set without a ProfilePP profile, or a profile
        /// where Extruder1CaseFRN is false. Otherwise it returns true when either the inner or the
        /// outer plastic inset count is positive.
        /// </summary>
        private static bool NeedsPlasticInsets(SessionSet ss0)
        {
            var profile = ss0?.GetProfile<ProfilePP>();
            if (profile == null)
            {
                return false;
            }
            if (!profile.Extruder1CaseFRN())
            {
                return false;
            }
            if (profile.Fiber_InnerPlasticInsets > 0)
            {
                return true;
            }
            return profile.Fiber_OuterPlasticInsets > 0;
        }

        /// <summary>
        /// Only NewSelf with this layer's render helper and a position update for the target
        /// session set. Unlike the inset 0 clone, no data or postprocessors are copied here.
        /// </summary>
        private IInsetXPlastic CloneInsetXPlastic(IInsetXPlastic inset0, SessionSet ss)
        {
            var inset = inset0.NewSelf(PolyRenderHelper, GeometryHasPolyTransitions);
            inset.TransitionXPosition(GetXPosition(ss));
            return inset;
        }

        /// <summary>
        /// Collects, by reference, this layer's own session set and each internal mask's session
        /// set whose entity flags include every bit of mask0. A session set listed more than once
        /// appears only once.
        /// </summary>
        private HashSet<SessionSet> GetMask(LayerEntity mask0)
        {
            var mask = new HashSet<SessionSet>(ReferenceEqualityComparer.Instance);
            if (_layerEntity.HasFlag(mask0))
            {
                mask.Add(_sessionSet);
            }
            foreach (var internalMask in _internalMasks)
            {
                if (internalMask.LayerEntity.HasFlag(mask0))
                {
                    mask.Add(internalMask.SessionSet);
                }
            }
            return mask;
        }

        /// <summary>
        /// Generic transfer used for fiber insets and infills. It returns 0 without touching target
        /// when macroData is null or the mask is empty. Otherwise it returns the number of items
        /// adapted and appended.
        /// </summary>
        private int SafeTransferInt<T0>(MicroLayerMacro macroLayer, IEnumerable<T0> macroData, HashSet<SessionSet> fillMask, Func<T0, T0> adaptInset, ref List<T0> target, CancellationToken cancellationToken) where T0 : class
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (macroData == null || fillMask.Count == 0)
            {
                return 0;
            }

            int result = 0;
            foreach (var inset in macroData)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var ss = macroLayer.GetTimelineClone(inset);
                if (!fillMask.Contains(ss))
                {
                    continue;
                }

                // Items taken earlier by any transfer in this layer are skipped, so repeated calls
                // append nothing new.
                bool b = _processedTimeline.Add(inset);
                if (!b) continue;

                // The target list is created only when the first item passes the filters. A target
                // that was null stays null if nothing matches.
                if (target == null)
                {
                    target = new List<T0>();
                }
                target.Add(adaptInset(inset));
                result += 1;
            }
            return result;
        }

        /// <summary>
        /// Resets the solid areas, wipes the solid assignments, and empties the uninterrupted solid
        /// area and colour 0 surface area lists.
        /// </summary>
        public void ClearSolidAssignments()
        {
            ResetSolidAreas();
            WipeSolidAssignments();
            _uninterruptedSolidArea.Clear();
            _solidSurfaceColor0Areas.Clear();
        }

        /// <summary>
        /// Each Assign method stores the area through DeepCopy when it passes TrueAny, or a new
        /// empty list otherwise, so the field is not left null. It then calls DoStuffForSkin.
        /// </summary>
        public void AssignBottomMostSkin(List<List<List<ScaledPoint>>> area)
        {
            _bottomMostSkin = area.TrueAny() ? area.DeepCopy() : new List<List<List<ScaledPoint>>>();
            DoStuffForSkin();
        }

        /// <summary>
        /// Also records which macro layer the intermediate skin came from.
        /// </summary>
        public override void AssignBottomIntermediateSkin(List<List<List<ScaledPoint>>> area, int sourceMacroLayerIndex)
        {
            _bottomIntermediateSkin = area.TrueAny() ? area.DeepCopy() : new List<List<List<ScaledPoint>>>();
            _bottomIntermediateSourceMacroLayerIndex = sourceMacroLayerIndex;
            DoStuffForSkin();
        }

        public void AssignOverhang(List<List<List<ScaledPoint>>> area)
        {
            _overhang = area.TrueAny() ? area.DeepCopy() : new List<List<List<ScaledPoint>>>();
            DoStuffForSkin();
        }

        public void AssignSolidAboveOverhang(List<List<List<ScaledPoint>>> area)
        {
            _solidAboveOverhang = area.TrueAny() ? area.DeepCopy() : new List<List<List<ScaledPoint>>>();
            DoStuffForSkin();
        }

        public void AssignTopMostSkin(List<List<List<ScaledPoint>>> area)
        {
            _topMostSkin = area.TrueAny() ? area.DeepCopy() : new List<List<List<ScaledPoint>>>();
            DoStuffForSkin();
        }

        public override void AssignTopIntermediateSkin(List<List<List<ScaledPoint>>> area, int sourceMacroLayerIndex)
        {
            _topIntermediateSkin = area.TrueAny() ? area.DeepCopy() : new List<List<List<ScaledPoint>>>();
            _topIntermediateSourceMacroLayerIndex = sourceMacroLayerIndex;
            DoStuffForSkin();
        }

        public void AssignBridgeUnderTopIntermediateSkin(List<List<List<ScaledPoint>>> area)
        {
            _bridgeUnderTopIntermediateSkin = area.TrueAny() ? area.DeepCopy() : new List<List<List<ScaledPoint>>>();
            DoStuffForSkin();
        }

        /// <summary>
        /// The total calculated solid area is rebuilt only while _wipedSolidArea is null. The skin
        /// total below is rebuilt on every call.
        /// </summary>
        public override void RebuildTotalSolidArea()
        {
            if (_wipedSolidArea == null)
            {
                // Starts from the uninterrupted solid area and applies ApplyBooleanArea with the
                // same arguments for each skin kind in turn. Each step is guarded, so once the
                // working area is empty the later steps are skipped.
                var calculatedTotalSolidArea = _uninterruptedSolidArea.TrueAny() ? _uninterruptedSolidArea.DeepCopy() : new List<List<List<ScaledPoint>>>();

                if (calculatedTotalSolidArea.TrueAny())
                {
                    if (_topMostSkin.TrueAny())
                    {
                        calculatedTotalSolidArea = ApplyBooleanArea(calculatedTotalSolidArea, _topMostSkin, 10, true, false);
                    }
                }

                if (calculatedTotalSolidArea.TrueAny())
                {
                    if (_topIntermediateSkin.TrueAny())
                    {
                        calculatedTotalSolidArea = ApplyBooleanArea(calculatedTotalSolidArea, _topIntermediateSkin, 10, true, false);
                    }
                }

                if (calculatedTotalSolidArea.TrueAny())
                {
                    if (_bridgeUnderTopIntermediateSkin.TrueAny())
                    {
                        calculatedTotalSolidArea = ApplyBooleanArea(calculatedTotalSolidArea, _bridgeUnderTopIntermediateSkin, 10, true, false);
                    }
                }

                if (calculatedTotalSolidArea.TrueAny())
                {
                    if (_bottomMostSkin.TrueAny())
                    {
                        calculatedTotalSolidArea = ApplyBooleanArea(calculatedTotalSolidArea, _bottomMostSkin, 10, true, false);
                    }
                }

                if (calculatedTotalSolidArea.TrueAny())
                {
                    if (_bottomIntermediateSkin.TrueAny())
                    {
                        calculatedTotalSolidArea = ApplyBooleanArea(calculatedTotalSolidArea, _bottomIntermediateSkin, 10, true, false);
                    }
                }

                if (calculatedTotalSolidArea.TrueAny())
                {
                    if (_overhang.TrueAny())
                    {
                        calculatedTotalSolidArea = ApplyBooleanArea(calculatedTotalSolidArea, _overhang, 10, true, false);
                    }
                }

                if (calculatedTotalSolidArea.TrueAny())
                {
                    if (_solidAboveOverhang.TrueAny())
                    {
                        calculatedTotalSolidArea = ApplyBooleanArea(calculatedTotalSolidArea, _solidAboveOverhang, 10, true, false);
                    }
                }
                // The result is smoothed only when something remains, using constants from
                // ConstantProvider. Otherwise it is stored as an empty list.
                calculatedTotalSolidArea = calculatedTotalSolidArea.TrueAny() ? SmoothArea(calculatedTotalSolidArea, ConstantProvider.GetConstant(11), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195)) : new List<List<List<ScaledPoint>>>();

                _totalCalculatedSolidArea = calculatedTotalSolidArea;
            }

            // This list differs from the solid pass: it includes the additional and default skin
            // areas, but not the solid-above-overhang or bridge areas.
            List<List<List<ScaledPoint>>>[] targets = new List<List<List<ScaledPoint>>>[]
            {
                _topMostSkin,
                _topIntermediateSkin,
                _additionalSkinArea,
                _bottomMostSkin,
                _bottomIntermediateSkin,
                _overhang,
                _defaultSkinArea
            };
            var allTargets = targets.Where(e => e.TrueAny()).ToList();

            List<List<List<ScaledPoint>>> skinArea;

            // No non-empty targets gives an empty area, and one gives a deep copy of it. Two or
            // more, for example top-most and overhang, have their polygons concatenated and passed
            // to MergeArea.
            int countAllTargets = allTargets.Count;
            if (countAllTargets == 0)
            {
                skinArea = new List<List<List<ScaledPoint>>>();
            }
            else if (countAllTargets == 1)
            {
                skinArea = allTargets[0].DeepCopy();
            }
            else
            {
                skinArea = MergeArea(allTargets.SelectMany(e => e).ToList());
            }

            // Smoothed with the same constants as the solid area, and left empty when nothing
            // remains.
            _totalSkinArea = skinArea.TrueAny() ? SmoothArea(skinArea, ConstantProvider.GetConstant(11), false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195)) : new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// Used as the adapt delegate in SafeTransferInt. It rebuilds the infill with this layer's
        /// render helper and poly-transition setting.
        /// </summary>
        private IFiberInfill CloneFiberInfill(IFiberInfill infill0)
        {
            return infill0.NewSelf(PolyRenderHelper, GeometryHasPolyTransitions);
        }

        private ICellularInfill CloneCellularInfill(ICellularInfill infill0)
        {
            return infill0.NewSelf(PolyRenderHelper, GeometryHasPolyTransitions);
        }

        internal sealed partial class FillContext
        {
            /// <summary>
            /// Fields are set in FillPerimetersFromMacro: owner and macroLayer at the start, and
            /// sessionSets before the fiber transfer.
            /// </summary>
            public MicroLayerRegular owner;
            public HashSet<SessionSet> sessionSets;
            public MicroLayerMacro macroLayer;
        }
    }
}
