/*
 * Fills a micro-layer entity's geometry and keeps area properties and accumulation helpers for it.
 * RebuildEntity reads the layer region and a frame found for it, while ResetEntityState reads the
 * stored partition and the model frame. Both pass each frame category through
 * GeometryKeyBuilder.ToPaths into a per-category writer. LoadFromPartition stores a partition,
 * writes a modified copy of the model frame through LayerOutputApplier, and derives upper surfaces
 * from the partition's infill. The side and support helpers share the hasCustomInner,
 * hasCustomOuter and hasPendingFill flags, so earlier calls decide whether later conditional calls
 * have any effect.
 */
namespace Aura2.EntityFiller.MicroLayer
{
    using Aura2.Aura.Engine.Util.GeometryBasics;
    using Aura2.EntityFiller.Mask;
    using Aura2.LayersStruct;
    using Geometry;
    using Slicer;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Abstract base for micro-layer implementations.
    /// Holds core computation and geometry data.
    /// </summary>
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        /// <summary>
        /// Rebuilds the micro-layer entity from its layer region and surface frame.
        /// </summary>
        internal void RebuildEntity()
        {
            // The role check comes before anything is written, so a region that is not a micro
            // layer throws and leaves the entity's stored geometry as it was.
            if (!MacroLayerCheck.IsMicroLayer(LayerRegionSource.GetRegion(this)))
            {
                throw new InvalidOperationException("entity role error:");
            }

            // Unlinked regions also abort the rebuild before any writes. The message places the
            // count from Holder2493.CountUnlinkedRegions between two StringTable format strings.
            if (UnlinkedRegionCheck.HasUnlinkedRegions(this))
            {
                throw new InvalidOperationException($"{StringTable.GetFormatString(51745)}{Holder2493.CountUnlinkedRegions(this)}{StringTable.GetFormatString(51828)}");
            }

            // The role is read from the region, mapped by LayerRoleMapper and stored on the
            // entity. The gap flag is then written back with the value GapFlagReader currently
            // reports for this entity.
            LayerRoleWriter.SetRole(this, LayerRoleMapper.MapRole(LayerRoleSource.GetRole(LayerRegionSource.GetRegion(this))));
            GapFlagWriter.SetUsesGap(this, GapFlagReader.UsesGap(this));
            // Here the frame is looked up from the region through SurfaceFinder. ResetEntityState
            // takes it from LayerModelProvider.GetFrame instead.
            SurfaceGroup.SurfaceFrame frame = SurfaceFinder.FindFrame(LayerRegionSource.GetRegion(this));

            // Each frame category is converted to nested point paths and handed to its own writer.
            // ResetEntityState repeats this sequence from infill through solid, so a new category
            // usually has to be added in both places.
            InfillPathWriter.SetInfillPaths(this, GeometryKeyBuilder.ToPaths(FrameInfillReader.GetInfill(frame)));
            SparsePathWriter.SetSparsePaths(this, GeometryKeyBuilder.ToPaths(Holder0623.GetSparse(frame)));
            BridgePathWriter.SetBridgePaths(this, GeometryKeyBuilder.ToPaths(FrameBridgeReader.GetBridge(frame)));
            OverhangPathWriter.SetOverhangPaths(this, GeometryKeyBuilder.ToPaths(FrameOverhangReader.GetOverhang(frame)));
            PerimeterPathWriter.SetPerimeterPaths(this, GeometryKeyBuilder.ToPaths(FramePerimeterReader.GetPerimeter(frame)));
            InnerPerimeterPathWriter.SetInnerPerimeterPaths(this, GeometryKeyBuilder.ToPaths(FrameInnerPerimeterReader.GetInnerPerimeter(frame)));
            GapPathWriter.SetGapPaths(this, GeometryKeyBuilder.ToPaths(Holder0573.GetGap(frame)));
            IroningPathWriter.SetIroningPaths(this, GeometryKeyBuilder.ToPaths(FrameIroningReader.GetIroning(frame)));
            SupportPathWriter.SetSupportPaths(this, GeometryKeyBuilder.ToPaths(FrameSupportReader.GetSupport(frame)));
            // Insets and solids go through InsetRegistrar and SolidOwnershipStore rather than
            // plain path writers, so they may do more than store the paths.
            InsetRegistrar.RegisterInsets(this, GeometryKeyBuilder.ToPaths(FrameInsetReader.GetInsets(frame)));
            SolidOwnershipStore.StoreSolid(this, GeometryKeyBuilder.ToPaths(FrameSolidReader.GetSolid(frame)));
            // Only RebuildEntity writes the outer boundary. ResetEntityState leaves whatever
            // boundary was set by the last rebuild.
            OuterBoundaryWriter.SetOuterBoundary(this, GeometryKeyBuilder.ToPaths(FrameOuterBoundaryReader.GetOuterBoundary(frame)));

            // Upper, lower and mask keys are taken from the region's surfaces here.
            // ResetEntityState takes them from the entity-level surface readers, which
            // LoadFromPartition sets.
            UpperKeyWriter.SetUpperKeys(this, SurfaceKeyConverter.ToKeys(RegionUpperSurfaceReader.GetUpperSurfaces(LayerRegionSource.GetRegion(this))));
            LowerKeyWriter.SetLowerKeys(this, SurfaceKeyConverter.ToKeys(RegionLowerSurfaceReader.GetLowerSurfaces(LayerRegionSource.GetRegion(this))));
            MaskKeyWriter.SetMaskKeys(this, SurfaceKeyConverter.ToKeys(RegionMaskSurfaceReader.GetMaskSurfaces(LayerRegionSource.GetRegion(this))));

            // The region's role is passed to SurfaceRoleSelector once with FillSurfaceRole.Bottom
            // and once with FillSurfaceRole.Top. The top selection is stored in cachedArea. These
            // fields hold path lists, not SurfaceGeometryD values.
            bottomSurfaceAreas = GeometryKeyBuilder.ToPaths(SurfaceRoleSelector.SelectSurface(LayerRoleSource.GetRole(LayerRegionSource.GetRegion(this)), FillSurfaceRole.Bottom));
            cachedArea = GeometryKeyBuilder.ToPaths(SurfaceRoleSelector.SelectSurface(LayerRoleSource.GetRole(LayerRegionSource.GetRegion(this)), FillSurfaceRole.Top));
            // Bridge regions, accumulated area and support paths are also taken from the region.
            // accumulatedArea must be assigned before InsetResultApplier.Apply below, which
            // receives it.
            bridgeRegions = GeometryKeyBuilder.ToPaths(RegionBridgeReader.GetBridgeRegions(LayerRegionSource.GetRegion(this)));
            accumulatedArea = GeometryKeyBuilder.ToPaths(RegionAccumulatedReader.GetAccumulatedArea(LayerRegionSource.GetRegion(this)));
            supportPaths = GeometryKeyBuilder.ToPaths(RegionSupportReader.GetSupportPaths(LayerRegionSource.GetRegion(this)));

            // The skin entry lists are cleared in place rather than replaced, so any code holding
            // these list references sees them empty afterwards.
            TopSkinInfillSource.GetEntries(this).Clear();
            BottomSkinSource.GetEntries(this).Clear();

            // InsetResultApplier runs only after every path category and key set above has been
            // written, and before the rebuilt flag is set.
            InsetResultApplier.Apply(this, accumulatedArea);
            // The rebuilt flag is set only when every earlier step returned normally. An exception
            // from any earlier call leaves this line unreached.
            RebuildFlagWriter.SetRebuilt(this, true);

            // Holder0503.Complete is the final step, run after the rebuilt flag is already true.
            Holder0503.Complete(this);
        }

