/*
 * Moves wall-planning data between double-precision geometry (PathsD, PathD, ExPolygonD,
 * WallPathD) and the integer, segment-based types the wall planners work with. WallPlannerD takes
 * PathsD input, converts it through one shared helper call, runs WallPlanner or
 * AdaptiveWallPlanner, and copies the planner output into the D-suffixed result types.
 * WallCompatibilityAdapter goes the other way: it rebuilds ClassicWallPlan,
 * AdaptiveWallGenerationResult and AdaptiveWallEntityPaths from their D counterparts. In that
 * direction, polygons become nested lists of ScaledPoint rings through ToIslands. The static
 * methods keep no state between calls; each builds and returns new result objects.
 */
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// Holds adaptive wall paths as groups of WallPathD. The nesting is kept as is: each outer list
/// entry is one group of paths, matching the segment-based groups it was converted from.
/// </summary>
public sealed class AdaptiveWallEntityPathsD
{
    public List<List<WallPathD>> Outers { get; init; } = new();
    public List<List<WallPathD>> Inners { get; init; } = new();

    /// <summary>
    /// True as soon as any group in either list holds a path. Empty lists give false, and so do
    /// lists whose groups are all empty; for example, Outers holding one empty group and Inners
    /// empty gives false.
    /// </summary>
    public bool HasPaths =>
        Outers.Any(paths => paths.Count > 0) ||
        Inners.Any(paths => paths.Count > 0);

    /// <summary>
    /// Converts outer and inner groups separately, in their original order, so group N in Outers
    /// still matches group N in source.Allouters. Each path inside a group goes through
    /// WallPathD.FromSegments.
    /// </summary>
    internal static AdaptiveWallEntityPathsD FromEntityPaths(AdaptiveWallEntityPaths source)
    {
        var result = new AdaptiveWallEntityPathsD();
        result.Outers.AddRange(ConvertPathGroups(source.Allouters));
        result.Inners.AddRange(ConvertPathGroups(source.Allinners));
        return result;
    }

    private static List<List<WallPathD>> ConvertPathGroups(
        IEnumerable<IEnumerable<List<Segment>>> source) =>
        source
            .Select(paths => paths.Select(WallPathD.FromSegments).ToList())
            .ToList();
}

/// <summary>
/// Carries the outcome of a successful production attempt. Only TryGenerateAdaptiveProduction fills
/// it, and it sets all three properties there.
/// </summary>
public sealed class AdaptiveWallPlanningAttemptD
{
    /// <summary>
    /// The null! default only silences the nullable warning, so an instance created without setting
    /// Result in its initializer holds null here.
    /// </summary>
    public AdaptiveWallGenerationResultD Result { get; init; } = null!;
    public AdaptiveWallEntityPathsD Paths { get; init; } = new();
    public bool IsEmptyAfterOutlineCleanup { get; init; }
}

public static class WallCompatibilityAdapter
{
    /// <summary>
    /// Turns each polygon into an island whose first ring is the outer boundary, followed by its
    /// holes in order. For example, a polygon with two holes becomes an island of three rings. A
    /// null argument returns an empty list rather than throwing, so callers can pass optional
    /// polygon sets directly.
    /// </summary>
    public static List<List<List<ScaledPoint>>> ToIslands(IEnumerable<ExPolygonD>? polygons)
    {
        var result = new List<List<List<ScaledPoint>>>();
        if (polygons is null)
            return result;

        foreach (var polygon in polygons)
        {
            // The outer ring is added first so that index 0 of every island is always its outer
            // boundary.
            var island = new List<List<ScaledPoint>>
            {
                ToScaled(polygon.Outer),
            };

            foreach (var inner in polygon.Inners)
                island.Add(ToScaled(inner));

            result.Add(island);
        }

        return result;
    }

