/*
 * Builds and draws the top skins of one layer: the topmost skin, the plain top skin and the
 * intermediate skin, plus bridges over overhangs that other parts of the same layer support.
 * AssignBelowFiberSolidOwnership works out which solid area under a fiber layer that layer takes
 * over, and ClearTopSkinData resets the skin fields so they can be rebuilt. Layers whose Link is
 * fiberish take a separate path in each generator, drawing from the link's sliced or fill surfaces
 * instead of the stored skin areas. Most area work is union, intersection and difference on nested
 * point lists through Clipping and ScaledAreaUnion.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller.MicroLayer
{
    /// <summary>
    /// Base class for MicroLayer types.
    /// </summary>
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        public void AssignBelowFiberSolidOwnership(List<List<List<ScaledPoint>>> nextFiberOccupied)
        {
            // BelowFiberOccupied is emptied first, so every early return leaves it empty and no
            // result from an earlier call survives.
            this.BelowFiberOccupied = [];
            // With no next fiber area or no slow skin area nothing can be taken over;
            // UpdateFiberOwnershipState is still called on every exit path, including this one.
            if (!nextFiberOccupied.TrueAny() ||
                !this.SlowAreaSkin.TrueAny())
            {
                this.UpdateFiberOwnershipState();
                return;
            }

            // The occupied area starts from a copy of BelowFiberSolidOccupied and then gains
            // SkinAreaRockyWithFind; when one of them is empty the other is copied alone instead
            // of unioned.
            var occupied = BelowFiberSolidOccupied.TrueAny() ? JsonExtensions.DeepCopy(BelowFiberSolidOccupied) : new List<List<List<ScaledPoint>>>();
            if (SkinAreaRockyWithFind.TrueAny())
            {
                occupied = occupied.TrueAny() ? ScaledAreaUnion.Union(occupied, SkinAreaRockyWithFind, ConstantProvider.GetConstant(0) != 0) : JsonExtensions.DeepCopy(SkinAreaRockyWithFind);
            }
            if (!occupied.TrueAny())
            {
                this.UpdateFiberOwnershipState();
                return;
            }

            // Only the part inside SlowAreaSkin counts from here on.
            occupied = Clipping.IntersectArea(occupied, SlowAreaSkin);

            // The support areas are gathered into one carrier area in the same way: copy the first
            // non-empty one, then union in each further non-empty one.
            var carrier = this.BaseSupportArea.TrueAny() ? JsonExtensions.DeepCopy(this.BaseSupportArea) : new List<List<List<ScaledPoint>>>();
            if (this.ExtraSupportArea.TrueAny())
            {
                carrier = carrier.TrueAny() ? ScaledAreaUnion.Union(carrier, this.ExtraSupportArea, ConstantProvider.GetConstant(0) != 0) : JsonExtensions.DeepCopy(this.ExtraSupportArea);
            }
            if (this.CoveredSupportArea.TrueAny())
            {
                carrier = carrier.TrueAny() ? ScaledAreaUnion.Union(carrier, this.CoveredSupportArea, ConstantProvider.GetConstant(0) != 0) : JsonExtensions.DeepCopy(this.CoveredSupportArea);
            }
            if (carrier.TrueAny())
            {
                // The carrier is combined with the occupied area through ApplyBooleanArea, using
                // the operation that ConstantProvider selects; an empty carrier leaves the
                // occupied area as it is.
                occupied = Clipping.ApplyBooleanArea(occupied, carrier, ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(0) != 0, false);
            }

            // The outer boundary is applied the same way, but only for enclosed layers.
            if (this.IsEnclosed)
            {
                if (this.OuterBoundaryArea.TrueAny())
                {
                    occupied = Clipping.ApplyBooleanArea(occupied, this.OuterBoundaryArea, ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(0) != 0, false);
                }
            }

            // The result is what the next fiber layer covers inside the occupied area.
            this.BelowFiberOccupied = Clipping.IntersectArea(nextFiberOccupied, occupied);

            // TextureSplitCandidate is written only when both inputs are non-empty; otherwise it
            // keeps whatever value it had before.
            if (this.BelowFiberSolidOccupied.TrueAny() && this.FillByFiber.TrueAny())
            {
                this.TextureSplitCandidate = Clipping.ApplyBooleanArea(this.BelowFiberSolidOccupied, this.FillByFiber, ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(0) != 0, false);
            }
            this.UpdateFiberOwnershipState();
        }

        public void ClearTopSkinData()
        {
            this.TopMostSkinArea.Clear();
            this.TextureSolidArea.Clear();
            this.SlowAreaFillByBlank.Clear();
            this.SplittedSkins.Clear();
            // TopSkinReady is set back to false along with the cleared areas.
            this.TopSkinReady = false;
            this.IntermediateSkinArea.Clear();
            this.BridgePathSets.Clear();
        }

        public void GenerateTopSkin(SessionSet sessionSet, SolidSkinConfig config)
        {
            // Layers with no slow skin area draw nothing.
            if (!HasSlowAreaSkin)
            {
                return;
            }
            SkinByInfill.DrawSinglePath(this, TopSkinArea, config, sessionSet, false);
        }

        public void GenerateTopMostSkin(SessionSet sessionSet, SolidSkinConfig config)
        {
            // Fiberish layers merge all their sliced fiber surfaces into one surface and draw it,
            // returning before the HasSolidUpperSkin check, so that flag plays no part for them.
            if (this.Link.IsFiberish())
            {
                IReadOnlyList<SurfaceKey> v = this.Link.SlicedFiberSurfaces;
                SurfaceGeometryD sl = v.Select(x => x.AsSurfaceType<ScaledPoint>()).MergeSurfaces();

                SkinByInfill.DrawSinglePath(this, sl.ToListADSBorder(), config, sessionSet, sl);

                return;
            }
            if (!HasSolidUpperSkin)
            {
                return;
            }
            // When the skin has been split, one entry per group is drawn rather than every split
            // piece.
            if (this.SplittedSkins.Count > 0)
            {
                foreach (var po in SelectRepresentativeEntries(this.SplittedSkins, this.LayerIndex, config.FillType, config.FillAngle, config.FillAngleStep, false))
                {
                    SkinByInfill.DrawSinglePath(this, po.UpperSkinSurface, config, sessionSet, null);
                }
            }
            else
            {
                SkinByInfill.DrawSinglePath(this, this.TopMostSkinArea, config, sessionSet, null);
            }
        }

        public void GenerateTopIntermediateSkin(SessionSet sessionSet, SolidSkinConfig config)
        {
            if (!HasIntermediteSkin)
            {
                return;
            }
            // Takes the skin-role surface geometry; when that is null, or its extraction gives
            // null, a copy of IntermediateSkinArea is drawn instead. The surface itself is still
            // passed on, and may be null.
            var upperOccupiedArea = GeometryComputingExtension.SurfaceGeometryForModifications(this, FillSurfaceRole.Skin);
            var intermediatePartition = upperOccupiedArea != null ? SurfaceGeometryPaths.ExtractGeometries(upperOccupiedArea) : null;
            if (intermediatePartition == null)
            {
                intermediatePartition = Compatibility.CopyAreas(IntermediateSkinArea);
            }

            SkinByInfill.DrawSinglePath(this, intermediatePartition, config, sessionSet, false, upperOccupiedArea);
        }

        #region Connected (Same Layer) Bridge
        /// <summary>
        /// Skips entries without points, groups the rest by the key FillParams builds from the
        /// given settings, and keeps the entry with the largest absolute area in each group. An
        /// empty input gives an empty list.
        /// </summary>
        internal static List<SkinEntry> SelectRepresentativeEntries(IEnumerable<SkinEntry> boundarySegments, int layer, SolidInfillType infillType, double angle, double angleStep, bool alternate)
        {
            var parameters = new FillParams { Kind = layer, InfillType = infillType, Spacing = angle, Angle = angleStep, Enabled = alternate };
            return boundarySegments.Where(x => x.Points.TrueAny()).
            GroupBy(parameters.GetGroupKey).
            Select(x => x.OrderByDescending(v => Clipping.Area(v.Points).Abs()).FirstOrDefault()).Where(x => x.Points.TrueAny()).ToList();
        }

        public void GenerateSameLayerBridges(SessionSet sessionSet, SolidSkinConfig bridgeConfig)
        {
            var overhang_OtherMembersSupported = this.SkinAreaConnectedOnlyTexture;
            // Fiberish layers hand the whole job to GenerateDestinationByFiber.
            if (this.Link.IsFiberish())
            {
                GenerateDestinationByFiber(sessionSet, bridgeConfig);
                return;
            }

            if (!overhang_OtherMembersSupported.TrueAny())
                return;

            // Earlier bridge sets with a positive FillValue are grouped by that value and handled
            // from the largest value down.
            var previousBridgeGroups = this.BridgePathSets.Where(x => x.FillValue > 0).GroupBy(x => x.FillValue);
            var previousBridgesDictionary = new List<(double FillValue, long ExtrusionWidthScaled, List<List<List<ScaledPoint>>> BridgeArea)>();

            foreach (var b in previousBridgeGroups.OrderByDescending(x => x.Key))
            {
                var areaList = b.SelectMany(x => x.TextureArea.DeepCopy()).ToList();
                areaList = areaList.UnionAll();
                // The part of the remaining overhang inside this group's merged area is taken by
                // the group and removed from the remainder, so a later group cannot claim it
                // again.
                var newOverhang = Clipping.IntersectArea(overhang_OtherMembersSupported, areaList);
                if (newOverhang.TrueAny())
                {
                    // A positive FillAngle in the bridge config overrides the group's value; for
                    // example, FillAngle 0 with group key 45 keeps 45, while FillAngle 30 uses 30
                    // for every group.
                    var p = bridgeConfig.FillAngle > 0 ? bridgeConfig.FillAngle : b.Key;
                    AddOrMergeLayerGroup(previousBridgesDictionary, p, bridgeConfig.BridgingExtrusionWidthScaled, newOverhang);
                    overhang_OtherMembersSupported = Clipping.DifferenceArea(overhang_OtherMembersSupported, areaList);
                }
            }

            // Overhang that no earlier group covered is bridged at the config's own FillAngle.
            if (overhang_OtherMembersSupported.TrueAny())
            {
                AddOrMergeLayerGroup(previousBridgesDictionary, bridgeConfig.FillAngle, bridgeConfig.BridgingExtrusionWidthScaled, overhang_OtherMembersSupported);
            }

            foreach (var b in previousBridgesDictionary)
            {
                // Each group gets a new config that copies the bridge settings and sets its own
                // fill angle and extrusion width.
                var ip = new SolidSkinConfig();
                ip.SetFillType(bridgeConfig.FillType);
                ip.SetFillPattern(bridgeConfig.FillPattern);
                ip.SetLinkType(bridgeConfig.LinkType);
                ip.SetreConnectingType(bridgeConfig.reConnectingType);
                ip.SetCoverApplied(bridgeConfig.CoverApplied);
                ip.SetFillAngleRaw(b.FillValue);
                ip.SetFillAngleStep(bridgeConfig.FillAngleStep);
                ip.SetFillingExtrusionWidth(b.ExtrusionWidthScaled);

                GenerateOverhangedByIntermediteSkin(b.BridgeArea, ip, sessionSet, null);
            }
        }

        private static void AddOrMergeLayerGroup(List<(double FillValue, long ExtrusionWidthScaled, List<List<List<ScaledPoint>>> BridgeArea)> previousBridgesDictionary, double fillValue, long extrusionWidthScaled, List<List<List<ScaledPoint>>> bridgeArea)
        {
            // An empty area is ignored. Otherwise it is merged into the first entry that
            // groupKey.Matches accepts, concatenated and unioned with that entry's area, or added
            // as a new entry at the end.
            var groupKey = new LayerGroupKey { Weight = fillValue, Length = extrusionWidthScaled };
            if (!bridgeArea.TrueAny())
            {
                return;
            }

            var exist = previousBridgesDictionary.FindIndex(groupKey.Matches);
            if (exist >= 0)
            {
                var t = previousBridgesDictionary[exist];
                previousBridgesDictionary[exist] = (t.Item1, t.Item2, (t.Item3.Concat(bridgeArea).ToList()).UnionAll());
            }
            else
            {
                previousBridgesDictionary.Add((groupKey.Weight, groupKey.Length, bridgeArea));
            }
        }
        #endregion

        private static double ComputeInfillAngle(int layer, int sec, SolidInfillType infillType, double angle, double angleStep, bool alternate)
        {
            // Extrude infill, or alternate set to false, always gives 0.
            if (infillType == SolidInfillType.Extrude || !alternate)
            {
                return 0;
            }
            // For example, angle 10, layer 0, sec 2 and angleStep 90 give 10 - 180 = -170; the
            // remainder keeps the sign, and the next step turns it into 190. Angle 45, layer 3,
            // sec 1 and step 90 give 225.
            var v = ((angle + ((layer - sec) * angleStep)) % 360);

            if (v < 0)
            {
                v += 360;
            }

            // The result lies in [0, 360) and is rounded to five decimals.
            return Math.Round(v, 5);
        }

        internal bool HasSkinRegions()
        {
            // Non-fiber layers look at bottomSurfaceAreas when they are a bottom surface layer and
            // at SlowAreaFillByBlank otherwise. Fiberish layers check whether the link has any
            // top-role fill surface.
            if (!this.Link.IsFiberish())
            {
                if (!this.IsBottomSurfaceLayer)
                {
                    return this.SlowAreaFillByBlank.TrueAny();
                }
                return bottomSurfaceAreas.TrueAny();
            }
            return !this.Link.FillSurfaces.ForRole(FillSurfaceRole.Top).IsNullOrEmpty();
        }
    }
}
