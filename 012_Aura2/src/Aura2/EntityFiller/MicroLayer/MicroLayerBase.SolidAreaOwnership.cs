/*
 * Works out which fill role owns each part of a micro layer's solid area, and supplies helpers
 * that gather, split and mask those regions. ResolveSolidAreaOwnership takes working sets of the
 * per-role source regions, merges the solid-type sources, builds the remaining and infill areas,
 * and passes them in role groups to AssignSurfaceOwnership. It then reads each role's areas back
 * from SurfaceOwnership and narrows the solid and bridge source lists to what those roles were
 * given. It rejects a call while IsSolidOwnershipResolved is set or the layer is not full, and it
 * finishes by rebuilding insets and releasing the source areas. BuildSkinEntries splits regions
 * among skin entries in order, and ComputeMaskedSolidAreas picks out the solid parts covered by
 * internal bridge masks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.Slicer;

namespace Aura2.EntityFiller.MicroLayer
{
    /// <summary>
    /// Реализует базовый контейнер геометрии для инфилльного микрослоя: макроконтурная область, периметры, перекрытия и дополнительные массивы регионов.
    /// </summary>
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Without surface roles the answer comes from the raw region count; with roles it comes
        /// from the area assigned to the BottomIntermediateSkin role.
        /// </summary>
        public bool HasBottomIntermediateSkinInfillArea()
        {
            if (!this.MacroLayer.HasSurfaceRoles())
                return this.BottomIntermediateSkinInfillAreaRegions.Count > 0;

            return !this.MacroLayer.SurfaceRoles.SelectRole(FillSurfaceRole.BottomIntermediateSkin).IsEmptyArea();
        }

        public bool HasOverhangInfillArea()
        {
            // Counts raw source regions, not the areas the role is given after ownership is
            // resolved.
            return this.OverhangInfillAreaRegions.Count > 0;
        }

        public bool HasSolidAboveOverhangInfillArea()
        {
            return this.SolidAboveOverhangInfillAreaRegions.Count > 0;
        }

        /// <summary>
        /// These setters write the backing fields directly and run no other logic.
        /// </summary>
        public void SetIsTopMostMacroLayer(bool value) => 
            this.IsTopMostMacroLayerBacking = value;

        public void SetIsBottomMacroLayer(bool value) =>
            this.IsBottomMacroLayerBacking = value;

        public void SetIsBottomMostMacroLayer(bool value)=>
            this.IsBottomMostMacroLayerBacking = value;

        /// <summary>
        /// Очищает общую сплошную область микрослоя.
        /// </summary>
        public virtual void RebuildTotalSolidArea() => 
            this.TotalSolidArea.Clear();

        /// <summary>
        /// Собирает все исходные области заполнения микрослоя в один список.
        /// </summary>
        /// <returns>Список контуров, очищенных и готовых для последующей обработки слоя.</returns>
        internal List<List<List<ScaledPoint>>> CollectSolidAreas()
        {
            // Null region lists are dropped and SelectMany flattens the rest into one polygon
            // list, so sources holding 2 and 3 polygons give 5 entries, in the order of this
            // array.
            List<List<List<ScaledPoint>>> allFillAreasToFill =
                new[] {
                         this.TopMostSkinInfillAreaRegions,
                         this.TopIntermediateSkinInfillAreaRegions,
                         this.BridgeInfillAreaRegions,
                         this.BottomMostSkinInfillAreaRegions,
                         this.BottomIntermediateSkinInfillAreaRegions,
                         this.OverhangInfillAreaRegions,
                         this.SolidAboveOverhangInfillAreaRegions,
                         this.TopSolidInfillAreaRegions,
                         this.SolidInfillAreaRegions,
                         this.SkinInfillAreaRegions,
                         this.SolidFillAreaRegions
                     }.Where((List<List<List<ScaledPoint>>> region) =>
                        region != null)
                     .SelectMany((List<List<List<ScaledPoint>>> x) =>
                        x)
                     .ToList();


            // An empty result gets a new empty list, so Clean only runs on real contours.
            if (!allFillAreasToFill.TrueAny())
                return new List<List<List<ScaledPoint>>>();

            return allFillAreasToFill.Clean();
        }

        /// <summary>
        /// Распределяет сплошные области микрослоя по ролям поверхностей и сохраняет области каждой роли.
        /// </summary>
        public void ResolveSolidAreaOwnership()
        {
            // A second resolve is rejected while IsSolidOwnershipResolved is set.
            if (this.IsSolidOwnershipResolved)
                throw new InvalidOperationException(
                    $"SK0000000: {nameof(MicroLayerBase)}.BridgeFillSeqIndex!=0  is {this.LayerIndex}");

            // Ownership is only resolved once the layer reports itself full for the current layer.
            if (!IsFullForCurrentLayer())
                throw new InvalidOperationException(
                    $"SK0000001: {nameof(MicroLayerBase)}.IsFullForCurrentLayer K is {this.LayerIndex}");

            // Working sets for the solid and bridge sources; after ownership each one is
            // intersected with its role's owned area to get that source's final share.
            List<List<List<ScaledPoint>>> topSolidFillAreas =
                this.TopSolidInfillAreaRegions.toClone();
            List<List<List<ScaledPoint>>> solidInfillFillAreas =
                this.SolidInfillAreaRegions.toClone();
            List<List<List<ScaledPoint>>> solidAboveOverhangsFillAreas =
                this.SolidAboveOverhangInfillAreaRegions.toClone();
            List<List<List<ScaledPoint>>> skinInfillsFillAreas =
                this.SkinInfillAreaRegions.toClone();
            List<List<List<ScaledPoint>>> bridgeFillAreas =
                 this.BridgeInfillAreaRegions.toClone();

            // Shape contours come from the path sets that have them; the list is cleaned only when
            // it holds something.
            List<List<List<ScaledPoint>>> shapeFillAreas = this.ScaledPathSets
                .Where(HasShapeContours)
                .SelectMany(GetShapeContourSource)
                .ToList();
            shapeFillAreas = shapeFillAreas.TrueAny()
                ? shapeFillAreas.Clean()
                : new List<List<List<ScaledPoint>>>();

            // When shapes exist, ApplyBooleanArea combines them with the bridge areas; only the
            // branch without wave expansion uses this result.
            List<List<List<ScaledPoint>>> bridgeWithShapesFillAreas = shapeFillAreas.TrueAny()
                ? bridgeFillAreas.ApplyBooleanArea(shapeFillAreas, 0, true, true)
                : bridgeFillAreas.toClone();

            List<List<List<ScaledPoint>>> bottomMostSkinFillAreas =
                this.BottomMostSkinInfillAreaRegions.toClone();
            List<List<List<ScaledPoint>>> overhangFillAreas = 
                this.OverhangInfillAreaRegions.toClone();

            // Five solid-type sources are merged into the single Solid candidate;
            // SolidFillAreaRegions goes in directly rather than through a working set.
            List<List<List<ScaledPoint>>> solidFillsFillAreas = MergeAreas(
                [
                    topSolidFillAreas,
                    solidInfillFillAreas,
                    solidAboveOverhangsFillAreas,
                    this.SolidFillAreaRegions,
                    skinInfillsFillAreas
                ]);

            // sourceAreas, taken from the remaining layer area, is the area AssignSurfaceOwnership
            // divides among the roles.
            List<List<List<ScaledPoint>>> remainingAreas =
                this.BuildRemainingAreas([this.LayerAreas]);
            List<List<List<ScaledPoint>>> sourceAreas = remainingAreas.toClone();

            // On support layers, support paths are the perimeter areas minus the layer areas;
            // other layers get an empty list.
            this.supportPaths = this.IsSupportLayer
                ? this.PerimeterAreas.SubtractAreas(this.LayerAreas)
                : new List<List<List<ScaledPoint>>>();

            List<List<List<ScaledPoint>>> infillAreas = this.BuildInfillAreas(remainingAreas);
            // WasFullyMasked records IsFullyMasked right after BuildInfillAreas has run.
            this.WasFullyMasked = this.IsFullyMasked;

            // The wave-expansion call passes three role groups and no Overhang, BottomMostSkin or
            // TopMostSkin entries.
            if (this.UseSurfaceWaveExpansion)
            {
                this.SurfaceOwnership = AssignSurfaceOwnership(
                    sourceAreas,
                    this.GetSurfaceWaveExpansion(),
                    [
                        (FillSurfaceRole.BottomIntermediateSkin, this.BottomIntermediateSkinInfillAreaRegions),
                        (FillSurfaceRole.TopIntermediateSkin, this.TopIntermediateSkinInfillAreaRegions),
                        (FillSurfaceRole.Bridge, bridgeFillAreas)
                    ],
                    [
                        (FillSurfaceRole.Bridge, shapeFillAreas)
                    ],
                    [
                        (FillSurfaceRole.Solid, solidFillsFillAreas),
                        (FillSurfaceRole.Infill, infillAreas)
                    ]);
            }
            else
            {
                // Without wave expansion all roles go in one list in this order. Bridge appears
                // twice: once as bridges combined with shapes and once as the shapes alone.
                this.SurfaceOwnership = AssignSurfaceOwnership(
                    sourceAreas,
                    [
                        (FillSurfaceRole.Overhang, overhangFillAreas),
                        (FillSurfaceRole.BottomMostSkin, bottomMostSkinFillAreas),
                        (FillSurfaceRole.TopMostSkin, this.TopMostSkinInfillAreaRegions),
                        (FillSurfaceRole.BottomIntermediateSkin, this.BottomIntermediateSkinInfillAreaRegions),
                        (FillSurfaceRole.TopIntermediateSkin, this.TopIntermediateSkinInfillAreaRegions),
                        (FillSurfaceRole.Bridge, bridgeWithShapesFillAreas),
                        (FillSurfaceRole.Bridge, shapeFillAreas),
                        (FillSurfaceRole.Solid, solidFillsFillAreas),
                        (FillSurfaceRole.Infill, infillAreas)
                    ]);
            }

            this.TopMostSkinFillAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.TopMostSkin);

            // The skin history is extended with the raw source regions and the layer count, not
            // with the owned areas read just above.
            this.TopMostSkinHistory = AppendSkinHistory(
                this.TopMostSkinHistory,
                this.TopMostSkinInfillAreaRegions,
                this.TopMostSkinLayerCount);
            this.TopIntermediateSkinFillAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.TopIntermediateSkin);

            this.TopIntermediateSkinHistory = AppendSkinHistory(
                this.TopIntermediateSkinHistory,
                this.TopIntermediateSkinInfillAreaRegions,
                this.TopIntermediateSkinLayerCount);
            List<List<List<ScaledPoint>>> bridgeOwnedAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.Bridge);

            // bottomSurfaceAreas keeps the whole Bridge-owned area, shape parts included, while
            // BridgeFillAreas keeps only the part that also lies in the bridge sources.
            this.bottomSurfaceAreas = bridgeOwnedAreas.toClone();
            this.BridgeFillAreas = bridgeFillAreas.IntersectAreas(bridgeOwnedAreas);

            this.BottomMostSkinFillAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.BottomMostSkin);
            this.BottomIntermediateSkinFillAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.BottomIntermediateSkin);

            this.BottomIntermediateSkinHistory = AppendSkinHistory(
                this.BottomIntermediateSkinHistory,
                this.BottomIntermediateSkinInfillAreaRegions,
                this.BottomIntermediateSkinLayerCount);
            this.OverhangFillAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.Overhang);

            List<List<List<ScaledPoint>>> solidOwnedAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.Solid);
            // cachedArea holds the whole Solid-owned area; the lines below split it back into the
            // sources that formed the Solid candidate.
            this.cachedArea = solidOwnedAreas.toClone();

            this.InfillFillAreas =
                this.SurfaceOwnership.GetAreas(FillSurfaceRole.Infill);
            // Each solid source is intersected with the Solid-owned area, so its share is whatever
            // part of it the Solid role kept.
            this.TopSolidFillAreas = topSolidFillAreas.IntersectAreas(solidOwnedAreas);

            this.SolidInfillFillAreas = solidInfillFillAreas.IntersectAreas(solidOwnedAreas);
            this.SolidAboveOverhangFillAreas = solidAboveOverhangsFillAreas.IntersectAreas(solidOwnedAreas);

            this.SolidFillAreas = this.SolidFillAreaRegions.IntersectAreas(solidOwnedAreas);
            this.SkinFillAreas = skinInfillsFillAreas.IntersectAreas(solidOwnedAreas);

            // The top and bottom skin lists are emptied once ownership has been resolved.
            this.TopSkinInfillAreas.Clear();
            this.BottomSkinAreas.Clear();

            // Insets are rebuilt from the new per-role areas before accumulatedArea is applied.
            this.RebuildInsets();
            this.ApplyInsetResult(this.accumulatedArea);

            // The applied flag is set before the source areas are released, and the release comes
            // after the last read of the raw region lists above.
            this.SolidOwnershipApplied = true;
            this.ReleaseSourceAreas();
        }

        /// <summary>
        /// Распределяет области по записям оболочки: каждая запись получает пересечение своих контуров с ещё не распределёнными областями,
        /// а оставшаяся часть добавляется отдельной записью с ролью по умолчанию.
        /// </summary>
        /// <param name="skinEntries">Исходные записи оболочки.</param>
        /// <param name="regions">Распределяемые области.</param>
        /// <param name="defaultRole">Роль для нераспределённого остатка.</param>
        /// <returns>Список новых записей оболочки.</returns>
        private static List<SkinEntry> BuildSkinEntries(
            IReadOnlyList<SkinEntry> skinEntries,
            List<List<List<ScaledPoint>>> regions,
            int defaultRole)
        {
            // With no regions the result is empty, however many entries are given.
            if (!regions.TrueAny())
                return new List<SkinEntry>();

            List<SkinEntry> _skinEntries = new List<SkinEntry>();
            // Earlier entries take their overlap first. For example, if entry 1 covers the left
            // half of a square region and entry 2 covers all of it, entry 1 gets the left half,
            // entry 2 the right half, and no default entry is added.
            List<List<List<ScaledPoint>>> skin_regions = regions.toClone();

            if (skinEntries != null)
            {
                foreach (SkinEntry _skinEntry in skinEntries)
                {
                    // Null entries and entries without regions take no area.
                    if (_skinEntry == null || 
                        !_skinEntry.Regions.TrueAny())
                        continue;

                    // Once every region has been handed out, the remaining entries are skipped.
                    if (!skin_regions.TrueAny())
                        continue;

                    List<List<List<ScaledPoint>>> targetRegionOut =
                       skin_regions.ClipTo(_skinEntry.CleanContourRegions());
                    if (targetRegionOut.TrueAny())
                        _skinEntries.Add(
                            targetRegionOut.BuildRegionBundle(
                                _skinEntry.FillRole));
                   
                    // The entry's contours are removed from the pool after clipping, so no later
                    // entry or the default can receive the same area.
                    skin_regions =
                        skin_regions.SubtractAreas(_skinEntry.CleanContourRegions());
                }
            }

            // Whatever no entry claimed becomes one bundle with the default role.
            if (skin_regions.TrueAny())
                _skinEntries.Add(skin_regions.BuildRegionBundle(defaultRole));

            return _skinEntries;
        }

        private bool HasInternalBridgeEntity()
        {
            // This needs three things together: the setting enabled, the InternalBridge flag set,
            // and a non-null InternalBridgeSource.
            if (this.Context.GetSettings().IsInternalBridgeEnabled)
            {
                if (this.LayerEntity.HasFlag(LayerEntity.InternalBridge))
                    return this.InternalBridgeSource != null;
            }

            return false;
        }

        /// <summary>
        /// This property reads and writes the isDisposed field, so the two share one state.
        /// </summary>
        internal bool SolidAreaResolved
        {
            get => this.isDisposed;
            private set => this.isDisposed = value;
        }

        private bool HasActiveInternalMask()
        {
            // A fully masked layer counts as masked even with no valid mask entries.
            if (!this.IsFullyMasked)
                return this.InternalMasks.Any(IsMaskLayerEntityValid);

            return true;
        }

        private List<List<List<ScaledPoint>>> ComputeMaskedSolidAreas(List<List<List<ScaledPoint>>> solidAreas)
        {
            // With no solid areas or no internal masks, nothing is masked.
            if (!solidAreas.TrueAny() || !this.HasInternalMasks)
                return new List<List<List<ScaledPoint>>>();

            // Support layers limit the solid areas to MaskBoundaryAreas first; other layers use
            // all of them.
            List<List<List<ScaledPoint>>> clippedAreas = this.IsSupportLayer
                ? this.MaskBoundaryAreas.IntersectAreas(solidAreas)
                : solidAreas.toClone();

            if (!clippedAreas.TrueAny())
                return new List<List<List<ScaledPoint>>>();

            List<List<List<ScaledPoint>>> maskedAreas = new List<List<List<ScaledPoint>>>();

            // A fully masked layer gives its whole clipped area, and mask pieces are added on top
            // of it.
            if (this.IsFullyMasked)
                maskedAreas.AddRange(clippedAreas.toClone());

            // Only masks that have the internal bridge setting enabled, carry the InternalBridge
            // flag and have a payload contribute. Each adds its mask area within the clipped area,
            // and these pieces may overlap before Clean runs.
            foreach (InternalMask mask in this.InternalMasks)
            {
                if (!mask.Context.GetSettings().IsInternalBridgeEnabled)
                    continue;

                if (!mask.LayerEntity.HasFlag(LayerEntity.InternalBridge))
                    continue;

                if (mask.Payload != null)
                    maskedAreas.AddRange(mask.GetMaskArea().IntersectAreas(clippedAreas));
            }

            if (!maskedAreas.TrueAny())
                return new List<List<List<ScaledPoint>>>();

            return maskedAreas.Clean();
        }
    }
}