    /// <summary>
    /// Builds a new ClassicWallPlan from its double-precision form and throws on a null source.
    /// Polygon-valued members pass through ToIslands; the other values are handed over without
    /// conversion here.
    /// </summary>
    public static ClassicWallPlan ToClassicPlan(ClassicWallPlanD source)
    {
        ArgumentNullException.ThrowIfNull(source);

        var result = new ClassicWallPlan();
        SingletonHolder5346.bzky(result, ToIslands(SingletonHolder3536.cdxl(source)));
        Holder0012.bzne(result, ToIslands(SingletonHolder3546.cdxn(source)));
        Holder0082.bzns(result, SingletonHolder3556.cdxp(source));
        Holder0092.bznu(result, SingletonHolder3566.cdxr(source));
        Holder0102.bznw(result, SingletonHolder3576.cdxt(source));
        SingletonHolder5592.bzmw(result, SingletonHolder3586.cdxv(source));

        // Family plans are converted one by one with ToCompatibility and keep their order.
        result.FamilyPlans.AddRange(source.FamilyPlans.Select(plan => plan.ToCompatibility()));
        SingletonHolder5533.bzmk(result).AddRange(ToIslands(SingletonHolder3606.cdxz(source)));
        SingletonHolder5523.bzmi(result).AddRange(ToIslands(SingletonHolder3616.cdyb(source)));

        // Builds one compatibility diagnostic for each source diagnostic, in the same order. Three
        // of its polygon sets are converted with ToIslands.
        foreach (var diagnostic in source.Offset2Diagnostics)
        {
            var converted = new ClassicWallOffset2Diagnostic();
            SingletonHolder3666.cdyl(converted, SingletonHolder3656.cdyj(diagnostic));
            SingletonHolder3686.cdyp(converted, SingletonHolder3676.cdyn(diagnostic));
            SingletonHolder3706.cdyt(converted, SingletonHolder3696.cdyr(diagnostic));
            SingletonHolder3726.cdyx(converted, ToIslands(SingletonHolder3716.cdyv(diagnostic)));
            SingletonHolder3746.cdzb(converted, ToIslands(SingletonHolder3736.cdyz(diagnostic)));
            SingletonHolder3766.cdzf(converted, ToIslands(SingletonHolder3756.cdzd(diagnostic)));
            result.Offset2Diagnostics.Add(converted);
        }

        return result;
    }

