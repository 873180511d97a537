/*
 * Stores a slicing layer's area sets (skin reserved areas, infill, combined infill, support
 * infill, gap fill and wave expansion results) on the layer through static assigner and updater
 * helpers, which take the layer itself as their first argument. Each setter takes polygon sets as
 * nested lists of ScaledPoint, derives its own sets from them (prepared copies, overlaps and
 * boolean remainders) and then assigns them, and several finish by calling an updater or
 * ShellRecalculator.Recalculate so dependent state follows the new areas. Support infill fields
 * are written both by SetSupportInfillAreas and by SetGapFillAreas, so whichever runs last decides
 * their values.
 */
using Aura2;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Unity;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        public void SetBottomSolidSkinReservedArea(IEnumerable<List<List<ScaledPoint>>> area)
        {
            // A null area becomes an empty list, and each inner sequence is copied with ToList
            // before assignment, so later changes to the caller's outer list are not seen here;
            // the shell is recalculated only after the new bottom skin is in place.
            BottomSkinAssigner.Assign(this, area?.Select(x => x.ToList()).ToList() ?? new());
            ShellRecalculator.Recalculate(this);
        }
        internal void SetInfillReservedAreas(
            IEnumerable<List<List<ScaledPoint>>> topSkinReservedArea,
            IEnumerable<List<List<ScaledPoint>>> bridgeSkinReservedArea,
            IEnumerable<List<List<ScaledPoint>>> bottomSkinReservedArea)
        {
            // All three reserved areas are assigned before either updater runs, so the top and
            // bridge updates and the final recalculation see the complete new set; null inputs
            // become empty lists.
            TopSkinAssigner.Assign(this, topSkinReservedArea?.Select(x => x.ToList()).ToList() ?? new());
            BridgeSkinAssigner.Assign(this, bridgeSkinReservedArea?.Select(x => x.ToList()).ToList() ?? new());
            BottomSkinAssigner.Assign(this, bottomSkinReservedArea?.Select(x => x.ToList()).ToList() ?? new());
            TopSkinUpdater.Update(this, TopSkinProvider.Get(this).TrueAny());
            BridgeSkinUpdater.Update(this, BridgeSkinProvider.Get(this).TrueAny());
            ShellRecalculator.Recalculate(this);
        }
        private void UpdateSkinAreas()
        {
            // The skin area starts as a copy of the top skin, or empty when there is none; the
            // bridge and bottom steps below each pass a new value to the same assigner, so bottom
            // is passed last when it is present.
            SkinAreaAssigner.Assign(this, TopSkinProvider.Get(this).TrueAny() ? SingletonHolder5622.Copy(TopSkinProvider.Get(this)) : new());
            // With a non-empty outer boundary the bridge skin is merged with it, otherwise the
            // bridge skin is copied alone; the merge flag comes from ConstantProvider constant 0.
            if (BridgeSkinProvider.Get(this).TrueAny()) SkinAreaAssigner.Assign(this, OuterBoundaryProvider.Get(this).TrueAny() ? Holder1632.Merge(OuterBoundaryProvider.Get(this), BridgeSkinProvider.Get(this), ConstantProvider.GetConstant(0) != 0) : SingletonHolder5622.Copy(BridgeSkinProvider.Get(this)));
            if (BottomSkinProvider.Get(this).TrueAny()) SkinAreaAssigner.Assign(this, OuterBoundaryProvider.Get(this).TrueAny() ? Holder1632.Merge(OuterBoundaryProvider.Get(this), BottomSkinProvider.Get(this), ConstantProvider.GetConstant(0) != 0) : SingletonHolder5622.Copy(BottomSkinProvider.Get(this)));
            SkinAreaUpdater.Update(this, OuterBoundaryProvider.Get(this).TrueAny());
        }
        internal void SetInfillAreas(
            List<List<List<ScaledPoint>>> innerSkinInfill,
            List<List<List<ScaledPoint>>> seicallyAdvancedArea)
        {
            // Overlap is only computed when both the advanced area and the prepared infill have
            // content; for example an empty advanced area gives an empty overlap, so the remainder
            // is the infill run through ApplyBooleanArea against nothing.
            List<List<List<ScaledPoint>>> infillArea = innerSkinInfill.TrueAny() ? Holder0132.Prepare(innerSkinInfill) : new();
            List<List<List<ScaledPoint>>> overlapArea = (!seicallyAdvancedArea.TrueAny() || !infillArea.TrueAny()) ? new() : Holder2583.Compute(seicallyAdvancedArea, infillArea);
            InfillOverlapAssigner.Assign(this, overlapArea);
            // The infill area is stored as a copy, so the local list still used for the remainder
            // below is not the one held by the layer.
            InfillAreaAssigner.Assign(this, SingletonHolder5622.Copy(infillArea));
            InfillRemainderAssigner.Assign(this, infillArea.TrueAny() ? Holder1952.ApplyBooleanArea(infillArea, overlapArea, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(0) != 0, ConstantProvider.GetConstant(0) != 0) : new());
            InfillStateUpdater.Update(this, ConstantProvider.GetConstant(0) != 0);
        }
        internal void SetInfillPatternArea(List<List<List<ScaledPoint>>> patternArea)
        {
            InfillPatternAssigner.Assign(this, patternArea.TrueAny() ? Holder0132.Prepare(patternArea) : new());
        }
        internal void SetCombinedInfillAreas(
            List<List<List<ScaledPoint>>> innerSkinInfill,
            List<List<List<ScaledPoint>>> outerSkinInfill,
            List<List<List<ScaledPoint>>> seicallyAdvancedArea,
            List<List<List<ScaledPoint>>> advancedAreaInsidePlugs,
            List<List<List<ScaledPoint>>> additionalArea = null)
        {
            CombinedInfillStateUpdater.Update(this, ConstantProvider.GetConstant(0) != 0);
            // Null inputs are replaced by empty lists and then concatenated in order; for example
            // two inner polygons, one outer polygon and three nulls give a combined list of three
            // entries before Holder0132.Prepare.
            List<List<List<ScaledPoint>>> combinedArea = (innerSkinInfill ?? new()).Concat(outerSkinInfill ?? new())
                .Concat(seicallyAdvancedArea ?? new())
                .Concat(advancedAreaInsidePlugs ?? new())
                .Concat(additionalArea ?? new()).ToList();
            CombinedInfillAssigner.Assign(this, combinedArea.TrueAny() ? Holder0132.Prepare(combinedArea) : new());
        }
        internal void SetSupportInfillAreas(
            List<List<List<ScaledPoint>>> outerContourSegmented,
            List<List<List<ScaledPoint>>> innerStructureSegmented)
        {
            List<List<List<ScaledPoint>>> supportArea = outerContourSegmented.TrueAny() ? Holder0132.Prepare(outerContourSegmented) : new();
            // Same steps as SetInfillAreas: the overlap is taken only when both the inner
            // structure and the prepared support area have content, and the remainder comes from
            // ApplyBooleanArea with constant 3.
            List<List<List<ScaledPoint>>> overlapArea = (!innerStructureSegmented.TrueAny() || !supportArea.TrueAny()) ? new() : Holder2583.Compute(innerStructureSegmented, supportArea);
            SupportInfillAreaAssigner.Assign(this, supportArea);
            SupportInfillOverlapAssigner.Assign(this, overlapArea);
            SupportInfillRemainderAssigner.Assign(this, supportArea.TrueAny() ? Holder1952.ApplyBooleanArea(supportArea, overlapArea, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(0) != 0, ConstantProvider.GetConstant(0) != 0) : new());
            SupportInfillStateUpdater.Update(this, ConstantProvider.GetConstant(0) != 0);
        }
        internal void SetGapFillAreas(
            List<List<List<ScaledPoint>>> gapArea,
            List<List<List<ScaledPoint>>> boundaryArea)
        {
            List<List<List<ScaledPoint>>> preparedGapArea = gapArea.TrueAny() ? Holder4922.Prepare(gapArea) : new();
            // Gap overlap needs both a prepared gap area and a boundary area; otherwise it is
            // empty and the gap fill area keeps all of the prepared gap area passed through
            // SingletonHolder0026.Compute.
            List<List<List<ScaledPoint>>> gapOverlap = (!preparedGapArea.TrueAny() || !boundaryArea.TrueAny()) ? new() : SingletonHolder0016.Compute(boundaryArea, preparedGapArea);
            GapFillAreaAssigner.Assign(this, preparedGapArea.TrueAny() ? SingletonHolder0026.Compute(preparedGapArea, gapOverlap) : new());
            // Here the support infill fields are overwritten: area and remainder both get separate
            // copies of the gap overlap, and the overlap field is set to an empty list.
            SupportInfillAreaAssigner.Assign(this, SingletonHolder5622.Copy(gapOverlap));
            SupportInfillOverlapAssigner.Assign(this, new List<List<List<ScaledPoint>>>());
            SupportInfillRemainderAssigner.Assign(this, SingletonHolder5622.Copy(gapOverlap));
            SupportInfillStateUpdater.Update(this, ConstantProvider.GetConstant(0) != 0);
        }

        internal void SetWaveExpansionResult(TopBottomSurfaceWaveExpansion.Result waveExpansions)
        {
            // A null result throws ArgumentNullException before any field is touched; the five
            // parts read from the result are each copied before being combined into one stored
            // value.
            ArgumentNullException.ThrowIfNull(waveExpansions, nameof(waveExpansions));
            WaveExpansionAssigner.Assign(this, SelfInstanceHolder551.Create(
                SingletonHolder5622.Copy(Holder4883.Get(waveExpansions)),
                SingletonHolder5622.Copy(Holder4893.Get(waveExpansions)),
                SingletonHolder5622.Copy(Holder4903.Get(waveExpansions)),
                SingletonHolder5622.Copy(Holder4913.Get(waveExpansions)),
                SingletonHolder5622.Copy(Holder4923.Get(waveExpansions))));
        }
        /// <summary>
        /// Because of the Conditional attribute, the compiler drops calls to this method unless
        /// SLICING_DIAGNOSTICS is defined, and then the arguments are not evaluated.
        /// </summary>
        [Conditional("SLICING_DIAGNOSTICS")]
        private void LogSlicingDiagnostics(
            List<List<List<ScaledPoint>>> seicallyAdvancedArea,
            List<List<List<ScaledPoint>>> previousLayerOuterContourSegmented,
            List<List<List<ScaledPoint>>> previousLayerInnerStructureSegmented)
        {
        }
        public ICellularInfillProducer CellularInfillProducer => cellularInfillProducer;
        public IFiberInfillProducer FiberInfillProducer => fiberInfillProducer;
        /// <summary>
        /// Only code inside this class can replace AllArea, and reads return the stored list itself
        /// rather than a copy.
        /// </summary>
        public List<List<List<ScaledPoint>>> AllArea { get => allAreaValue; private set => allAreaValue = value; }
        public SurfaceGeometryD ModelAllArea { get => baseSurface; private set => baseSurface = value; }
    }
}