        /// <summary>
        /// Resets the micro-layer entity state from its partition and surface frame.
        /// </summary>
        internal void ResetEntityState()
        {
            // ResetEntityState first requires LinkedRegionCheck.IsUpdated and then the micro-layer
            // role. It throws on either failure before any list is cleared.
            if (!LinkedRegionCheck.IsUpdated(this))
            {
                throw new InvalidOperationException("LinkedRegion not updated)");
            }
            if (!MacroLayerCheck.IsMicroLayer(LayerRegionSource.GetRegion(this)))
            {
                throw new InvalidOperationException(StringTable.GetFormatString(62894));
            }
            // Four entry lists are cleared here: top skin, bottom skin, filler and link.
            // RebuildEntity clears only the first two.
            TopSkinInfillSource.GetEntries(this).Clear();
            BottomSkinSource.GetEntries(this).Clear();
            FillerEntrySource.GetEntries(this).Clear();
            LinkEntrySource.GetEntries(this).Clear();

            // The partition is read back through PartitionSource. Its sparse, bridge, infill, gap
            // and outer parts are converted to paths and passed to BuildPathSet in that order,
            // which the callee's parameter order must match.
            SurfacePartitionD.Result partition = PartitionSource.GetPartition(this);
            PathSetWriter.SetPathSet(this, SelfInstanceHolder551.BuildPathSet(GeometryKeyBuilder.ToPaths(SelfInstanceHolder383.GetSparse(partition)), GeometryKeyBuilder.ToPaths(SelfInstanceHolder382.GetBridge(partition)), GeometryKeyBuilder.ToPaths(SelfInstanceHolder381.GetInfill(partition)), GeometryKeyBuilder.ToPaths(SelfInstanceHolder385.GetGap(partition)), GeometryKeyBuilder.ToPaths(SelfInstanceHolder384.GetOuter(partition))));

            // The frame comes from LayerModelProvider.GetFrame, the same source LoadFromPartition
            // copies from before changing categories and applying them through LayerOutputApplier.
            SurfaceGroup.SurfaceFrame frame = LayerModelProvider.GetFrame(this);
            InfillPathWriter.SetInfillPaths(this, GeometryKeyBuilder.ToPaths(FrameInfillReader.GetInfill(frame)));
            SparsePathWriter.SetSparsePaths(this, GeometryKeyBuilder.ToPaths(Holder0623.GetSparse(frame)));
            BridgePathWriter.SetBridgePaths(this, GeometryKeyBuilder.ToPaths(FrameBridgeReader.GetBridge(frame)));
            OverhangPathWriter.SetOverhangPaths(this, GeometryKeyBuilder.ToPaths(FrameOverhangReader.GetOverhang(frame)));
            PerimeterPathWriter.SetPerimeterPaths(this, GeometryKeyBuilder.ToPaths(FramePerimeterReader.GetPerimeter(frame)));
            InnerPerimeterPathWriter.SetInnerPerimeterPaths(this, GeometryKeyBuilder.ToPaths(FrameInnerPerimeterReader.GetInnerPerimeter(frame)));
            GapPathWriter.SetGapPaths(this, GeometryKeyBuilder.ToPaths(Holder0573.GetGap(frame)));
            IroningPathWriter.SetIroningPaths(this, GeometryKeyBuilder.ToPaths(FrameIroningReader.GetIroning(frame)));
            SupportPathWriter.SetSupportPaths(this, GeometryKeyBuilder.ToPaths(FrameSupportReader.GetSupport(frame)));
            InsetRegistrar.RegisterInsets(this, GeometryKeyBuilder.ToPaths(FrameInsetReader.GetInsets(frame)));
            SolidOwnershipStore.StoreSolid(this, GeometryKeyBuilder.ToPaths(FrameSolidReader.GetSolid(frame)));

            // Keys come from the entity's own upper, lower and mask surfaces. After
            // LoadFromPartition these are the infill islands and two empty arrays.
            UpperKeyWriter.SetUpperKeys(this, SurfaceKeyConverter.ToKeys(EntityUpperSurfaceReader.GetUpperSurfaces(this)));
            LowerKeyWriter.SetLowerKeys(this, SurfaceKeyConverter.ToKeys(EntityLowerSurfaceReader.GetLowerSurfaces(this)));
            MaskKeyWriter.SetMaskKeys(this, SurfaceKeyConverter.ToKeys(EntityMaskSurfaceReader.GetMaskSurfaces(this)));

            // Both flags are derived from the frame's raw geometry before any path conversion. For
            // example, an empty bridge category in the frame sets HasBridge to false, even if
            // bridge paths were written earlier.
            InfillFlagWriter.SetHasInfill(this, !Holder2392.IsEmpty(FrameInfillReader.GetInfill(frame)));
            BridgeFlagWriter.SetHasBridge(this, !Holder2392.IsEmpty(FrameBridgeReader.GetBridge(frame)));
        }

