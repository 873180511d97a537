/*
 * Keeps a set of cached polygon areas for one micro layer and answers where gap infill may still
 * be printed. BaseArea, ExtraArea, BoundaryArea, CoverageArea and MergedArea each grow by union
 * with every non-empty area passed in, and each list is refilled in place. GetNonWallPrintableArea
 * joins the occupied areas, grows them, combines the result with IslandArea and memoizes that mask
 * per offset in gapSubMasksByRing. For that reason, updates to BaseArea, ExtraArea and
 * CoverageArea clear the memo first. AddDenseFillResidualGapInfill turns finished paths into a
 * gap-infill entity and queues it in _gapInfills.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;
using ClipperLib;
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller.MicroLayer
{
    public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
    {
        internal void UpdateCachedArea(List<List<List<ScaledPoint>>> area, bool useExtraArea)
        {
            // An empty or null-free but empty input leaves the target and the printable-area memo
            // untouched.
            if (!area.TrueAny())
                return;

            var target = useExtraArea ? ExtraArea : BaseArea;
            // The union must be computed before target.Clear() below, since it reads target; when
            // target is empty the input is only normalized.
            var merged = target.TrueAny()
                ? Holder1632.Union(target, area, ConstantProvider.GetConstant(0) != 0)
                : SingletonHolder5622.Normalize(area);

            // The printable-area cache in gapSubMasksByRing is built from BaseArea and ExtraArea. It is cleared
            // before either of them changes so that no later lookup returns a result computed from
            // the old area.
            gapSubMasksByRing.Clear();
            merged = SingletonHolder1107.Simplify(
                merged,
                ConstantProvider.GetConstant(11),
                ConstantProvider.GetConstant(3) != 0,
                ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195));
            // The list is cleared and refilled rather than reassigned, so any other holder of the
            // same list instance sees the new contents.
            target.Clear();
            target.AddRange(merged);
        }

        internal void ReplaceBoundaryArea(List<List<List<ScaledPoint>>> area)
        {
            if (!area.TrueAny())
                return;

            // Feeds the same area into ExtraArea or BaseArea, as chosen by the flag, which also
            // clears the printable-area memo, then unions it into BoundaryArea.
            UpdateCachedArea(area, ConstantProvider.GetConstant(0) != 0);

            var merged = BoundaryArea.TrueAny()
                ? Holder1632.Union(BoundaryArea, area, ConstantProvider.GetConstant(0) != 0)
                : SingletonHolder5622.Normalize(area);

            BoundaryArea.Clear();
            BoundaryArea.AddRange(merged);
        }

        internal void AssignSourceAreas(
            IEnumerable<List<List<ScaledPoint>>> primaryAreas,
            IEnumerable<List<List<ScaledPoint>>> secondaryAreas)
        {
            // SourceAreasChanged is set after the primary areas are appended and before the
            // secondary ones, so any empty result still sets the flag.
            AppendNonEmptyAreas(PrimarySourceAreas, primaryAreas);
            SourceAreasChanged = ConstantProvider.GetConstant(0) != 0;
            AppendNonEmptyAreas(SecondarySourceAreas, secondaryAreas);
        }

        private static void AppendNonEmptyAreas(
            List<List<List<ScaledPoint>>> target,
            IEnumerable<List<List<ScaledPoint>>> areas)
        {
            // A null sequence gives an empty list. Otherwise only groups that pass
            // HasScaledPathGroups are kept, and each kept group is normalized on the way in.
            var nonEmpty = areas?
                .Where(DelegateCache.DelegateTargets.HasScaledPathGroups)
                .Select(DelegateCache.DelegateTargets.NormalizeScaledPathsG)
                .ToList() ?? [];

            if (!nonEmpty.TrueAny())
                return;

            // Groups are appended without union, so overlapping groups stay separate entries.
            target.AddRange(nonEmpty);
        }

        internal void SetCoverageArea(List<List<List<ScaledPoint>>> area)
        {
            if (!area.TrueAny())
                return;

            var merged = CoverageArea.TrueAny()
                ? Holder1632.Union(CoverageArea, area, ConstantProvider.GetConstant(0) != 0)
                : SingletonHolder5622.Normalize(area);

            // CoverageArea feeds the occupied area in GetNonWallPrintableArea, so the memoized
            // masks are dropped before it changes.
            gapSubMasksByRing.Clear();
            merged = SingletonHolder1107.Simplify(
                merged,
                ConstantProvider.GetConstant(11),
                ConstantProvider.GetConstant(3) != 0,
                ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195));
            CoverageArea.Clear();
            CoverageArea.AddRange(merged);
        }

        internal void MergeWithExisting(List<List<List<ScaledPoint>>> area)
        {
            if (!area.TrueAny())
                return;

            // The old and new groups are normalized one by one and then joined in a single
            // UnionAll call, instead of a pairwise union as in the other setters.
            var merged = !MergedArea.TrueAny()
                ? SingletonHolder5622.Normalize(area)
                : Holder0132.UnionAll(MergedArea
                    .Concat(area)
                    .Select(DelegateCache.DelegateTargets.NormalizeScaledPathsH)
                    .ToList());

            MergedArea.Clear();
            MergedArea.AddRange(merged);
        }

        protected internal List<List<List<ScaledPoint>>> GetNonWallPrintableArea(
            List<List<List<ScaledPoint>>> requestedArea,
            long extrusionWidthUM)
        {
            // The occupied area is built in this order: BaseArea, ExtraArea, CoverageArea,
            // SupportArea. Each empty part is skipped, and the first non-empty part is normalized
            // rather than unioned.
            if (!requestedArea.TrueAny())
                return [];

            var occupied = new List<List<List<ScaledPoint>>>();
            if (BaseArea.TrueAny())
                occupied = SingletonHolder5622.Normalize(BaseArea);

            if (ExtraArea.TrueAny())
            {
                occupied = occupied.TrueAny()
                    ? Holder1632.Union(occupied, ExtraArea, ConstantProvider.GetConstant(0) != 0)
                    : SingletonHolder5622.Normalize(ExtraArea);
            }

            if (CoverageArea.TrueAny())
            {
                occupied = occupied.TrueAny()
                    ? Holder1632.Union(occupied, CoverageArea, ConstantProvider.GetConstant(0) != 0)
                    : SingletonHolder5622.Normalize(CoverageArea);
            }

            if (SupportArea.TrueAny())
            {
                occupied = occupied.TrueAny()
                    ? Holder1632.Union(occupied, SupportArea, ConstantProvider.GetConstant(0) != 0)
                    : SingletonHolder5622.Normalize(SupportArea);
            }

            // With nothing occupied, the requested area comes back normalized without any clipping
            // against IslandArea.
            if (!occupied.TrueAny())
                return SingletonHolder5622.Normalize(requestedArea);

            // Integer division sets the offset, with a floor from ConstantProvider. Widths that
            // divide to the same quotient share one memo entry.
            long offset = Math.Max((long)ConstantProvider.GetConstant(0), extrusionWidthUM / ConstantProvider.GetConstant(5));

            // The memo key holds only the offset, so entries stay valid only while the source
            // areas are unchanged. The setters in this class that change BaseArea, ExtraArea and
            // CoverageArea clear the memo for this reason.
            if (!gapSubMasksByRing.TryGetValue(offset, out var printable))
            {
                // The occupied area is grown by the offset and then combined with IslandArea
                // through a boolean operation chosen by a ConstantProvider value. With no
                // IslandArea the mask is empty, and so is every later result.
                var grown = AreaGenerator.Offset(occupied, offset, ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(0) != 0);

                printable = IslandArea.TrueAny()
                    ? Holder1952.ApplyBooleanArea(
                        IslandArea,
                        grown,
                        ConstantProvider.GetConstant(2),
                        ConstantProvider.GetConstant(0) != 0,
                        ConstantProvider.GetConstant(3) != 0)
                    : [];

                printable = printable.TrueAny()
                    ? SingletonHolder1107.Simplify(
                        printable,
                        ConstantProvider.GetConstant(11),
                        ConstantProvider.GetConstant(3) != 0,
                        ConstantProvider.GetConstant(194),
                        ConstantProvider.GetConstant(195))
                    : [];

                // Empty masks are memoized too, so a repeat call with the same offset returns
                // early without redoing the offset.
                gapSubMasksByRing[offset] = printable;
            }

            if (!printable.TrueAny())
                return [];

            // Clips the caller's area to the memoized mask and simplifies it with the same
            // parameters used elsewhere in this class.
            var result = Holder1972.IntersectArea(requestedArea, printable);
            if (!result.TrueAny())
                return [];

            return SingletonHolder1107.Simplify(
                result,
                ConstantProvider.GetConstant(11),
                ConstantProvider.GetConstant(3) != 0,
                ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195));
        }

        internal static (long, long) GetWidthRange(long widthUM)
        {
            // Widths at or below the threshold are rejected before any scaling.
            if (widthUM <= ConstantProvider.GetConstant(3))
                throw new ArgumentOutOfRangeException(StringTable.GetFormatString(51359));

            long minWidth = Math.Max((long)ConstantProvider.GetConstant(0), (long)Math.Round(widthUM * ConstantProvider.NumericConstants(236)));
            // maxWidth is clamped to at least minWidth. If the second factor rounds to a value
            // below minWidth, the range shrinks to the single width minWidth.
            long maxWidth = Math.Max(minWidth, (long)Math.Round(widthUM * ConstantProvider.NumericConstants(3)));
            return (minWidth, maxWidth);
        }

        protected void AddDenseFillResidualGapInfill(
            List<List<Segment>> paths,
            List<List<List<ScaledPoint>>> coverage,
            List<List<List<ScaledPoint>>> sourceAreas,
            ISEMPPPlastic slotP,
            long nominalWidthUM,
            int printSpeed,
            double filamentPerMM,
            EntityType sourceEntityType = EntityType.GAP_INFILL,
            IReadOnlyList<List<Segment>>? sourceFillPaths = null)
        {
            // Nothing is created unless there are both paths and a coverage request.
            if (!paths.TrueAny() || !coverage.TrueAny())
                return;

            var infill = _layerStructFactory.CreateGapInfill(
                _helpers,
                slotP,
                PriorityEntityType,
                Settings,
                nominalWidthUM,
                printSpeed,
                filamentPerMM,
                sourceEntityType);

            infill.Request.AddRange(coverage);
            infill.SourceFillPaths = sourceFillPaths;
            infill.Paths.AddRange(paths);
            // Source areas are normalized as one set. An empty input gives an empty list rather
            // than being skipped.
            infill.SourcePolygons.AddRange(sourceAreas.TrueAny() ? SingletonHolder5622.Normalize(sourceAreas) : []);

            // _gapInfills is created on first use, and each call appends one new entity.
            _gapInfills ??= [];
            _gapInfills.Add(infill);
        }
    }
}