    /// <summary>
    /// Rebuilds the integer-based adaptive result from its D form, throwing on a null source. Most
    /// members are copied across one by one; a few are first converted with ToIslands or other
    /// helpers.
    /// </summary>
    public static AdaptiveWallGenerationResult ToAdaptiveResult(AdaptiveWallGenerationResultD source)
    {
        ArgumentNullException.ThrowIfNull(source);

        var result = new AdaptiveWallGenerationResult();
        SingletonHolder3796.cdzl(result, SingletonHolder3786.cdzj(source).Select(SingletonHolder5107.cejn).ToList());
        SingletonHolder3816.cdzp(result, ToIslands(SingletonHolder3806.cdzn(source)));
        // The values read by cdzr and cdzv are each stored twice: here through cdnf, and again
        // below as islands through ToIslands.
        SingletonHolder3836.cdzt(result, SingletonHolder2206.cdnf(SingletonHolder3826.cdzr(source)));
        SingletonHolder3856.cdzx(result, SingletonHolder2206.cdnf(SingletonHolder3846.cdzv(source)));
        SingletonHolder3866.cdzz(result, ToIslands(SingletonHolder3826.cdzr(source)));
        SingletonHolder3876.ceab(result, ToIslands(SingletonHolder3846.cdzv(source)));
        SingletonHolder3896.ceaf(result, SingletonHolder3886.cead(source));
        SingletonHolder3916.ceaj(result, SingletonHolder3906.ceah(source));
        SingletonHolder3936.cean(result, SingletonHolder3926.ceal(source));
        SingletonHolder3956.cear(result, SingletonHolder3946.ceap(source));
        SingletonHolder3976.ceav(result, SingletonHolder3966.ceat(source));
        SingletonHolder3996.ceaz(result, SingletonHolder3986.ceax(source));
        SingletonHolder4016.cebd(result, SingletonHolder4006.cebb(source));
        SingletonHolder4036.cebh(result, SingletonHolder4026.cebf(source));
        SingletonHolder4056.cebl(result, SingletonHolder4046.cebj(source));
        SingletonHolder4076.cebp(result, SingletonHolder4066.cebn(source));
        SingletonHolder4096.cebt(result, SingletonHolder4086.cebr(source));
        SingletonHolder4116.cebx(result, SingletonHolder4106.cebv(source));
        SingletonHolder4136.cecb(result, SingletonHolder4126.cebz(source));
        SingletonHolder4156.cecf(result, SingletonHolder4146.cecd(source));
        SingletonHolder4176.cecj(result, SingletonHolder4166.cech(source));
        SingletonHolder4196.cecn(result, SingletonHolder4186.cecl(source));
        SingletonHolder4216.cecr(result, SingletonHolder4206.cecp(source));
        SingletonHolder4236.cecv(result, SingletonHolder4226.cect(source));
        SingletonHolder4256.cecz(result, SingletonHolder4246.cecx(source));
        SingletonHolder4276.cedd(result, SingletonHolder4266.cedb(source));
        SingletonHolder4296.cedh(result, SingletonHolder4286.cedf(source));
        SingletonHolder4316.cedl(result, SingletonHolder4306.cedj(source));
        SingletonHolder4336.cedp(result, SingletonHolder4326.cedn(source));
        SingletonHolder4356.cedt(result, SingletonHolder4346.cedr(source));
        SingletonHolder4376.cedx(result, SingletonHolder4366.cedv(source));
        SingletonHolder4396.ceeb(result, SingletonHolder4386.cedz(source));
        SingletonHolder4416.ceef(result, SingletonHolder4406.ceed(source));
        SingletonHolder4436.ceej(result, SingletonHolder4426.ceeh(source));
        SingletonHolder4456.ceen(result, SingletonHolder4446.ceel(source));
        SingletonHolder4476.ceer(result, SingletonHolder4466.ceep(source));
        SingletonHolder4496.ceev(result, SingletonHolder4486.ceet(source));
        SingletonHolder4516.ceez(result, SingletonHolder4506.ceex(source));
        SingletonHolder4536.cefd(result, SingletonHolder4526.cefb(source));
        SingletonHolder4556.cefh(result, SingletonHolder4546.ceff(source));
        SingletonHolder4576.cefl(result, SingletonHolder4566.cefj(source));
        SingletonHolder4596.cefp(result, SingletonHolder4586.cefn(source));
        SingletonHolder4616.ceft(result, SingletonHolder4606.cefr(source));
        SingletonHolder4636.cefx(result, SingletonHolder4626.cefv(source));
        SingletonHolder4656.cegb(result, SingletonHolder4646.cefz(source));
        SingletonHolder4676.cegf(result, SingletonHolder4666.cegd(source));
        SingletonHolder4696.cegj(result, SingletonHolder4686.cegh(source));
        SingletonHolder4716.cegn(result, SingletonHolder4706.cegl(source));
        SingletonHolder4736.cegr(result, SingletonHolder4726.cegp(source));
        SingletonHolder4756.cegv(result, SingletonHolder4746.cegt(source));
        SingletonHolder4776.cegz(result, SingletonHolder4766.cegx(source));
        SingletonHolder4797.cehd(result, SingletonHolder4787.cehb(source));
        SingletonHolder4817.cehh(result, SingletonHolder4807.cehf(source));
        SingletonHolder4837.cehl(result, SingletonHolder4827.cehj(source));
        SingletonHolder4857.cehp(result, SingletonHolder4847.cehn(source));
        SingletonHolder4877.ceht(result, SingletonHolder4867.cehr(source));
        SingletonHolder4897.cehx(result, SingletonHolder4887.cehv(source));
        SingletonHolder4917.ceib(result, SingletonHolder4907.cehz(source));
        SingletonHolder4937.ceif(result, SingletonHolder4927.ceid(source));
        SingletonHolder4957.ceij(result, SingletonHolder4947.ceih(source));
        SingletonHolder4977.cein(result, SingletonHolder4967.ceil(source));
        SingletonHolder4997.ceir(result, SingletonHolder4987.ceip(source));
        SingletonHolder5017.ceiv(result, SingletonHolder5007.ceit(source));
        return result;
    }

    /// <summary>
    /// Reverses AdaptiveWallEntityPathsD.FromEntityPaths. Group order and path order are kept, and
    /// each WallPathD is expanded back into its segment list.
    /// </summary>
    public static AdaptiveWallEntityPaths ToAdaptiveEntityPaths(AdaptiveWallEntityPathsD source)
    {
        ArgumentNullException.ThrowIfNull(source);
        var result = new AdaptiveWallEntityPaths
        {
            Allouters = ToSegments(source.Outers),
            Allinners = ToSegments(source.Inners),
        };
        return result;
    }

    private static List<List<List<Segment>>> ToSegments(IEnumerable<IEnumerable<WallPathD>> paths) =>
        paths.Select(group => group.Select(path => path.ToSegments()).ToList()).ToList();

    /// <summary>
    /// Multiplies each coordinate by a scale factor from ConstantProvider and rounds to the nearest
    /// long, with halves rounded away from zero. For example, scaled values of 2.5 and -2.5 become
    /// 3 and -3. The third ScaledPoint component is always set to 0.
    /// </summary>
    private static List<ScaledPoint> ToScaled(PathD path) =>
        path.Select(point => new ScaledPoint(
            (long)Math.Round(point.x * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero),
            (long)Math.Round(point.y * ConstantProvider.NumericConstants(9), MidpointRounding.AwayFromZero),
            0)).ToList();
}