        /// <summary>
        /// Creates skin entries from surface keys.
        /// </summary>
        /// <param name="keys">The surface keys.</param>
        /// <returns>The skin entries.</returns>
        private static System.Collections.Generic.List<SkinEntry> ConvertToSkinEntries(System.Collections.Generic.IReadOnlyList<SurfaceKey> keys)
        {
            // Null keys yield a new empty list, and ToList never returns null, so the ?? branch
            // only covers null input. Otherwise each key maps to one entry in order, so three keys
            // give a list of three SkinEntry objects.
            return (keys == null ? null : keys.Select<SurfaceKey, SkinEntry>(DelegateCache.DelegateTargets.CreateSkinEntry).ToList())
                ?? new System.Collections.Generic.List<SkinEntry>();
        }

        /// <summary>
        /// Computes the dynamic gap portion for a micro area.
        /// </summary>
        /// <param name="area">The current micro area.</param>
        /// <param name="gapArea">The gap area geometry.</param>
        /// <returns>The computed dynamic gap geometry.</returns>
        private Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD SubtractMasks(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD area, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD gapArea)
        {
            // An empty area or a disabled dynamic-gap setting returns Holder2342.Empty() at once.
            // The gap geometry and the masks are then never examined.
            if (Holder2392.IsEmpty(area) || !DynamicGapCheck.IsEnabled(this))
            {
                return Holder2342.Empty();
            }

            // Subtract receives gapArea first and area second. When the difference is empty the
            // method returns early, so no mask can contribute on its own.
            SurfaceGeometryD result = SelfInstanceHolder238.Subtract(gapArea, area);
            if (Holder2392.IsEmpty(result))
            {
                return Holder2342.Empty();
            }

            // The difference itself is included in the combined output only when this entity uses
            // the gap. Otherwise only mask-derived pieces are combined.
            List<SurfaceGeometryD> subtractors = new List<SurfaceGeometryD>();
            if (GapFlagReader.UsesGap(this))
            {
                subtractors.Add(result);
            }

            // A mask counts only when its settings are active, its entity flags include
            // LayerEntity.Mask and it has a non-null payload. The list is materialised once before
            // the loop.
            List<InternalMask> matches = EntityEnumerable.GetMasks(this)
                .Where(item =>
                    ConditionProvider.IsActive(SingletonHolder2975.GetSettings(Holder4833.GetSettingsKey(item))) &&
                    EntityPropertyReader.GetEntityFlags(item).HasFlag(LayerEntity.Mask) &&
                    MaskPayloadReader.GetPayload(item) != null).ToList();

            foreach (InternalMask match in matches)
            {
                // Each mask area is converted to a surface and passed to Subtract as the first
                // argument, with the gap difference as the second. This gives one piece per
                // matching mask.
                subtractors.Add(SelfInstanceHolder238.Subtract(SurfaceConverter.ToSurface(MaskAreaAccess.GetMaskArea(match)), result));
            }

            // Combine receives zero or more pieces. With gap use off and no matching masks, the
            // list passed to it is empty.
            return Holder4262.Combine(subtractors);
        }

