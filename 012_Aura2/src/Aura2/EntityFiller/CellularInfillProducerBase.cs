/*
 * Turns a sparse infill request into grouped segment paths through one fixed pipeline that derived
 * producers adjust only through virtual hooks. GenerateSparseInfills computes the flow spacing and
 * settles the multi-line count. It then takes the base paths from the first source that applies: a
 * producer-owned pattern, the helper's non-crossing multi-line generator, or the producer's
 * pre-bounded infill at reduced density, widened afterwards by the helper. Anchors are added when
 * the hooks and the density allow it, and the result returns the paths together with the spacing
 * and line-count values. The cancellation token is checked after each expensive step.
 */
using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

/// <summary>
/// cellular 系 producer の共通 template method を定義する基底クラス。
/// </summary>
public abstract class CellularInfillProducerBase : ISparseInfillProducer
{
    /// <summary>
    /// Density percentage at or below which anchors stay allowed while
    /// RestrictsAnchorsToConnectedPlanePathDensity is true; for example, 50 keeps anchors and 50.1
    /// drops them.
    /// </summary>
    private const double FullOverlapThresholdDensityBaseline = 50.0;
    /// <summary>
    /// Helper used for the non-crossing multi-line paths, multi-line widening and anchor addition;
    /// it is set once in the constructor.
    /// </summary>
    private readonly InfillHelperPlastic _sparseInfillHelper;

    protected CellularInfillProducerBase(InfillHelperPlastic sparseInfillHelper)
    {
        _sparseInfillHelper = sparseInfillHelper;
    }

    /// <summary>
    /// producer が sparse 専用の anchor を保持できるかを示す。
    /// </summary>
    protected virtual bool SupportsSparseInfillAnchors => true;

    /// <summary>
    /// producer が sparse 専用の multi-line 接続を使うかを示す。
    /// </summary>
    protected virtual bool SupportsSparseInfillMultiLine => true;

    /// <summary>
    /// anchor 追加を、接続成分として採用された基本パスの配置密度までに制限するかを示す。
    /// </summary>
    protected virtual bool RestrictsAnchorsToConnectedPlanePathDensity => true;

    /// <summary>
    /// producer が effective pattern spacing で生成済みの veil-safe な multi-line 本線ならそのモデルを返す。
    /// </summary>
    protected virtual SparseMultiLinePattern? NonCrossingMultiLinePattern => null;

    /// <summary>
    /// Passed to the anchor step only when GenerateProducerOwnedSparsePattern returned paths; the
    /// other branches compute their own offset.
    /// </summary>
    protected virtual long ProducerOwnedSparseAnchorBoundaryInsetUM => 0;

    /// <summary>
    /// A non-null return becomes the base paths and skips both the non-crossing generator and the
    /// default base pattern; null falls through to them.
    /// </summary>
    protected virtual List<List<Segment>>? GenerateProducerOwnedSparsePattern(
        SparseInfillGenerationRequest request,
        long flowSpacingUM,
        int appliedMultiLineCount)
    {
        return null;
    }

    protected virtual int ResolveAppliedSparseMultiLineCount(
        SparseInfillGenerationRequest request,
        int requestedMultiLineCount)
    {
        // Producers without multi-line support get a count of 1, whatever was requested.
        return SupportsSparseInfillMultiLine ? requestedMultiLineCount : 1;
    }

