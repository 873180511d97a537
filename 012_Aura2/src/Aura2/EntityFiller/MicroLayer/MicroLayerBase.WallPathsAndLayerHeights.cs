/*
 * Builds wall toolpath families for a micro layer, adds adaptive gap fill between walls, and
 * resolves the micrometre layer heights that the wall and fill code depend on. BuildWallPaths runs
 * gap fill on the given regions and emits and stores any gap segments. When a plan exists, it then
 * folds the gap regions into the plan's boundary regions, rebuilds the plan's families, writes
 * them back into the plan and returns copies. The height getters share one lookup order: first a
 * positive value cached on the instance for its own session set, then a positive value in that
 * set's entry of ringMasksBySessionSet, and last a value computed from the session settings.
 * MergeIntoPlanCache folds paths into the cached families from SupportAreaSource and resets
 * gapSubMasksByRing, and TryPlanAdaptiveWalls plans two wall families jointly.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.EntityFiller.MicroLayer;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Aura2.EntityFiller.MicroLayer;

/// <summary>
/// 微观层抽象类，抽象了各类微观层的通用属性和方法
/// </summary>

public abstract partial class MicroLayerBase
{
    private List<List<List<ScaledPoint>>> BuildWallPaths(ClassicWallPlan? plan, List<List<List<ScaledPoint>>> regions, long width, long minLength, SessionSet sessionSet)
    {
        // A null plan or a null result yields an empty list, so later clones never start from
        // null.
        List<List<List<ScaledPoint>>> closedFamilies = (plan != null ? SingletonHolder5136.GetClosedToolpathFamilies(plan) : null) ?? new();
        // Gap fill is skipped when there are no regions, gap fill is disabled, or the wall count
        // is zero or less; in that case only a copy of the closed families is returned.
        if(!regions.TrueAny() ||
            !GapFillSettingsReader.IsEnabled(SingletonHolder2975.GetSettings(sessionSet)) ||
            WallCountReader.GetWallCount(SingletonHolder2975.GetSettings(sessionSet)) <= 0)
        {
            // The ?? covers a null clone result, so the caller always receives a list.
            return SingletonHolder5622.CloneFamilies(closedFamilies) ?? new();
        }

        // The product is truncated to a long and clamped to at least 1, so a tiny width never
        // produces a zero minimum.
        long minWidth = Math.Max(1L, (long)(ConstantProvider.NumericConstants(29) * width * ConstantProvider.NumericConstants(55)));
        int widthProfile = Holder1083.GetWidthProfile(SingletonHolder2975.GetSettings(sessionSet), Holder2493.GetLayerKind(this));
        // A negative overlap setting clamps to 0, and rounding is away from zero, so an exact half
        // rounds outward.
        long overlapUm = Math.Max(0L, (long)Math.Round(OverlapSettingsReader.GetOverlap(SingletonHolder2975.GetSettings(sessionSet)) * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero));
        // The upper bound is twice minLength but never below minWidth; for example, minLength 150
        // gives 300 unless minWidth is larger than 300.
        long maxWidth = Math.Max(minWidth, 2 * minLength);
        AdaptiveWidthSegmentOptions options = SingletonHolder4495.CreateSegmentOptions();
        Holder2622.SetWidthProfile(options, widthProfile);
        Holder2642.SetMarginUm(options, OffsetHelper.GetEffectiveHeightUm(this, sessionSet));
        Holder2652.SetMinWidthUm(options, minWidth);
        Holder2662.SetMaxWidthUm(options, maxWidth);
        Holder2682.SetSegmentMode(options, ConstantProvider.GetConstant(11));
        Holder2702.SetUniqueWidthLimit(options, 0);
        Holder2722.SetOverlapUm(options, overlapUm);
        Holder2742.SetGroupMode(options, 0);
        // The result supplies both the segments and the regions used below, and the mode flag
        // comes from the session set.
        AdaptiveGapFillResult gapResult = SelfInstanceHolder023.BuildGapFill(regions, options, GapFillModeReader.IsExact(sessionSet), true, false, true);
        List<List<Segment>> gapSegments = SelfInstanceHolder012.GetGapSegments(gapResult);
        List<List<List<ScaledPoint>>> gapRegions = GapFillRegionReader.GetRegions(gapResult);

        // Emission and storage need both segments and regions; if either is empty, nothing is
        // emitted or stored here.
        if(gapSegments.TrueAny() && gapRegions.TrueAny())
        {
            // Layer kind 0 reads the spacing setting directly; other kinds scale the width factor
            // by effective height over the configured layer height, with that divisor floored at a
            // configured constant.
            double spacing = Holder2493.GetLayerKind(this) == 0
                ? GapFillSpacingReader.GetSpacing(SingletonHolder2975.GetSettings(sessionSet))
                : Holder3443.GetWidthFactor(SingletonHolder2975.GetSettings(sessionSet)) * OffsetHelper.GetEffectiveHeightUm(this, sessionSet) / Math.Max(ConstantProvider.NumericConstants(2), (double)BoundsB.GetLayerHeightUm(SingletonHolder2975.GetSettings(sessionSet)));
            GapFillEmitter.Emit(this, gapSegments, gapRegions, regions, Holder2763.GetSessionExtruder(sessionSet), widthProfile, WallCountReader.GetWallCount(SingletonHolder2975.GetSettings(sessionSet)), spacing, (EntityType)ConstantProvider.GetConstant(35), null);
            // The gap regions are kept on this layer, separately from their merge into the plan
            // below.
            GapRegionStore.Store(this, gapRegions);
        }

        // Without a plan or without gap regions there is nothing to update, and only the closed
        // families are returned.
        if(plan == null || !gapRegions.TrueAny())
        {
            return SingletonHolder5622.CloneFamilies(closedFamilies);
        }

        // Gap regions are added to the plan's boundary regions, and the families are rebuilt from
        // this combined set.
        List<List<List<ScaledPoint>>> boundaryRegions = SingletonHolder0026.CombineRegions(SingletonHolder5187.GetBoundaryRegions(plan), gapRegions);
        ClassicWallOptions wallOptions = WallOptionsProvider.GetWallOptions(this, sessionSet);
        // Families are rebuilt from the combined boundary and the plan's source, keep and exclude
        // regions, using the wall count and line width from the layer's wall options.
        List<List<List<ScaledPoint>>> families = Holder0052.BuildFamilies(
            boundaryRegions,
            SingletonHolder5582.GetSourceRegions(plan),
            SingletonHolder5257.GetKeepRegions(plan),
            SingletonHolder5237.GetExcludeRegions(plan),
            Holder0022.GetWallCount(wallOptions),
            Holder0032.GetLineWidth(wallOptions),
            Holder0042.GetDefaultMode());
        if(SingletonHolder5523.GetExtraFamilies(plan).TrueAny())
        {
            // Extra families are merged into a non-empty rebuild; if the rebuild is empty, a copy
            // of them is used instead, so the plan does not share their list.
            families = families.TrueAny()
                ? Holder0132.MergeFamilies(families.Concat(SingletonHolder5523.GetExtraFamilies(plan)).ToList())
                : SingletonHolder5622.CloneFamilies(SingletonHolder5523.GetExtraFamilies(plan));
        }

        // The plan is updated in order: boundary regions, then families, then the paths of its
        // last family plan, which receive their own copy of the families.
        Holder0012.SetBoundaryRegions(plan, boundaryRegions);
        SingletonHolder5346.SetFamilies(plan, families);
        List<ClassicWallFamilyPlan> familyPlans = SingletonHolder5396.GetFamilyPlans(plan);
        SingletonHolder5612.SetPaths(familyPlans[familyPlans.Count - 1], SingletonHolder5622.CloneFamilies(families));
        // A copy of all plan paths is returned, so the caller can change the result without
        // altering the plan.
        return SingletonHolder5622.CloneFamilies(Holder0062.GetAllPaths(plan));
    }

    [Obsolete("Gap candidates are already wall-band residuals and must not be reclassified from emitted coverage.")]
    internal static List<List<List<ScaledPoint>>> CloneOrEmptyPaths(List<List<List<ScaledPoint>>> paths, List<List<List<ScaledPoint>>> coverage, List<List<List<ScaledPoint>>> wallBands, List<List<List<ScaledPoint>>> residuals)
    {
        // Returns a new empty list when paths has no entries, otherwise a copy of paths.
        return !paths.TrueAny() ? new List<List<List<ScaledPoint>>>() : SingletonHolder5622.CloneFamilies(paths);
    }

    /// <summary>
    /// Replaces the cached families with the merge of their current content and paths, reusing the
    /// same list instance rather than assigning a new one.
    /// </summary>
    private void MergeIntoPlanCache(List<List<List<ScaledPoint>>> paths)
    {
        // An empty input leaves both the cache and gapSubMasksByRing untouched.
        if(!paths.TrueAny())
        {
            return;
        }
        // MergeFamilies also runs on paths alone when the cache is empty, so the cache always
        // receives merged output.
        List<List<List<ScaledPoint>>> merged = SupportAreaSource.GetCachedFamilies(this).TrueAny()
            ? Holder0132.MergeFamilies(SupportAreaSource.GetCachedFamilies(this).Concat(paths).ToList())
            : Holder0132.MergeFamilies(paths);

        // The merge is computed before clearing, since it reads the cache being replaced.
        SupportAreaSource.GetCachedFamilies(this).Clear();
        SupportAreaSource.GetCachedFamilies(this).AddRange(merged);
        // gapSubMasksByRing is emptied whenever the cached families change.
        gapSubMasksByRing.Clear();
    }

    /// <summary>
    /// 获取微观层的层高（单位：微米）
    /// </summary>
    /// <returns>微观层的层高，单位：微米</returns>
    protected long GetInset0LayerHeightUM(SessionSet sessionSet)
    {
        // The instance cache is used only when sessionSet is the very same object as the layer's
        // own session set and the cached value is positive.
        if(ReferenceEquals(sessionSet, LayerContextProvider.GetSessionSet(this)) &&
            inset0LayerHeightCache.HasValue &&
            inset0LayerHeightCache.Value > 0)
        {
            return inset0LayerHeightCache.Value;
        }
        // Other session sets use their per-set entry; a missing entry, or a null or non-positive
        // value, falls through to computation.
        if(ringMasksBySessionSet.TryGetValue(sessionSet, out CachedEntry entry))
        {
            int? cached = Inset0HeightAccessor.Get(ref entry);
            if(cached.HasValue && cached.Value > 0)
            {
                return cached.Value;
            }
        }
        // Kind 0 uses the layer height setting; other kinds divide the layer height evenly by the
        // layer count.
        double heightMm = Holder2493.GetLayerKind(this) == 0
            ? StaticSlot096.GetLayerHeight(SingletonHolder2975.GetSettings(sessionSet))
            : SingletonHolder4477.GetLayerHeight(SingletonHolder2975.GetSettings(sessionSet)) / SingletonHolder4487.GetLayerCount(SingletonHolder2975.GetSettings(sessionSet));
        // The value is scaled and rounded away from zero, then clamped so the result is at least 1
        // even when the setting rounds to 0.
        return Math.Max(1L, (long)Math.Round(heightMm * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero));
    }

    /// <summary>
    /// Combines the session set's height with a settings flag, with no caching.
    /// </summary>
    private static long ComputeCombinedHeight(SessionSet sessionSet) => SingletonHolder5156.Combine(SessionHeightReader.GetHeight(sessionSet), SessionFlagReader.GetFlag(SingletonHolder2975.GetSettings(sessionSet)));

    /// <summary>
    /// Scales the CountHelper value and rounds it away from zero, with no lower clamp, unlike the
    /// layer height getters.
    /// </summary>
    private static long ComputeScaledHeight(SessionSet sessionSet) => (long)Math.Round(CountHelper.GetValue(SingletonHolder2975.GetSettings(sessionSet)) * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero);

    private ClassicWallOptions BuildWallOptions(SessionSet sessionSet)
    {
        int widthProfile = Holder1083.GetWidthProfile(SingletonHolder2975.GetSettings(sessionSet), Holder2493.GetLayerKind(this));
        // Macro layers use the macro height as margin; all other layers use the effective height.
        long marginUm = (this is MicroLayerMacro) ? ExtrusionCalculator.GetMacroHeightUm(this, sessionSet) : OffsetHelper.GetEffectiveHeightUm(this, sessionSet);
        ClassicWallOptions options = SingletonHolder5376.CreateWallOptions();
        // Support supplement and stationary margin are turned off for every wall built with these
        // options.
        WallOptionsSupplementSetter.SetSupportSupplement(options, false);
        WallOptionsMarginSetter.SetStationaryMarginEnabled(options, false);
        // The minimum corner gap comes from the plastic setting of the extruder resolved for the
        // selected material.
        WallOptionsGapSetter.SetMinCornerGap(options, ExtruderSettingsReader2.GetPlasticValue((ExtruderPSettings)ExtruderResolver.Resolve(PlasticMaterialSelector.SelectMaterial(sessionSet))));
        WallOptionsExtentSetter.SetExtent(options, ExtentCalculator.Calculate(widthProfile, marginUm));
        // The height source depends on layer kind: kind 0 reads one settings value, and other
        // kinds read another.
        WallOptionsHeightSetter.SetHeight(options, Holder2493.GetLayerKind(this) == 0 ? Holder3063.GetHeight(SingletonHolder2975.GetSettings(sessionSet)) : Holder0663.GetHeight(SingletonHolder2975.GetSettings(sessionSet)));
        return options;
    }

    /// <summary>
    /// Uses the same lookup order as GetInset0LayerHeightUM, with its own instance field and
    /// accessor; for non-zero kinds the layer height is divided by the inset count instead of the
    /// layer count.
    /// </summary>
    protected long GetInsetXPLayerHeightUM(SessionSet sessionSet)
    {
        if(ReferenceEquals(sessionSet, LayerContextProvider.GetSessionSet(this)) &&
            insetXLayerHeightUm.HasValue &&
            insetXLayerHeightUm.Value > 0)
        {
            return insetXLayerHeightUm.Value;
        }
        if(ringMasksBySessionSet.TryGetValue(sessionSet, out CachedEntry entry))
        {
            int? cached = InsetXHeightAccessor.Get(ref entry);
            if(cached.HasValue && cached.Value > 0)
            {
                return cached.Value;
            }
        }
        double heightMm = Holder2493.GetLayerKind(this) == 0
            ? StaticSlot096.GetLayerHeight(SingletonHolder2975.GetSettings(sessionSet))
            : SingletonHolder4477.GetLayerHeight(SingletonHolder2975.GetSettings(sessionSet)) / Holder3583.GetInsetCount(SingletonHolder2975.GetSettings(sessionSet));
        return Math.Max(1L, (long)Math.Round(heightMm * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero));
    }

    internal long GetFillLayerHeightUM(SessionSet sessionSet)
    {
        if(ReferenceEquals(sessionSet, LayerContextProvider.GetSessionSet(this)) &&
            fillLayerHeightCache.HasValue &&
            fillLayerHeightCache.Value > 0)
        {
            return fillLayerHeightCache.Value;
        }
        if(ringMasksBySessionSet.TryGetValue(sessionSet, out CachedEntry entry))
        {
            int? cached = FillHeightAccessor.Get(ref entry);
            if(cached.HasValue && cached.Value > 0)
            {
                return cached.Value;
            }
        }
        // Non-zero kinds divide the integer layer height by the micro layer count, itself floored
        // at 1; for example, 200 and 3 give 66 through integer division, and the result is floored
        // at 1.
        if(Holder2493.GetLayerKind(this) != 0)
        {
            return Math.Max(1L, (long)(BoundsB.GetLayerHeightUm(SingletonHolder2975.GetSettings(sessionSet)) / Math.Max(1, Holder4063.GetMicroLayerCount(SingletonHolder2975.GetSettings(sessionSet)))));
        }
        // Kind 0 uses the offset height, also floored at 1.
        return Math.Max(1L, OffsetProvider.GetHeightUm(SingletonHolder2975.GetSettings(sessionSet)));
    }

    internal long GetFallbackLayerHeight(SessionSet sessionSet)
    {
        // Kind 0 reads the offset height, and other kinds read the configured layer height.
        int height = Holder2493.GetLayerKind(this) == 0
            ? OffsetProvider.GetHeightUm(SingletonHolder2975.GetSettings(sessionSet))
            : BoundsB.GetLayerHeightUm(SingletonHolder2975.GetSettings(sessionSet));
        // A zero or negative value falls back to the effective height, which is returned
        // unclamped.
        if(height <= 0)
        {
            return OffsetHelper.GetEffectiveHeightUm(this, sessionSet);
        }
        return height;
    }

    /// <summary>
    /// Returns the effective height directly, bypassing every cache the other height getters
    /// consult.
    /// </summary>
    public long GetCellularGeometryLayerHeightUM(SessionSet sessionSet) => OffsetHelper.GetEffectiveHeightUm(this, sessionSet);

    internal static long GetMinimumPlasticHeight(SessionSet sessionSet)
    {
        List<ISEMPPPlastic>? plastics = SessionMaterialSelector.GetPlastics(sessionSet);
        // Plastics are filtered to those that have the setting, mapped to its value, and kept only
        // if they pass the threshold check.
        List<long>? values = plastics?
            .Where(DelegateCache.DelegateTargets.HasPlasticSetting)
            .Select(DelegateCache.DelegateTargets.GetPlasticSettingValue)
            .Where(DelegateCache.DelegateTargets.IsAboveThreshold)
            .ToList();
        // The smallest remaining value wins; when TrueAny reports none, the session extruder's
        // plastic value is used.
        return values.TrueAny() ? values!.Min() : ExtruderSettingsReader2.GetPlasticValue(PlasticSettingResolver.Resolve(Holder2763.GetSessionExtruder(sessionSet)));
    }

    /// <summary>
    /// Plans two wall families jointly in one region; on failure, all three outputs stay null and
    /// false is returned.
    /// </summary>
    private bool TryPlanAdaptiveWalls(List<List<ScaledPoint>> region, long firstOffset, int firstProfile, long secondOffset, int secondProfile, long minSpacing, long maxSpacing, int passCount, CancellationToken cancellationToken, Action<AdaptiveWallPlanningStage>? progress, out AdaptiveWallJointFamilyPlan? jointPlan, out AdaptiveWallFamilyPlan? firstPlan, out AdaptiveWallFamilyPlan? secondPlan)
    {
        jointPlan = null; firstPlan = null; secondPlan = null;
        // Request order matters: entries 0 and 1 of the joint plan's family plans are read back as
        // first and second.
        AdaptiveWallFamilyRequest[] requests = new AdaptiveWallFamilyRequest[2];
        AdaptiveWallFamilyRequest firstRequest = WallFamilyRequestFactory.Create();
        WallFamilyRequestRoleSetter.SetRole(firstRequest, StringTable.GetFormatString(53189));
        WallFamilyRequestOffsetSetter.SetCenterlineOffset(firstRequest, firstOffset);
        WallFamilyRequestProfileSetter.SetWidthProfile(firstRequest, firstProfile);
        requests[0] = firstRequest;
        AdaptiveWallFamilyRequest secondRequest = WallFamilyRequestFactory.Create();
        WallFamilyRequestRoleSetter.SetRole(secondRequest, StringTable.GetFormatString(53054));
        WallFamilyRequestOffsetSetter.SetCenterlineOffset(secondRequest, secondOffset);
        WallFamilyRequestProfileSetter.SetWidthProfile(secondRequest, secondProfile);
        requests[1] = secondRequest;
        // jointPlan is passed by ref and filled by the planner, and cancellation and progress are
        // forwarded to it.
        if(!AdaptiveWallPlanner.TryPlan(region, requests, minSpacing, maxSpacing, ref jointPlan, true, null, cancellationToken, progress))
        {
            return false;
        }
        firstPlan = JointFamilyPlanReader.GetPlans(jointPlan)[0];
        secondPlan = JointFamilyPlanReader.GetPlans(jointPlan)[1];
        // Only the first family's view is written out, together with firstOffset and the same role
        // string used for its request.
        WallPathsWriter.Write(JointPlanViewReader.GetView(jointPlan), FamilyPlanViewReader.GetView(firstPlan), region, firstOffset, StringTable.GetFormatString(53189));
        return true;
    }
}