        /// <summary>
        /// Loads the micro-layer geometry from the supplied partition slice.
        /// </summary>
        /// <param name="inner">The partition slice.</param>
        internal void LoadFromPartition(ShellPlan.PartitionSlice inner)
        {
            // The null check and role check both run before the partition is stored, so a bad call
            // leaves the entity's partition unchanged.
            ArgumentNullException.ThrowIfNull(inner, nameof(inner));
            if (!MacroLayerCheck.IsMicroLayer(LayerRegionSource.GetRegion(this)))
            {
                throw new InvalidOperationException("entity role error:");
            }

            // The slice's partition result is stored first. ResetEntityState later reads the
            // partition through PartitionSource.
            Aura2.Aura.Engine.Util.GeometryBasics.SurfacePartitionD.Result result = SliceResultReader.GetResult(inner);
            PartitionWriter.SetPartition(this, result);

            // The model frame is passed through Holder0563.CloneFrame, and every setter below acts
            // on the returned frame, not on the one LayerModelProvider returned.
            SurfaceGroup.SurfaceFrame frame = Holder0563.CloneFrame(LayerModelProvider.GetFrame(this));
            // Infill, bridge, sparse and gap come from the partition result, while shell and inner
            // come straight from the slice.
            FrameInfillWriter.SetInfill(frame, SelfInstanceHolder381.GetInfill(result));
            Holder0633.SetShell(frame, SliceShellReader.GetShell(inner));
            FrameBridgeWriter.SetBridge(frame, SelfInstanceHolder382.GetBridge(result));
            FrameInnerWriter.SetInner(frame, SliceInnerReader.GetInner(inner));
            FrameSparseWriter.SetSparse(frame, SelfInstanceHolder383.GetSparse(result));
            // Overhang, ironing and support are reset to Holder2342.Empty(), so any values copied
            // from the model frame for these categories do not reach LayerOutputApplier.
            FrameOverhangWriter.SetOverhang(frame, Holder2342.Empty());
            FrameIroningWriter.SetIroning(frame, Holder2342.Empty());
            FrameSupportWriter.SetSupport(frame, Holder2342.Empty());
            Holder0583.SetGap(frame, SelfInstanceHolder385.GetGap(result));
            // The frame is applied only after all nine categories are set.
            LayerOutputApplier.Apply(this, frame);
            // The partition's infill is split into islands and each island is resolved to a
            // SurfaceKey. For example, infill made of two separate islands yields an array of two
            // upper keys.
            EntityUpperSurfaceWriter.SetUpperSurfaces(this, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(Holder3822.SplitIslands(SelfInstanceHolder381.GetInfill(result)), ResolveSurface)));
            // Lower and mask surfaces are replaced by empty arrays, so a later ResetEntityState
            // writes empty lower and mask keys.
            EntityLowerSurfaceWriter.SetLowerSurfaces(this, System.Array.Empty<SurfaceKey>());
            EntityMaskSurfaceWriter.SetMaskSurfaces(this, System.Array.Empty<SurfaceKey>());
            // The flags are taken from the partition result rather than from the frame, although
            // both hold the same infill and bridge geometry here.
            InfillFlagWriter.SetHasInfill(this, !Holder2392.IsEmpty(SelfInstanceHolder381.GetInfill(result)));
            BridgeFlagWriter.SetHasBridge(this, !Holder2392.IsEmpty(SelfInstanceHolder382.GetBridge(result)));
        }

        /// <summary>
        /// Gets or sets the solid infill area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD SolidInfillArea
        {
            get
            {
                return solidInfillArea;
            }
            private set
            {
                solidInfillArea = value;
            }
        }

        /// <summary>
        /// Gets or sets the sparse infill area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD SparseInfillArea
        {
            get
            {
                return overhangSurface;
            }
            private set
            {
                overhangSurface = value;
            }
        }

        /// <summary>
        /// Gets or sets the bridge area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD BridgeArea
        {
            get
            {
                return bridgeArea;
            }
            private set
            {
                bridgeArea = value;
            }
        }

        private Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD bful;
        /// <summary>
        /// Gets or sets the overhang area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD OverhangArea
        {
            get
            {
                return bful;
            }
            private set
            {
                bful = value;
            }
        }

        private Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD bfum;
        /// <summary>
        /// Gets or sets the perimeter area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD PerimeterArea
        {
            get
            {
                return bfum;
            }
            private set
            {
                bfum = value;
            }
        }

        private Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD bfun;
        /// <summary>
        /// Gets or sets the inner perimeter area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD InnerPerimeterArea
        {
            get
            {
                return bfun;
            }
            private set
            {
                bfun = value;
            }
        }

        /// <summary>
        /// Gets or sets the gap area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD GapArea
        {
            get
            {
                return gapArea;
            }
            private set
            {
                gapArea = value;
            }
        }

        private Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD bfup;
        /// <summary>
        /// Gets or sets the ironing area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD IroningArea
        {
            get
            {
                return bfup;
            }
            private set
            {
                bfup = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the top skin is filled.
        /// </summary>
        internal bool IsTopSkinFilled
        {
            get
            {
                return isTopSkinFilled;
            }
            private set
            {
                isTopSkinFilled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the bottom skin is filled.
        /// </summary>
        internal bool IsBottomSkinFilled
        {
            get
            {
                return isBottomSkinFilled;
            }
            private set
            {
                isBottomSkinFilled = value;
            }
        }

        /// <summary>
        /// Gets or sets the support area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD SupportArea
        {
            get
            {
                return supportArea;
            }
            private set
            {
                supportArea = value;
            }
        }

        private Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD bfut;
        /// <summary>
        /// Gets or sets the raft area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD RaftArea
        {
            get
            {
                return bfut;
            }
            private set
            {
                bfut = value;
            }
        }

        /// <summary>
        /// Gets or sets the thin wall area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD ThinWallArea
        {
            get
            {
                return roofSurface;
            }
            private set
            {
                roofSurface = value;
            }
        }

        /// <summary>
        /// Gets or sets the bridging area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD BridgingArea
        {
            get
            {
                return bridgingArea;
            }
            private set
            {
                bridgingArea = value;
            }
        }

        /// <summary>
        /// Gets or sets the top surface area.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD TopSurfaceArea
        {
            get
            {
                return topSurfaceArea;
            }
            private set
            {
                topSurfaceArea = value;
            }
        }

        /// <summary>
        /// Gets the effective skin area built from the custom or default outer and inner surfaces.
        /// </summary>
        internal Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD EffectiveSkinArea
        {
            get
            {
                // Computed on every read, with no caching. The outer part is ceilingSurface when a
                // custom outer was set, otherwise the converted base area. The inner part is
                // floorSurface when a custom inner was set, otherwise the converted extra area.
                // The two parts are united.
                return SelfInstanceHolder249.Unite(hasCustomOuter ? ceilingSurface : SurfaceConverter.ToSurface(BaseAreaSource.GetBaseArea(this)), hasCustomInner ? floorSurface : SurfaceConverter.ToSurface(ExtraAreaSource.GetExtraArea(this)));
            }
        }

        /// <summary>
        /// Configures custom geometry for the supplied left or right surface.
        /// </summary>
        /// <param name="geometry">The geometry to configure.</param>
        /// <param name="left">True when configuring the left surface; otherwise false.</param>
        internal void SetCustomOuter(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD geometry, bool left)
        {
            // The geometry is written first, and the stored snapshot is then read back from the
            // surface reader, so it reflects whatever OwnerSideUtils stored. A left call marks the
            // inner side custom and saves floorSurface; a right call marks the outer side and
            // saves ceilingSurface.
            OwnerSideUtils.SetByLeftOrRight(this, geometry, left);
            if (left)
            {
                hasCustomInner = true;
                floorSurface = InnerSurfaceReader.GetInnerSurface(this);
                return;
            }

            // The custom flags are only ever set to true in this file. After one call per side,
            // EffectiveSkinArea keeps using the saved snapshots.
            hasCustomOuter = true;
            ceilingSurface = OuterSurfaceReader.GetOuterSurface(this);
        }

        /// <summary>
        /// Sets the left or right surface unless a custom one is already set.
        /// </summary>
        /// <param name="geometry">The surface geometry.</param>
        /// <param name="left">True when updating the left surface; otherwise false.</param>
        internal void ApplyCustomOuterIfEnabled(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD geometry, bool left)
        {
            // The left side is guarded by hasCustomInner and the right by hasCustomOuter. After
            // SetCustomOuter(g, true), left calls here are ignored while right calls still write.
            if ((left ? hasCustomInner : hasCustomOuter))
            {
                return;
            }

            OwnerSideUtils.SetByLeftOrRight(this, geometry, left);
        }

        /// <summary>
        /// Merges and simplifies geometry into the supplied left or right surface.
        /// </summary>
        /// <param name="geometry">The geometry to merge.</param>
        /// <param name="left">True when updating the left surface; otherwise false.</param>
        internal void UpdateInfillGeometry(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD geometry, bool left)
        {
            // Empty input is a no-op, so the stored surface is not even simplified again.
            if (Holder2392.IsEmpty(geometry))
            {
                return;
            }

            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD current = left ? InnerSurfaceReader.GetInnerSurface(this) : OuterSurfaceReader.GetOuterSurface(this);
            // The first geometry for a side is taken as is. Later ones are united with the current
            // surface and simplified with ConstantProvider.GetConstant(2) and true.
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD val = Holder2392.IsEmpty(current) ? geometry : SurfaceSimplifier.Simplify(SelfInstanceHolder249.Unite(current, geometry), ConstantProvider.GetConstant(2), true);
            // A second simplification with ConstantProvider.GetConstant(11) and false is always
            // applied, so even the first geometry for a side passes through one simplification.
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD next = SurfaceSimplifier.Simplify(val, ConstantProvider.GetConstant(11), false);

            // Left stores into the inner surface and right into the outer surface, matching the
            // side mapping in SetCustomOuter.
            if (left)
            {
                InnerSurfaceWriter.SetInnerSurface(this, next);
            }
            else
            {
                OuterSurfaceWriter.SetOuterSurface(this, next);
            }
        }

        /// <summary>
        /// Adds geometry to the top and bottom paths.
        /// </summary>
        /// <param name="leftArea">The top geometry.</param>
        /// <param name="rightArea">The bottom geometry.</param>
        internal void SetBoundaryPair(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD leftArea, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD rightArea)
        {
            // Both paths grow by union, so repeated calls accumulate. leftArea always goes to the
            // top path and rightArea to the bottom path.
            TopPathWriter.SetTopPath(this, SelfInstanceHolder249.Unite(TopPathReader.GetTopPath(this), leftArea));
            BottomPathWriter.SetBottomPath(this, SelfInstanceHolder249.Unite(BottomPathReader.GetBottomPath(this), rightArea));
        }

        /// <summary>
        /// Adds geometry to the support area and marks a fill as pending.
        /// </summary>
        /// <param name="leftArea">The geometry to add.</param>
        internal void SetSupportArea(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD leftArea)
        {
            // The support area grows by union and hasPendingFill becomes true. Nothing in this
            // file clears that flag.
            SupportAreaWriter.SetSupportArea(this, SelfInstanceHolder249.Unite(SupportAreaReader.GetSupportArea(this), leftArea));
            hasPendingFill = true;
        }

        /// <summary>
        /// Adds geometry to the support area when no fill is pending.
        /// </summary>
        /// <param name="rightArea">The geometry to add.</param>
        internal void ApplySupportAreaIfUnset(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD rightArea)
        {
            // Once SetSupportArea has run, this method adds nothing. Before that, it unites
            // rightArea into the support area in the same way.
            if (!(hasPendingFill))
            {
                SupportAreaWriter.SetSupportArea(this, SelfInstanceHolder249.Unite(SupportAreaReader.GetSupportArea(this), rightArea));
            }
        }

        /// <summary>
        /// Sets the skin area and marks the skin as filled.
        /// </summary>
        /// <param name="mask">The skin geometry.</param>
        internal void SetSkinArea(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD mask)
        {
            // A null mask throws before anything is written. The area is passed through Combine
            // alone, and the filled flag is set only after the area is stored.
            ArgumentNullException.ThrowIfNull(mask, nameof(mask));
            SkinAreaWriter.SetSkinArea(this, Holder4262.Combine(mask));
            SkinFlagWriter.SetSkinFilled(this, true);
        }

        /// <summary>
        /// Sets the combined area from five geometries.
        /// </summary>
        /// <param name="area">The target area.</param>
        /// <param name="rect">The rectangular geometry.</param>
        /// <param name="intersect">The intersecting geometry.</param>
        /// <param name="exceptRect">The exclusion rectangle.</param>
        /// <param name="maskRect">The mask rectangle.</param>
        internal void SetFiveAreas(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD area, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD rect, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD intersect, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD exceptRect, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD maskRect)
        {
            // Combine takes the five geometries in parameter order. The result replaces the
            // previous combined area rather than being united with it.
            CombinedAreaWriter.SetCombinedArea(this, Holder4262.Combine(area, rect, intersect, exceptRect, maskRect));
        }

        /// <summary>
        /// Applies a partition set to the skin areas.
        /// </summary>
        /// <param name="area">The source area.</param>
        /// <param name="topArea">The top geometry.</param>
        /// <param name="bottomArea">The bottom geometry.</param>
        /// <param name="shellFrame">The shell frame.</param>
        internal void ApplyPartitionSet(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD area, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD topArea, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD bottomArea, ShellPlan.ShellFrame shellFrame)
        {
            // All four arguments are checked before any state is read or written, so a null
            // argument leaves the entity untouched.
            ArgumentNullException.ThrowIfNull(area, nameof(area));
            ArgumentNullException.ThrowIfNull(topArea, nameof(topArea));
            ArgumentNullException.ThrowIfNull(bottomArea, nameof(bottomArea));
            ArgumentNullException.ThrowIfNull(shellFrame, nameof(shellFrame));

            // remainder is what Subtract gives for area against the existing area. merged is then
            // the existing area merged with that remainder.
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD existing = ExistingAreaReader.GetExistingArea(this);
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD remainder = SelfInstanceHolder238.Subtract(area, existing);
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD merged = Holder3132.Merge(existing, remainder);
            // The top and bottom inputs each have the layer area subtracted, and combined is their
            // union. An empty top therefore still allows a non-empty combined skin from bottom.
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD top = SelfInstanceHolder238.Subtract(topArea, LayerAreaGetter.GetLayerArea(this));
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD bottom = SelfInstanceHolder238.Subtract(bottomArea, LayerAreaGetter.GetLayerArea(this));
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD combined = SelfInstanceHolder249.Unite(top, bottom);

            // Remainder, existing and merged geometry are stored as paths before the applied flag
            // is set.
            RemainderAreaWriter.SetRemainderArea(this, GeometryKeyBuilder.ToPaths(remainder));
            ExistingAreaWriter.SetExistingArea(this, GeometryKeyBuilder.ToPaths(existing));
            MergedAreaWriter.SetMergedArea(this, GeometryKeyBuilder.ToPaths(merged));
            PartitionAppliedFlagWriter.SetApplied(this, true);
            TopSkinAssigner.Assign(this, GeometryKeyBuilder.ToPaths(top));
            // The bridge skin is always assigned an empty path list and its updater always
            // receives false, so this method clears bridge skin on every call.
            BridgeSkinAssigner.Assign(this, new List<List<List<ScaledPoint>>>());
            BottomSkinAssigner.Assign(this, GeometryKeyBuilder.ToPaths(bottom));
            CombinedSkinAssigner.Assign(this, GeometryKeyBuilder.ToPaths(combined));
            // Top and combined updaters receive true only for non-empty geometry. Bottom skin is
            // assigned but has no updater call in this method.
            TopSkinUpdater.Update(this, !Holder2392.IsEmpty(top));
            BridgeSkinUpdater.Update(this, false);
            CombinedSkinUpdater.Update(this, !Holder2392.IsEmpty(combined));
            // The ready flag is set after all skins are assigned. The source area is stored last
            // as paths of the unmodified area argument.
            PartitionReadyFlagWriter.SetReady(this, true);
            PartitionSourceWriter.SetSourceArea(this, GeometryKeyBuilder.ToPaths(area));
        }

        /// <summary>
        /// Adds a masked area and its boundary.
        /// </summary>
        /// <param name="maskArea">The mask geometry.</param>
        /// <param name="area">The area to mask.</param>
        internal void AddMaskedArea(Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD maskArea, Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD area)
        {
            ArgumentNullException.ThrowIfNull(maskArea, nameof(maskArea));
            ArgumentNullException.ThrowIfNull(area, nameof(area));
            // The mask is passed through Combine once and the result is used twice: the masked
            // area is area with it subtracted, replacing the previous value.
            Aura2.Aura.Engine.Util.GeometryBasics.SurfaceGeometryD combined = Holder4262.Combine(maskArea);
            MaskAreaWriter.SetMaskArea(this, SelfInstanceHolder238.Subtract(area, combined));
            // The boundary is merged with the existing boundary, so it accumulates across calls
            // while the masked area does not.
            MaskBoundaryWriter.SetMaskBoundary(this, Holder3132.Merge(combined, MaskBoundaryReader.GetMaskBoundary(this)));
            MaskFlagWriter.SetMasked(this, true);
        }
    }
}
