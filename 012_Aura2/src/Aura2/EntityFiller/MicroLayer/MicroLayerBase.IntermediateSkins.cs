/*
 * Handles intermediate skin areas and micro-layer infill for a micro layer. The skin assign and
 * append methods record entries with their source macro-layer index, then store a new skin area
 * built from the incoming area and any area already held. ProcessMaskedArea picks a fill area from
 * a surface or a mask and tries fiber infill first. When that does not handle the area, it falls
 * back to cellular infill over the region left by vku.dikd and grows accumulatedArea.
 * GenerateMicroInfill turns region bundles into producer segments and collects one micro-infill
 * object per productive bundle in _microInfill. ResolveInfillArea derives the area to fill either
 * from a surface domain or by a boolean combination of layer areas.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.Mask;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using Aura2.Geometry;

namespace Aura2.EntityFiller.MicroLayer;

public abstract partial class MicroLayerBase : IInfillAngles, ILayerEntity, IExtrusionPathProvider
{
    /// <summary>
    /// The Conditional attribute removes every call to this method, argument evaluation included,
    /// unless SLICING_DIAGNOSTICS is defined when the caller is compiled.
    /// </summary>
    [System.Diagnostics.Conditional("SLICING_DIAGNOSTICS")]
    private void DumpSlicingDiagnostics(List<List<List<ScaledPoint>>> before, List<List<List<ScaledPoint>>> after)
    {
    }

    /// <summary>
    /// Converts segment paths to ModelPathSegmentD paths, scaling every coordinate by the same
    /// NumericConstants(9) divisor and copying per-segment attributes. It reads no instance state.
    /// </summary>
    private static List<List<ModelPathSegmentD>> BuildModelPaths(IEnumerable<List<Segment>> paths)
    {
        ModelPathPointD start = default, end = default;
        List<List<ModelPathSegmentD>> result = [];
        using IEnumerator<List<Segment>> pathEnumerator = paths.GetEnumerator();
        while (pathEnumerator.MoveNext())
        {
            List<Segment> path = pathEnumerator.Current;
            List<ModelPathSegmentD> modelPath = [];
            using List<Segment>.Enumerator segmentEnumerator = path.GetEnumerator();
            while (segmentEnumerator.MoveNext())
            {
                Segment segment = segmentEnumerator.Current;
                start = new ModelPathPointD(segment.Start.X / ConstantProvider.NumericConstants(9),
                    segment.Start.Y / ConstantProvider.NumericConstants(9),
                    segment.Start.Z / ConstantProvider.NumericConstants(9));
                // The end point comes from ScaledPointConverter2.CreateScaledPoint(segment),
                // called once per coordinate, and not from a field of the segment.
                end = new ModelPathPointD(ScaledPointConverter2.CreateScaledPoint(segment).X / ConstantProvider.NumericConstants(9),
                    ScaledPointConverter2.CreateScaledPoint(segment).Y / ConstantProvider.NumericConstants(9),
                    ScaledPointConverter2.CreateScaledPoint(segment).Z / ConstantProvider.NumericConstants(9));
                // A segment whose start and end coincide after scaling is dropped, so it does not
                // count toward the path length test below.
                if (start == end) continue;
                ModelPathSegmentD modelSegment = new(start, end)
                {
                    ExtrusionMultiplier = segment.ExtrusionWidthCorrection,
                    ExecutionDynamicType = segment.ExecutionDynamicType,
                    DynamicType = segment.DynamicType,
                    IsSkin = segment.IsSkin,
                    IsMicroLayer = segment.IsMicroLayer,
                    Role = segment.Role,
                    Mesh = segment.Mesh
                };
                // Color and ColorPh are copied only when present; otherwise the new segment keeps
                // its own values.
                int? color = segment.Color;
                if (color.HasValue) modelSegment.Color = color.Value;
                double? colorPh = segment.ColorPh;
                if (colorPh.HasValue) modelSegment.ColorPh = colorPh.Value;
                modelPath.Add(modelSegment);
            }

            // Paths with GetConstant(3) or fewer kept segments are discarded entirely, including a
            // path that is empty after dropping zero-length segments.
            if (modelPath.Count > ConstantProvider.GetConstant(3)) result.Add(modelPath);
        }

        return result;
    }

    /// <summary>
    /// Adjusts the segments to the areas with MultiLineAdjuster, using an extent derived from
    /// period and spacing. The adaptive assembler runs only when the adjusted result is non-empty
    /// and both the dbqa and dbqc settings exceed NumericConstants(7).
    /// </summary>
    private List<List<Segment>> SelectInfillSegments(List<List<List<ScaledPoint>>> areas, List<List<Segment>> segments,
        int period, long spacing, SessionSet session)
    {
        var settings = SingletonHolder2975.GetSettings(session);
        // Clamping keeps an out-of-range setting from reaching the adjuster and the assembler as a
        // mode outside GetConstant(0) to GetConstant(2).
        int mode = Math.Clamp(Holder0703.dbpy(settings), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(2));
        long extent = ExtentCalculator.cgeg(period, spacing);
        List<List<Segment>> adjusted = MultiLineAdjuster.chch(GeometryHelpers.dhdw(_helpers), areas, segments, extent, mode);
        if (adjusted.Count == 0 || Holder0713.dbqa(settings) <= ConstantProvider.NumericConstants(7) ||
            Holder0723.dbqc(settings) <= ConstantProvider.NumericConstants(7))
            return adjusted;

        // For a mode above GetConstant(0), the phase is the negated extent divided by
        // GetConstant(5), using integer division; otherwise it is GetConstant(3). The same mode
        // comparison is also passed as the final flag.
        long phase = mode > ConstantProvider.GetConstant(0)
            ? -extent / ConstantProvider.GetConstant(5)
            : ConstantProvider.GetConstant(3);
        return AdaptiveCubicInfillAssembler.cfyg(GeometryHelpers.dhdw(_helpers), areas, adjusted, extent, phase,
            Holder0713.dbqa(settings), Holder0723.dbqc(settings), mode, mode > ConstantProvider.GetConstant(0));
    }

    /// <summary>
    /// These properties hand out and replace the backing lists directly, and null is accepted.
    /// </summary>
    public List<SkinEntry>? BottomIntermediateSkinEntries
    {
        get => bottomSkinList;
        set => bottomSkinList = value;
    }

    public List<SkinEntry>? TopMostSkinEntries
    {
        get => topMostSkinList;
        set => topMostSkinList = value;
    }

    public List<SkinEntry>? TopIntermediateSkinEntries
    {
        get => bottomSkinEntries;
        set => bottomSkinEntries = value;
    }

    /// <summary>
    /// Returns at once when areas holds nothing or the dbiy count setting is zero. Otherwise every
    /// bundle that yields segments adds one micro-infill object.
    /// </summary>
    private void GenerateMicroInfill(List<List<List<ScaledPoint>>> areas, BoundingBox bounds, SessionSet session,
        ICellularInfillProducer producer, double value, int index, SurfaceGeometryD? surface = null)
    {
        var settings = SingletonHolder2975.GetSettings(session);
        if (!areas.TrueAny() || SessionSettingsCounter.dbiy(settings) == 0) return;
        int extruder = ExtruderNumberReader.dazy(settings);
        int count = SessionSettingsCounter.dbiy(settings);
        double ratio = Holder0663.dbpq(settings);
        // The int cast truncates toward zero: extruder 2 with ratio 1.5 gives 3, while ratio 0.4
        // gives 0.
        int offset = (int)(extruder * ratio);
        List<List<List<ScaledPoint>>> areaCopy = SingletonHolder5622.bznc(areas);
        FillSurfaceRole role = (FillSurfaceRole)ConstantProvider.GetConstant(18);
        // Regions are built from areaCopy, which is also what every micro-infill object receives
        // below.
        foreach (FillPathBundle bundle in RegionSource.dhta(MicroRegionFactory.dhra(this, areaCopy, extruder, offset,
                     role, surface, ConstantProvider.GetConstant(3) != 0, ConstantProvider.GetConstant(3) != 0)))
        {
            List<List<List<ScaledPoint>>> boundary = BoundaryProvider.dhrc(bundle);
            if (!boundary.TrueAny()) continue;
            double spacing = SingletonHolder4477.cwew(settings);
            int divisor = Holder4063.dcpu(settings);
            // The divisor is an int divided into a double, so fractions are kept; for example, 0.5
            // / 2 gives 0.25.
            double scaledSpacing = spacing / divisor;
            long shift = OffsetHelper.dhkm(this, session);
            int fiber = FiberContextProvider.dheo(this);
            // Only producers implementing IWallContactCellularInfillProducer get the wall-contact
            // argument; others get null. A default token is passed, so this step cannot be
            // cancelled.
            List<List<Segment>> segments = Holder0763.dbqk(Holder0753.dbqi(producer, Holder0743.dbqg(boundary, bounds,
                extruder, count, value, index, scaledSpacing, shift, fiber, Holder0693.dbpw(session),
                Holder0703.dbpy(settings), Holder0713.dbqa(settings), Holder0723.dbqc(settings),
                producer is IWallContactCellularInfillProducer
                    ? vbn.dhro(this, areaCopy, offset, role, SurfaceSelector2.dioj(bundle))
                    : null, default(CancellationToken))));
            // A bundle whose boundary produces no segments creates no micro-infill object.
            if (!segments.TrueAny()) continue;

            int layerValue = vqb.dius(SingletonHolder2975.GetSettings(LayerContextProvider.dhce(this)));
            double layerFactor = vqc.diuu(SingletonHolder2975.GetSettings(LayerContextProvider.dhce(this)));
            IMicroInfill microInfill = vlr.dilx(_layerStructFactory, LayerContextProvider.dhce(this),
                GeometryHelperResolver.days(_helpers), FiberContextProvider.dheo(this), Holder2493.dcds(this),
                layerValue, layerFactor);
            MicroInfillReader.dimb(microInfill).AddRange(segments);
            // Each micro-infill object receives the whole areaCopy, not just its own bundle's
            // boundary.
            vls.dilz(microInfill).AddRange(areaCopy);
            // The list is created on first use, so this method never sets _microInfill when no
            // bundle produced segments.
            _microInfill ??= [];
            _microInfill.Add(microInfill);
        }
    }

    /// <summary>
    /// Virtual so derived layers can change how the area and its source macro-layer index are
    /// stored.
    /// </summary>
    public virtual void AssignTopIntermediateSkin(List<List<List<ScaledPoint>>> area, int sourceMacroLayerIndex)
    {
        vhu.diec(this, area);
        vqi.divg(this, sourceMacroLayerIndex);
    }

    public virtual void AssignBottomIntermediateSkin(List<List<List<ScaledPoint>>> area, int sourceMacroLayerIndex)
    {
        vhy.diek(this, area);
        vqj.divi(this, sourceMacroLayerIndex);
    }

    /// <summary>
    /// Empty areas are ignored. Otherwise an entry with the index is recorded, and the stored area
    /// is replaced by bzzq combining TopSkinStore.dijf with the new area, or by bznc(area) when
    /// that store is empty.
    /// </summary>
    public void AppendBottomIntermediateSkinEntry(List<List<List<ScaledPoint>>> area, int firstMacroLayerIndex)
    {
        if (!area.TrueAny()) return;
        InfillStore.dikn(this).Add(Holder2413.dcdc(area, firstMacroLayerIndex));
        vhy.diek(this, TopSkinStore.dijf(this).TrueAny()
            ? Holder1632.bzzq(TopSkinStore.dijf(this), area, ConstantProvider.GetConstant(0) != 0)
            : SingletonHolder5622.bznc(area));
    }

    /// <summary>
    /// Same pattern as the bottom variant, but it uses the vkx entry list and the area from
    /// TopIntermediateSkinSource.dibo.
    /// </summary>
    public void AppendTopIntermediateSkinEntry(List<List<List<ScaledPoint>>> area, int firstMacroLayerIndex)
    {
        if (!area.TrueAny()) return;
        vkx.dikj(this).Add(Holder2413.dcdc(area, firstMacroLayerIndex));
        vhu.diec(this, TopIntermediateSkinSource.dibo(this).TrueAny()
            ? Holder1632.bzzq(TopIntermediateSkinSource.dibo(this), area, ConstantProvider.GetConstant(0) != 0)
            : SingletonHolder5622.bznc(area));
    }

    private void ProcessMaskedArea(InternalMask mask, BoundingBox bounds, int index, int variant,
        CancellationToken token, SurfaceGeometryD? surface = null)
    {
        token.ThrowIfCancellationRequested();
        // A surface takes priority as the area source; the mask area is used only when no surface
        // is given or its conversion returns null.
        List<List<List<ScaledPoint>>>? candidate = surface is not null ? SurfaceToPaths.dind(surface) : null;
        if (candidate is null)
        {
            candidate = vku.dikd(this) is null
                ? SingletonHolder5622.bznc(EntityAreaProvider.dhqa(mask))
                : Holder2583.dcek(EntityAreaProvider.dhqa(mask),
                    Holder3473.dclg(vku.dikd(this), (FillSurfaceRole)ConstantProvider.GetConstant(14)));
        }

        List<List<List<ScaledPoint>>> area = candidate;
        bool handled = FiberInfillBuilder.dhyk(this, area, bounds, index, Holder4833.dcvs(mask),
            MaskPayloadReader.digr(mask), ConstantProvider.GetConstant(0) != 0, token, surface);
        // Cancellation is checked again after the fiber builder, so a cancel stops the run before
        // the cellular fallback.
        token.ThrowIfCancellationRequested();
        // The cellular fallback runs only when the fiber step did not handle the area, the mask
        // passes the dceo check, and vku.dikd is non-null.
        if (handled || !Holder2603.dceo(Holder4833.dcvs(mask)) || vku.dikd(this) is null) return;

        SurfaceGeometryD? regionSurface = surface is null ? null : vqk.divk(LayerRegionSource.dhru(this), surface);
        List<List<List<ScaledPoint>>> remaining = vql.divm(vku.dikd(this), area);
        List<List<List<ScaledPoint>>> fillArea =
            (regionSurface is not null ? SurfaceToPaths.dind(regionSurface) : null) ?? remaining;
        if (!fillArea.TrueAny()) return;

        OuterBoundaryWriter.dhdu(this,
            Holder3473.dclg(vku.dikd(this), (FillSurfaceRole)ConstantProvider.GetConstant(14)));
        CellularInfillBuilder.dhym(this, fillArea, bounds, Holder4833.dcvs(mask),
            (LayerEntity)((int)EntityPropertyReader.dhyo(mask) | ConstantProvider.GetConstant(18)),
            Holder4823.dcvq(mask), vfc.dhys(mask), variant, ConstantProvider.GetConstant(0) != 0, regionSurface, token);
        // The filled area is appended to what accumulatedArea already holds, and the combined list
        // is passed through Holder4962.cazh.
        accumulatedArea = Holder4962.cazh(accumulatedArea.Concat(fillArea).ToList());
    }

    /// <summary>
    /// Returns null when the surface inputs fail the cafm test, or when the base and extra areas
    /// are empty. A context Stamp of 0 leaves the shapes as they are; any other value maps each one
    /// through context.bhar.
    /// </summary>
    internal List<List<List<ScaledPoint>>>? ResolveInfillArea(
        List<List<List<ScaledPoint>>> area,
        long stamp,
        FillSurfaceRole role,
        SurfaceGeometryD? surface = null)
    {
        ShellContext context = vqm.divo();
        context.Stamp = stamp;
        if (MacroLayerCheck.dbiw(LayerRegionSource.dhru(this)))
        {
            SurfaceGenerationDomainD.Inputs inputs = vfe.dhyw(this, surface, role);
            // The surface is checked only after vfe.dhyw has already received it, so a null
            // surface reaches that call before this throws.
            ArgumentNullException.ThrowIfNull(surface, StringTable.GetFormatString(65175));
            if (Holder2392.cafm(SelfInstanceHolder236.cbxx(inputs))) return null;
            SurfaceGeometryD domain = SelfInstanceHolder245.cbyp(inputs, vff.dhyy(this, role));
            SurfaceGeometryD shaped = context.Stamp == 0L
                ? SelfInstanceHolder236.cbxx(inputs)
                : SelfInstanceHolder217.cbwl(Holder3822.caqm(SelfInstanceHolder236.cbxx(inputs)).Select(context.bhar));
            return GeometryKeyBuilder.dbik(Holder3132.cale(domain, shaped));
        }

        List<List<List<ScaledPoint>>> combined =
            Holder4962.cazh(BaseAreaSource.dhny(this).Concat(ExtraAreaSource.dhoa(this)).ToList());
        if (!combined.TrueAny()) return null;
        List<List<List<ScaledPoint>>> subtracted = SkinSubtractor.dinv(this, area, role);
        List<List<List<ScaledPoint>>> shapedAreas = context.Stamp != 0L
            ? combined.Select(context.bhar).Where(DelegateCache.DelegateTargets.AnyContours).ToList()
            : combined;
        return Holder1952.ApplyBooleanArea(subtracted, shapedAreas, ConstantProvider.GetConstant(3),
            ConstantProvider.GetConstant(0) != 0, ConstantProvider.GetConstant(0) != 0);
    }

    private void ApplyInternalMask(InternalMask mask)
    {
        // Hands the mask and the layer area from LayerAreaSource.dhby to vqn.divq.
        vqn.divq(mask, LayerAreaSource.dhby(this));
    }
}