    /// <summary>
    /// sparse 充填 path を生成する共通入口。
    /// </summary>
    public SparseInfillPatternResult GenerateSparseInfills(SparseInfillGenerationRequest request)
    {
        // The helper returns millimetres; multiplying by 1000 and rounding gives micrometres, so
        // 0.42 mm becomes 420.
        var flowSpacingUM = (long)Math.Round(InfillHelperPlastic.CalculateModelFlowSpacingMM(request.ExtrusionWidthUM, request.InfillLayerHeightUM) * 1000.0);
        // The request is clamped to 1..2 before the hook sees it, so 0 becomes 1 and 3 becomes 2.
        var appliedMultiLineCount = ResolveAppliedSparseMultiLineCount(
            request,
            System.Math.Clamp(request.MultiLineCount, 1, 2));
        // Lines in a bundle lie one flow spacing apart, so the bundle pitch is spacing times
        // count: 420 µm × 2 = 840 µm.
        var effectivePatternSpacingUM = flowSpacingUM * appliedMultiLineCount;
        var producerOwnedBasePaths = GenerateProducerOwnedSparsePattern(
            request,
            flowSpacingUM,
            appliedMultiLineCount);
        // Checked before branching, so a cancelled request does not start any of the helper work
        // below.
        request.CancellationToken.ThrowIfCancellationRequested();
        var isProducerOwnedPattern = producerOwnedBasePaths != null;
        List<List<Segment>> basePaths;

        if (isProducerOwnedPattern)
        {
            basePaths = producerOwnedBasePaths!;
        }
        else if (appliedMultiLineCount > 1 &&
                 NonCrossingMultiLinePattern is { } nonCrossingPattern)
        {
            // Used only when the count is above 1 and the producer supplies a non-crossing model;
            // this helper receives the full density and the count itself.
            basePaths = _sparseInfillHelper.GenerateNonCrossingSparseMultiLine(
                request.GenerationSurface,
                request.PartBoundingBox,
                flowSpacingUM,
                request.InfillPercent,
                request.StartingAngleDegree,
                request.LayerIndex,
                appliedMultiLineCount,
                nonCrossingPattern);
            request.CancellationToken.ThrowIfCancellationRequested();
        }
        else
        {
            // Density is divided by the line count because each base line is later widened into
            // that many lines; for example, 30% with 2 lines builds a 15% pattern.
            basePaths = GenerateSparseBasePattern(
                request,
                flowSpacingUM,
                request.InfillPercent / appliedMultiLineCount);
            request.CancellationToken.ThrowIfCancellationRequested();
            // The divided density above only holds because this widening step follows it.
            if (appliedMultiLineCount > 1)
            {
                basePaths = _sparseInfillHelper.ApplySparseInfillMultiLine(
                    request.GenerationSurface,
                    basePaths,
                    flowSpacingUM,
                    appliedMultiLineCount);
                request.CancellationToken.ThrowIfCancellationRequested();
            }
        }

        // Anchors need producer support and, while the restriction is on, a density no higher than
        // the baseline; a producer that turns the restriction off gets anchors at any density.
        var supportsAnchors = SupportsSparseInfillAnchors &&
                              (!RestrictsAnchorsToConnectedPlanePathDensity ||
                               request.InfillPercent <= FullOverlapThresholdDensityBaseline);

        // An empty path list or invalid anchor lengths skip this step, yet supportsAnchors is
        // still reported as computed.
        if (supportsAnchors && basePaths.Count > 0 && request.HasValidAnchorLengths)
        {
            // Producer-owned patterns use their own inset, and helper-widened bundles pull anchors
            // in by a fifth of the flow spacing (420 µm gives -84 µm). Single lines use 0.
            var anchorOffsetUM = isProducerOwnedPattern
                ? ProducerOwnedSparseAnchorBoundaryInsetUM
                : appliedMultiLineCount > 1
                    ? -flowSpacingUM / 5
                    : 0;
            // The last flag marks paths widened by the helper's multi-line step, which
            // producer-owned patterns never are.
            basePaths = _sparseInfillHelper.ApplySparseInfillAnchors(
                request.GenerationSurface,
                basePaths,
                flowSpacingUM,
                anchorOffsetUM,
                request.AnchorLengthMM,
                request.AnchorMaximumLengthMM,
                appliedMultiLineCount,
                !isProducerOwnedPattern && appliedMultiLineCount > 1);
            request.CancellationToken.ThrowIfCancellationRequested();
        }

        return new SparseInfillPatternResult(
            basePaths,
            flowSpacingUM,
            effectivePatternSpacingUM,
            appliedMultiLineCount,
            supportsAnchors);
    }

    /// <summary>
    /// sparse 用の基本本線を生成する。
    /// 既定実装は producer 自身の pre-bounded 充填生成へ委譲する。
    /// </summary>
    protected virtual List<List<Segment>> GenerateSparseBasePattern(
        SparseInfillGenerationRequest request,
        long flowSpacingUM,
        double patternDensityPercent)
    {
        // Derived classes that keep this default must also implement ICellularInfillProducer, or
        // the cast throws InvalidCastException. Density is rounded half away from zero to an
        // integer percent, so 12.5 becomes 13.
        return ((ICellularInfillProducer)this).GetPreBoundedInfills(
            request.GenerationSurface,
            request.PartBoundingBox,
            request.ExtrusionWidthUM,
            (int)Math.Round(patternDensityPercent, MidpointRounding.AwayFromZero),
            request.StartingAngleDegree,
            request.LayerIndex,
            request.InfillLayerHeightMM,
            request.InfillLayerHeightUM,
            request.AbsoluteZUM,
            request.NozzleDiameterUM);
    }

    // The producers read the request's values through these.
    protected static List<List<List<ScaledPoint>>> GetCellularInfillPolygons(SparseInfillGenerationRequest request) => request.GenerationSurface;

    /// <summary>
    /// Returns the request's WallContactPhysicalDomain, which may be null.
    /// </summary>
    protected static List<List<List<ScaledPoint>>>? GetCellularInfillCenterlines(SparseInfillGenerationRequest request) => request.WallContactPhysicalDomain;

    protected static BoundingBox GetCellularInfillBoundingBox(SparseInfillGenerationRequest request) => request.PartBoundingBox;

    /// <summary>
    /// Returns ExtrusionWidthUM itself, not the computed flow spacing.
    /// </summary>
    protected static int GetCellularInfillSolidSupplyLineSpacing(SparseInfillGenerationRequest request) => request.ExtrusionWidthUM;

    protected static double GetCellularInfillPatternDensity(SparseInfillGenerationRequest request) => request.InfillPercent;

    protected static double GetCellularInfillLineContinuityAngle(SparseInfillGenerationRequest request) => request.StartingAngleDegree;

    protected static int GetCellularInfillLayerIndex(SparseInfillGenerationRequest request) => request.LayerIndex;

    protected static double GetCellularInfillLayerHeightMM(SparseInfillGenerationRequest request) => request.InfillLayerHeightMM;

    protected static long GetCellularInfillAbsoluteZUM(SparseInfillGenerationRequest request) => request.AbsoluteZUM;

    protected static System.Threading.CancellationToken GetCellularInfillCancellationToken(SparseInfillGenerationRequest request) => request.CancellationToken;
}