/// <summary>
/// Entry points for running the planners on double-precision input. Each one converts the PathsD
/// source with the same helper before calling the integer planner.
/// </summary>
public static class WallPlannerD
{
    /// <summary>
    /// Forwards every argument unchanged to WallPlanner.GenerateClassic, including the cancellation
    /// token and the default simplify resolution of 10 µm. It then copies family plans, polygon
    /// sets, diagnostics and scalar values from the integer plan into a new ClassicWallPlanD.
    /// </summary>
    public static ClassicWallPlanD GenerateClassic(
        PathsD source,
        IReadOnlyList<ClassicWallFamilyRequest> familyRequests,
        bool sourceStartsAtExternalBoundary,
        bool collectTrailingGap,
        long surfaceSimplifyResolutionUM = 10,
        ClassicWallOptions? options = null,
        CancellationToken cancellationToken = default)
    {
        var result = WallPlanner.GenerateClassic(
            SingletonHolder5117.cejp(source),
            familyRequests,
            sourceStartsAtExternalBoundary,
            collectTrailingGap,
            surfaceSimplifyResolutionUM,
            options,
            cancellationToken);

        var output = new ClassicWallPlanD();
        // Family plans are converted with ClassicWallFamilyPlanD.FromCompatibility, in their
        // original order.
        SingletonHolder5147.cejv(output, result.FamilyPlans.Select(ClassicWallFamilyPlanD.FromCompatibility).ToList());
        SingletonHolder5157.cejx(output, SingletonHolder1216.cdfp(SingletonHolder5533.bzmk(result)));
        SingletonHolder5167.cejz(output, SingletonHolder1216.cdfp(SingletonHolder5523.bzmi(result)));
        SingletonHolder5177.cekb(output, SingletonHolder1216.cdfp(Holder0062.bzno(result)));
        SingletonHolder5197.cekf(output, SingletonHolder1216.cdfp(SingletonHolder5187.cekd(result)));
        // The Select is deferred; the ToList on the next line runs it, so each diagnostic is
        // converted exactly once.
        var output2Diagnostics = result.Offset2Diagnostics.Select(ClassicWallOffset2DiagnosticD.FromCompatibility);
        SingletonHolder5207.cekh(output, output2Diagnostics.ToList());
        SingletonHolder5227.cekl(output, SingletonHolder5217.cekj(result));
        SingletonHolder5247.cekp(output, SingletonHolder5237.cekn(result));
        SingletonHolder5267.cekt(output, SingletonHolder5257.cekr(result));
        SingletonHolder5277.cekv(output, SingletonHolder5582.bzmu(result));
        return output;
    }

    /// <summary>
    /// A thin wrapper: it converts the source, passes options and both flags straight to
    /// AdaptiveWallPlanner.GenerateFinalOutput, and converts the result back with a single helper
    /// call.
    /// </summary>
    public static AdaptiveWallGenerationResultD GenerateAdaptive(
        PathsD source,
        AdaptiveWallPlannerOptions options,
        bool useProductionComplexityPolicy = false,
        bool useReferenceStitching = false)
    {
        var result = AdaptiveWallPlanner.GenerateFinalOutput(
                SingletonHolder5117.cejp(source),
                options,
                useProductionComplexityPolicy,
                useReferenceStitching);
        return SingletonHolder5297.cekz(result);
    }

    /// <summary>
    /// Follows the Try pattern: attempt is null whenever false is returned, and holds a fully
    /// populated attempt when true is returned.
    /// </summary>
    public static bool TryGenerateAdaptiveProduction(
        PathsD source,
        AdaptiveWallPlanningRequest request,
        out AdaptiveWallPlanningAttemptD? attempt)
    {
        // Set before the planner runs, so the out parameter is already assigned on the
        // early-return path.
        attempt = null;
        if (!AdaptiveWallPlanner.TryGenerateFinalOutputForProduction(
                SingletonHolder5117.cejp(source),
                request,
                out var result))
        {
            return false;
        }

        // Paths, the converted result and the outline-cleanup flag are all taken from the same
        // planner output.
        attempt = new AdaptiveWallPlanningAttemptD
        {
            Paths = AdaptiveWallEntityPathsD.FromEntityPaths(result.Paths),
            Result = SingletonHolder5297.cekz(result.Result),
            IsEmptyAfterOutlineCleanup = SingletonHolder5337.celh(result),
        };
        return true;
    }
}
