/*
 * Turns sliced support layers into support outline paths and regroups support regions across
 * layers. The two async builders walk the layers one at a time; each layer goes through the same
 * steps: pick every Nth sloped support polygon, add selected gap polygons, clip against a cutter,
 * then merge in base support lines. ApplySupportAreas runs three passes: it packs regions into
 * shared caches, applies those caches, and strips the paths of eligible caches from every layer.
 * BuildSupportOutline clips the paths, then grows and shrinks them, and TraceSupportPath reshapes
 * each resulting ring vertex by vertex.
 */
using System.Reflection;
using Aura2.Geometry;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Models;
using Clipper2Lib;
using Aura2.Aura.Util.Extensions;
using System.Numerics;
using Aura2.Aura;
using Aura2.SettingsDB;
using Aura2.EntityFiller;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using System.Collections;
using Newtonsoft.Json.Linq;
using g3;
using System.IO.Compression;
using Aura2.Aura.Models.Enums;


namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Each layer's task is awaited before the loop moves on, so layers run one after another and
    /// the lambda always sees the current i. The result dictionary is therefore never written by
    /// two tasks at once. A null layer gets no entry, and a layer that appears twice keeps only its
    /// last result.
    /// </summary>
    private static async Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> BuildPagesAsync(
        List<SupportLayerData> layers, SessionSet sets, CancellationToken cancellationToken, Action<string, int, int> notifyProgress = null)
    {
        var result = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();
        for (var i = 0; i < layers.Count; i++)
        {
            // Progress reports the zero-based index before the work starts; the final call at the
            // end reports Count of Count.
            notifyProgress?.Invoke(StringTable.GetFormatString(38675), i, layers.Count);
            await Task.Run(() => ParallelProcessLayer(layers[i], sets, i), cancellationToken);
        }

        notifyProgress?.Invoke(StringTable.GetFormatString(38631), layers.Count, layers.Count);
        return result;

        void ParallelProcessLayer(SupportLayerData layer, SessionSet sessionSets, int layerIndex)
        {
            if (layer == null) return;
            var pp = sessionSets.ActiveProfilePP;

            // This flag is cleared before GenerateAllSlopedSupport and GenerateBaseSupport read
            // pp, so with dispersion on, both calls see base support disabled.
            if (pp.EnableSupportDispersion)
            {
                pp.EnableSupportBase = false;
            }

            // Cancellation is checked once per layer, before the geometry work; a cancelled token
            // can also stop Task.Run before the layer starts.
            cancellationToken.ThrowIfCancellationRequested();

            var normalSupportPolygons = layer.GenerateAllSlopedSupport(pp);

            long normalSupportDensity = pp.SupportDensity;

            // Base support lines are built here but are only merged in at the very end, after the
            // cutter has been applied.
            var baseSupportLines = BuildBaseSupport(AuraSupportHelper.GenerateBaseSupport(layer, pp), false);

            long holeBetweenSolid = pp.SupportBrokenDistance;
            // CalculateGap turns the broken type and density into a stride; the BrokenArea branch
            // below uses it to thin the gap polygons.
            long gap = CalculateGap(pp.SupportBrokenType, normalSupportDensity);

            ClearSolid(System.Linq.Enumerable.ToList(normalSupportPolygons), layerIndex);

            List<List<List<ScaledPoint>>> dataSupportOffset = AuraSupportHelper
                .ConvertClassicSupportToDisplaySupport(normalSupportPolygons, sessionSets, true, false, false,
                true);
            List<List<List<ScaledPoint>>> dataSolid;
            List<List<List<ScaledPoint>>> sourceSolid;
            if (pp.SupportBrokenType == ClassicSupportBrokenTypeMode.BrokenArea)
            {
                // Keeps every holeBetweenSolid-th polygon; with 3 it keeps indexes 0, 3, 6 and so
                // on. A SupportBrokenDistance of zero makes the long modulo throw
                // DivideByZeroException.
                dataSolid = dataSupportOffset.Where((polygon, index) => index % holeBetweenSolid == 0).ToList();
                // sourceSolid keeps this every-Nth selection as it stood before any merging.
                // GappedSupport and ChangeDataSupport take it as their reference, while dataSolid
                // is reassigned below.
                sourceSolid = dataSolid;

                // The leftover polygons are renumbered from 0, and only those whose new index ends
                // in 4, 5 or 6 are kept. From 20 leftovers this keeps indexes 4, 5, 6, 14, 15 and
                // 16.
                List<List<List<ScaledPoint>>> dataGapped = dataSupportOffset
                    .Where((polygon, index) => index % holeBetweenSolid != 0)
                    .Select((polygon, index) => (polygon, index))
                    .Where(tuple => tuple.index % 10 == 4 || tuple.index % 10 == 5 || tuple.index % 10 == 6)
                    .Select(tuple => tuple.polygon).ToList();

                // Candidates that fail the NotOverL test against the sloped support are dropped,
                // and the rest are renumbered and thinned to every gap-th one. Math.Max makes a
                // gap of 0 or 1 keep them all, so a zero gap cannot divide by zero.
                dataGapped = dataGapped.Where(polygon => AuraSupportHelper.NotOverL(normalSupportPolygons, polygon))
                      .Select((item, index) => (item, index))
                      .Where(tuple => tuple.index % Math.Max(gap, 1) == 0)
                      .Select(tuple => tuple.item)
                      .ToList();

                dataSolid = AuraSupportHelper.JoinedSupportData(dataGapped, dataSolid, sessionSets, false, false);
            }
            else
            {
                dataSolid = dataSupportOffset.Where((polygon, index) => index % holeBetweenSolid == 0).ToList();
                sourceSolid = dataSolid;

                // In this branch no gap polygons are added. The solids are only filtered with
                // NotOverL against a joined form of the sloped support.
                var joinedSupport = JoinedSupportData(normalSupportPolygons, pp);
                dataSolid = dataSolid.Where(polygon => NotOverL(joinedSupport, polygon)).ToList();
            }
            List<List<ScaledPoint>> cutter;
            if (pp.SupportOnlyOnBaseLayer)
            {
                // A cutter ring needs at least three points to enclose area; if the source is
                // null, the cutter is null too.
                cutter = AuraSupportHelper.GenerateBaseSupport(layer, pp)?.Where(s => s.Length > 2).Select(s => s.ToList()).ToList();
            }
            else
            {
                cutter = layer.GetPolygonInSciore()?.Where(s => s.Count > 2).Select(s => s.ToList()).ToList();
            }

            // Gapped support is derived by comparing the original every-Nth selection with the
            // filtered one. It is merged into dataSolid before ChangeDataSupport sees the cutter.
            var sourceGapped = GappedSupport(sessionSets, sourceSolid, dataSolid, normalSupportPolygons);

            dataSolid = AuraSupportHelper.JoinedSupportData(dataSolid, sourceGapped, sessionSets, false, false);
            dataSolid = ChangeDataSupport(sessionSets, sourceSolid, dataSolid, normalSupportPolygons, cutter);

            // The last JoinedSupportData call differs from the earlier ones only in its final
            // flag, which is true here. The same list is stored in both tuple slots.
            var dataMain = AuraSupportHelper.JoinedSupportData(dataSolid, baseSupportLines, sessionSets, false, true);
            result[layer] = (dataMain, dataMain);
        }
    }

    /// <summary>
    /// Follows the same per-layer pipeline as BuildPagesAsync. The differences are how the profile
    /// is prepared and how the non-zero broken type picks its solids.
    /// </summary>
    private static async Task<Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>> BuildPlansAsync(
        List<SupportLayerData> layers, SessionSet sets, CancellationToken cancellationToken, Action<string, int, int> notifyProgress = null)
    {
        var result = new Dictionary<SupportLayerData, (List<List<List<ScaledPoint>>>, List<List<List<ScaledPoint>>>)>();
        for (var i = 0; i < layers.Count; i++)
        {
            notifyProgress?.Invoke(StringTable.GetFormatString(38675), i, layers.Count);
            await Task.Run(() => ParallelProcessLayer(layers[i], sets, i), cancellationToken);
        }

        notifyProgress?.Invoke(StringTable.GetFormatString(38631), layers.Count, layers.Count);
        return result;

        void ParallelProcessLayer(SupportLayerData layer, SessionSet sessionSets, int layerIndex)
        {
            if (layer == null) return;
            var pp = sessionSets.ActiveProfilePP;

            // Here the profile goes through InitializePpSettings by ref, where BuildPagesAsync
            // uses the dispersion check. Every later read of pp sees whatever that call leaves in
            // it.
            InitializePpSettings(ref pp);

            cancellationToken.ThrowIfCancellationRequested();

            var normalSupportPolygons = layer.GenerateAllSlopedSupport(pp);

            long normalSupportDensity = pp.SupportDensity;

            var baseSupportLines = BuildBaseSupport(AuraSupportHelper.GenerateBaseSupport(layer, pp), false);

            long holeBetweenSolid = pp.SupportBrokenDistance;
            long gap = CalculateGap(pp.SupportBrokenType, normalSupportDensity);

            ClearSolid(System.Linq.Enumerable.ToList(normalSupportPolygons), layerIndex);

            List<List<List<ScaledPoint>>> dataSupportOffset = AuraSupportHelper.ConvertClassicSupportToDisplaySupport(
                normalSupportPolygons, sessionSets, true, false, false, true);

            List<List<List<ScaledPoint>>> dataSolid;
            List<List<List<ScaledPoint>>> sourceSolid;
            // This compares against the enum's zero value rather than a named member.
            if (pp.SupportBrokenType == 0)
            {
                dataSolid = dataSupportOffset.Where((polygon, index) => index % holeBetweenSolid == 0).ToList();
                sourceSolid = dataSolid;

                List<List<List<ScaledPoint>>> dataGapped = dataSupportOffset
                    .Where((polygon, index) => index % holeBetweenSolid != 0)
                    .Select((polygon, index) => (polygon, index))
                    .Where(tuple => tuple.index % 10 == 4 || tuple.index % 10 == 5 || tuple.index % 10 == 6)
                    .Select(tuple => tuple.polygon).ToList();

                dataGapped = dataGapped.Where(polygon => AuraSupportHelper.NotOverL(normalSupportPolygons, polygon))
                      .Select((item, index) => (item, index))
                      .Where(tuple => tuple.index % Math.Max(gap, 1) == 0)
                      .Select(tuple => tuple.item)
                      .ToList();

                dataSolid = AuraSupportHelper.JoinedSupportData(dataGapped, dataSolid, sessionSets, false, false);
            }
            else
            {
                // Unlike BuildPagesAsync, this branch strides by gap rather than holeBetweenSolid.
                // A gap of 0 copies every polygon through the spread expression instead of taking
                // a modulo by zero; with gap 4, indexes 0, 4, 8 and so on survive.
                dataSolid = (gap == 0 ? [.. dataSupportOffset] : dataSupportOffset.Where((polygon, index) => index % gap == 0)).ToList();
                sourceSolid = dataSolid;

                var joinedSupport = JoinedSupportData(normalSupportPolygons, pp);

                dataSolid = dataSolid.Where(polygon => NotOverL(joinedSupport, polygon)).ToList();
            }


            List<List<ScaledPoint>> cutter;
            if (pp.SupportOnlyOnBaseLayer)
            {
                cutter = AuraSupportHelper.GenerateBaseSupport(layer, pp)?.Where(s => s.Length > 2).Select(s => s.ToList()).ToList();
            }
            else
            {
                cutter = layer.GetPolygonInSciore()?.Where(s => s.Count > 2).Select(s => s.ToList()).ToList();
            }

            var sourceGapped = GappedSupport(sessionSets, sourceSolid, dataSolid, normalSupportPolygons);


            dataSolid = AuraSupportHelper.JoinedSupportData(dataSolid, sourceGapped, sessionSets, false, false);

            dataSolid = ChangeDataSupport(sessionSets, sourceSolid, dataSolid, normalSupportPolygons, cutter);

            var dataMain = AuraSupportHelper.JoinedSupportData(dataSolid, baseSupportLines, sessionSets, false, true);
            result[layer] = (dataMain, dataMain);
        }
    }

    /// <summary>
    /// Reads the generation mode three times and returns the third read. It throws
    /// ArgumentNullException for a null profile and ArgumentOutOfRangeException when the value is
    /// no named member of ClassicSupportGenerationMode, such as an integer cast to the enum.
    /// </summary>
    internal static ClassicSupportGenerationMode ValidateGenerationMode(ProfilePP profile)
    {
        ArgumentNullException.ThrowIfNull(profile, StringTable.GetFormatString(38804));
        if (!Enum.IsDefined(typeof(ClassicSupportGenerationMode), GenerationModeReader.Read(profile)))
        {
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(38796), GenerationModeReader.Read(profile), StringTable.GetFormatString(38897));
        }

        return GenerationModeReader.Read(profile);
    }

    /// <summary>
    /// The first pass packs regions into caches on a first-fit basis, the second applies each cache
    /// and collects the paths of eligible ones, and the third removes those paths from the layers.
    /// microLayerLimit must be positive. The context is created before the arguments are checked.
    /// </summary>
    internal static void ApplySupportAreas(IReadOnlyList<LayerBundle> layers, IReadOnlyList<(SupportLayerData, SupportMicroLayerAreas)> layerAreas, long microLayerLimit, CancellationToken cancellationToken)
    {
        var context = WorkspaceFactory.Create();
        ArgumentNullException.ThrowIfNull(layers, StringTable.GetFormatString(38851));
        ArgumentNullException.ThrowIfNull(layerAreas, StringTable.GetFormatString(38712));
        if (microLayerLimit <= 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(38703));
        }

        var caches = new List<LayerCache>();
        foreach (var layer in layers)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (layer == null)
                continue;

            // nextIndex points at the layer above this bundle; checked makes an index of
            // int.MaxValue throw OverflowException instead of wrapping.
            int nextIndex = checked(LayerIndexer.GetIndex(layer) + 1);
            var regions = LayerPathSource.GetPaths(layer) ?? new List<List<List<ScaledPoint>>>();
            foreach (var region in regions)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Regions that TrueAny rejects are skipped before any cache is looked up or
                // created.
                if (!ListExtension.TrueAny(region))
                    continue;

                LayerCache target = null;
                // The first cache that fits wins, so regions pile into the earliest compatible
                // cache. A region that fits no cache gets a fresh one.
                foreach (var cache in caches)
                {
                    if (MicroLayerFitTester.Fits(cache, region, nextIndex, microLayerLimit))
                    {
                        target = cache;
                        break;
                    }
                }

                target ??= MicroLayerFactory.Create();
                // The Contains check stops a reused cache from being listed twice. Only a newly
                // created cache gets appended.
                if (!caches.Contains(target))
                {
                    caches.Add(target);
                }

                MicroLayerFiller.Add(target, region, nextIndex, microLayerLimit);
                // The topmost bundle has no following entry in layerAreas, so its regions never
                // set the overhang flag.
                if (nextIndex < layerAreas.Count)
                {
                    SupportLayerData nextLayer = layerAreas[nextIndex].Item1;
                    // A null next layer gives null overhangs, and HasOverhang then returns false.
                    List<OverhangRegion> overhangs = nextLayer == null ? null : OverhangSource.GetRegions(nextLayer);
                    if (HasOverhang(region, overhangs))
                    {
                        MicroLayerFlagger.SetFlag(target, true);
                    }
                }
            }
        }

        // A HashSet of List uses reference equality, so membership means this exact path-list
        // instance and not equal contents.
        context.SeenPaths = new HashSet<List<List<ScaledPoint>>>();
        foreach (var cache in caches)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Every cache is applied, including those that turn out not to be eligible.
            // Eligibility only decides whether a cache's paths are recorded for removal.
            MicroLayerApplier.Apply(cache, layerAreas, cancellationToken);
            if (!MicroLayerChecker.IsEligible(cache, microLayerLimit))
                continue;

            foreach (var group in LayerGroupMap.Get(cache).Values)
            {
                foreach (var paths in group)
                {
                    context.SeenPaths.Add(paths);
                }
            }
        }

        // When no cache was eligible, the layers are left untouched and the third pass is skipped.
        if (context.SeenPaths.Count == 0)
        {
            return;
        }

        foreach (var layer in layers)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (layer == null)
                continue;

            var layerPaths = LayerPathReader.GetPaths(layer);
            if (layerPaths == null)
                continue;

            // RemoveAll drops, in place, each entry that the context reports as seen.
            layerPaths.RemoveAll(context.IsSeen);
        }
    }

    /// <summary>
    /// Returns true as soon as any region satisfies the holder's Overlaps. Empty polygons or a null
    /// region list give false before any test runs.
    /// </summary>
    private static bool HasOverhang(List<List<ScaledPoint>> polygons, IEnumerable<OverhangRegion> regions)
    {
        var holder = SupportFactory.Create();
        holder.Polygons = polygons;
        if (!ListExtension.TrueAny(holder.Polygons) || regions == null)
        {
            return false;
        }

        return regions.Any(holder.Overlaps);
    }

    /// <summary>
    /// Paths are clipped to an optionally grown or shrunk clip region, cleaned, and closed up by
    /// InflateSupportPaths. Outlines, holes, bounds and depth from the result go into a new bucket
    /// set, and any empty stage returns empty buckets.
    /// </summary>
    private static PathBuckets BuildSupportOutline(Paths64 paths, Paths64 clipRegion, long offset, long lineWidth, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        Paths64 offsetRegion = FillOrEmpty.Get(clipRegion);
        // A negative offset shrinks the clip region. Miter joins with limit 2.0 keep corners sharp
        // but cap spikes at twice the offset.
        if (offset != 0 && offsetRegion.Count > 0)
        {
            offsetRegion = Clipper.InflatePaths(offsetRegion, offset, JoinType.Miter, EndType.Polygon, 2.0, 0.0);
        }

        // If the clip region is empty, the paths pass through unclipped rather than being cut to
        // nothing.
        Paths64 intersectedData = PathCleaner.Clean(offsetRegion.Count == 0
            ? FillOrEmpty.Get(paths)
            : Clipper.Intersect(paths, offsetRegion, FillRule.NonZero));
        if (intersectedData.Count == 0)
        {
            return EmptySupportRegions.Create();
        }

        // The same constant is used for growing and shrinking, so the outer size is restored. The
        // minimum length is lineWidth times a constant, and checked makes an oversized product
        // throw instead of wrapping.
        Paths64 inflated = InflateSupportPaths(intersectedData, ConstantProvider.GetConstant(239), ConstantProvider.GetConstant(239),
            checked(lineWidth * ConstantProvider.GetConstant(9)), cancellationToken);
        if (inflated.Count == 0)
        {
            return EmptySupportRegions.Create();
        }

        PathBuckets buckets = EmptySupportRegions.Create();
        OutlineWriter.Write(buckets, FillOrEmpty.Get(inflated));
        HoleWriter.Write(buckets, FillOrEmpty.Get(inflated));
        // Bounds are read twice from the same inflated paths, once for the bounds writer and once
        // for the depth writer.
        BoundsWriter.Write(buckets, PathBoundsReader.Read(inflated));
        DepthWriter.Write(buckets, PathBoundsReader.Read(inflated));
        return buckets;
    }

    /// <summary>
    /// Grows the paths, then shrinks them. With equal amounts this closes gaps narrower than about
    /// twice the offset while the outer size returns. Each ring is then traced, and the survivors
    /// are unioned. A null or empty input returns an empty result, and all three sizes must be
    /// positive.
    /// </summary>
    private static Clipper2Lib.Paths64 InflateSupportPaths(Clipper2Lib.Paths64 paths,
        long onePathOffset, long endingOffset, long ignoreLessLength, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        if (paths == null || paths.Count == 0)
            return PathFactory2.CreateEmpty();

        if (onePathOffset <= 0)
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(38769));
        if (endingOffset <= 0)
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(38738));
        if (ignoreLessLength <= 0)
            throw new ArgumentOutOfRangeException(StringTable.GetFormatString(38727));

        // Square joins with EndType.Polygon treat each path as a closed polygon and cut corners
        // off square while it grows.
        Clipper2Lib.Paths64 extendedPaths = Clipper.InflatePaths(paths,
            onePathOffset, JoinType.Square, EndType.Polygon, 0.0, 0.0);

        if (extendedPaths == null || extendedPaths.Count == 0)
            return PathFactory2.CreateEmpty();

        Clipper2Lib.Paths64 offsetted = Clipper.InflatePaths(extendedPaths,
            -endingOffset, JoinType.Square, EndType.Polygon, 0.0, 0.0);

        Clipper2Lib.Paths64 filtered = new Clipper2Lib.Paths64(offsetted.Count);
        foreach (var poly in offsetted)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Rings that tracing reduces below three points are dropped. This includes the empty
            // path TraceSupportPath returns for too few arcs.
            var newPoly = TraceSupportPath(poly, ignoreLessLength);
            if (newPoly.Count >= 3)
                filtered.Add(newPoly);
        }

        // A NonZero union merges rings that overlap after tracing; when none survive, the empty
        // filtered list is returned as is.
        return (filtered.Count > 0) ? Clipper.Union(filtered, FillRule.NonZero) : filtered;
    }

    /// <summary>
    /// Visits the ring's vertices and acts on those with a positive turn. Vertices with too short a
    /// chord are collapsed, and those with too long a chord get extra points. A ring that ends as a
    /// thin triangle, or with fewer than three points, is passed to ArcEmitter.
    /// </summary>
    private static Clipper2Lib.Path64 TraceSupportPath(Clipper2Lib.Path64 path, long minLength)
    {
        var builder = ArcBuilderFactory.Create(path);
        ArcConfigurator.Configure(builder, ConstantProvider.GetConstant(196));
        if (ArcCounter.Count(builder) < 3)
        {
            return PathFactory4.CreateEmpty();
        }

        // The thresholds are later compared with squared lengths; the code normalises edges by
        // Math.Sqrt of those same lengths.
        double minSpan = AngleCalculator2.Compute(minLength);
        double maxSpan = AngleCalculator2.Compute(checked(minLength + ConstantProvider.GetConstant(45)));
        double minOffset = AngleCalculator2.Compute(ConstantProvider.GetConstant(45));
        var cursor = ArcCursorFactory.Create(builder);
        // The loop stops when the cursor is exhausted or when the point count is no longer above a
        // constant.
        while (!CursorEndChecker.IsDone(cursor) && ArcCounter.Count(builder) > ConstantProvider.GetConstant(5))
        {
            int index = CursorIndexer.Next(cursor);
            int previous = ArcIndexLookup.Previous(builder, index);
            int next = ArcNextFinder.Next(builder, index);
            Point64 previousPoint = PointCursorReader.GetPoint(builder, previous);
            Point64 current = PointCursorReader.GetPoint(builder, index);
            Point64 nextPoint = PointCursorReader.GetPoint(builder, next);
            long toPreviousX = checked(previousPoint.X - current.X);
            long toPreviousY = checked(previousPoint.Y - current.Y);
            long toNextX = checked(nextPoint.X - current.X);
            long toNextY = checked(nextPoint.Y - current.Y);
            // Only vertices whose two edge vectors give a positive cross product are handled;
            // others keep their position.
            if (CrossProductCalc.Compute(toPreviousX, toPreviousY, toNextX, toNextY) <= 0)
            {
                continue;
            }

            double dot = AreaCalculator2.Compute(toPreviousX, toPreviousY, toNextX, toNextY);
            double previousLength = DotProductCalc.Compute(toPreviousX, toPreviousY);
            double nextLength = DotProductCalc.Compute(toNextX, toNextY);
            // A vertex is skipped only when dot is not positive and dot² is at least half of
            // previousLength·nextLength. For a dot product this means an angle of 135° or more, so
            // flatter vertices stay.
            if (!(dot > 0.0) && !(dot * dot * 2.0 < previousLength * nextLength))
            {
                continue;
            }

            long chordX = checked(nextPoint.X - previousPoint.X);
            long chordY = checked(nextPoint.Y - previousPoint.Y);
            double chord = DotProductCalc.Compute(chordX, chordY);
            ArcNeighborFinder.Find(builder, index);

            // Collapsing a short chord may end tracing at once, returning the current ring. If it
            // fails, the loop moves on.
            if (chord < minSpan)
            {
                if (ArcCollapser.TryCollapse(current, ref previous, ref next, cursor, chord, minLength))
                {
                    return ArcResultBuilder.Build(builder);
                }

                continue;
            }

            if (chord > maxSpan)
            {
                bool previousIsLonger = previousLength > nextLength;
                double shortX = previousIsLonger ? toNextX : toPreviousX;
                double shortY = previousIsLonger ? toNextY : toPreviousY;
                double longX = previousIsLonger ? toPreviousX : toNextX;
                double longY = previousIsLonger ? toPreviousY : toNextY;
                double shortLength = previousIsLonger ? nextLength : previousLength;
                double longLength = previousIsLonger ? previousLength : nextLength;
                double shortNorm = Math.Sqrt(shortLength);
                double longNorm = Math.Sqrt(longLength);
                // Adding the two unit edge vectors gives the bisector direction. For short (0,3)
                // and long (4,0): norms 3 and 4, bisector (1,1), bisectorLength about 1.414,
                // projection 3, offset 9 − 9/1.414 ≈ 2.64.
                double bisectorX = shortX / shortNorm + longX / longNorm;
                double bisectorY = shortY / shortNorm + longY / longNorm;
                double bisectorLength = HypotenuseCalc.Compute(bisectorX, bisectorY);
                double projection = shortX * bisectorX + shortY * bisectorY;
                double offset = shortLength - projection * projection / bisectorLength;
                // Offsets below minOffset leave the vertex as it is even though the chord is long.
                if (offset >= minOffset)
                {
                    if (offset < ConstantProvider.NumericConstants(41) * minSpan + ConstantProvider.NumericConstants(27))
                    {
                        // factor is the positive root of longLength·f² + linear·f + (shortLength −
                        // minSpan) = 0, and the single inserted point lies along the long edge.
                        double linear = ConstantProvider.NumericConstants(202) * (shortX * longX + shortY * longY);
                        double discriminant = linear * linear - 4.0 * longLength * (shortLength - minSpan);
                        double factor = (-linear + Math.Sqrt(discriminant)) / (2.0 * longLength);
                        Point64 inserted = PointOffsetCalculator.Offset(current, longX, longY, factor);
                        ArcPointAdder.Insert(builder, next, inserted);
                    }
                    else
                    {
                        double shortFactor = Math.Sqrt(ConstantProvider.NumericConstants(41) * minSpan / offset);
                        // Scaling by shortNorm/longNorm makes longX·longFactor exactly as long as
                        // shortX·shortFactor, so both steps cover the same distance.
                        double longFactor = shortFactor * shortNorm / longNorm;
                        Point64 first = PointOffsetCalculator.Offset(current, shortX, shortY, shortFactor);
                        Point64 second = PointOffsetCalculator.Offset(current, longX, longY, longFactor);
                        // After this swap, first always lies on the previous edge and second on
                        // the next edge. They are inserted at next in that fixed order.
                        if (previousIsLonger)
                        {
                            (first, second) = (second, first);
                        }

                        ArcPointAdder.Insert(builder, next, second);
                        ArcPointAdder.Insert(builder, next, first);
                    }
                }
            }
        }

        // A ring left at three points is tested for thinness. The longest side becomes edge, and
        // the rest is compared with minSpan.
        if (ArcCounter.Count(builder) == 3)
        {
            int start = StartIndexFinder.Find(builder);
            int before = ArcIndexLookup.Previous(builder, start);
            int after = ArcNextFinder.Next(builder, start);
            Point64 beforePoint = PointCursorReader.GetPoint(builder, before);
            Point64 startPoint = PointCursorReader.GetPoint(builder, start);
            Point64 afterPoint = PointCursorReader.GetPoint(builder, after);
            long edgeX = checked(beforePoint.X - startPoint.X);
            long edgeY = checked(beforePoint.Y - startPoint.Y);
            long otherX = checked(afterPoint.X - startPoint.X);
            long otherY = checked(afterPoint.Y - startPoint.Y);
            if (CrossProductCalc.Compute(edgeX, edgeY, otherX, otherY) <= 0)
            {
                return ArcResultBuilder.Build(builder);
            }

            long thirdX = checked(afterPoint.X - beforePoint.X);
            long thirdY = checked(afterPoint.Y - beforePoint.Y);
            double edgeLength = DotProductCalc.Compute(edgeX, edgeY);
            double otherLength = DotProductCalc.Compute(otherX, otherY);
            double thirdLength = DotProductCalc.Compute(thirdX, thirdY);
            // If other is the longest side, edge and other swap. If the side from before to after
            // is longest, it replaces edge, and other keeps the vector from start to after.
            if (otherLength > edgeLength && otherLength > thirdLength)
            {
                (otherX, edgeX) = (edgeX, otherX);
                (otherY, edgeY) = (edgeY, otherY);
                (otherLength, edgeLength) = (edgeLength, otherLength);
            }
            else if (thirdLength > edgeLength && thirdLength > otherLength)
            {
                edgeX = thirdX;
                edgeY = thirdY;
                edgeLength = thirdLength;
            }

            double projection = AreaCalculator2.Compute(edgeX, edgeY, otherX, otherY);
            // For a dot-product projection, this is the squared height of the triangle over its
            // longest side. A triangle flatter than minSpan is emitted.
            if (otherLength - projection * projection / edgeLength < minSpan)
            {
                ArcEmitter.Emit(builder);
            }
        }
        else if (ArcCounter.Count(builder) < 3)
        {
            ArcEmitter.Emit(builder);
        }

        return ArcResultBuilder.Build(builder);
    }
}
