using System;
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

namespace Aura2.EntityFiller;

/// <summary>
/// cellular 系 producer の共通 template method を定義する基底クラス。
/// </summary>
public abstract class CellularInfillProducerBase : ISparseInfillProducer
{
    /// <summary>
    /// Above this density percent, anchoring is dropped when the producer restricts anchors to the
    /// connected path density.
    /// </summary>
    private const double FullOverlapThresholdDensityBaseline = 50.0;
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
    /// Anchor boundary offset used only for producer-owned patterns; the built-in paths choose
    /// their own offset.
    /// </summary>
    protected virtual long ProducerOwnedSparseAnchorBoundaryInsetUM => 0;

    /// <summary>
    /// Returning null means the producer has no pattern of its own and the shared pipeline builds
    /// one.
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
        // Producers without multi-line support always fall back to single lines, whatever count
        // was requested.
        return SupportsSparseInfillMultiLine ? requestedMultiLineCount : 1;
    }

    /// <summary>
    /// sparse 充填 path を生成する共通入口。
    /// </summary>
    public SparseInfillPatternResult GenerateSparseInfills(SparseInfillGenerationRequest request)
    {
        var flowSpacingUM = InfillHelperPlastic.PathSpacingToPatternSpacing(request.SafeOW, request.OutlineWidthOffset);
        // The requested count is clamped to 1..2 before the producer sees it, so 0 becomes 1 and 3
        // becomes 2.
        var appliedMultiLineCount = ResolveAppliedSparseMultiLineCount(
            request,
            System.Math.Clamp(request.InfillMultiLine, 1, 2));
        // Multi-line groups sit wider apart: with 400 µm flow spacing and 2 lines, groups are 800
        // µm apart.
        var effectivePatternSpacingUM = flowSpacingUM * appliedMultiLineCount;
        var producerOwnedBasePaths = GenerateProducerOwnedSparsePattern(
            request,
            flowSpacingUM,
            appliedMultiLineCount);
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
            basePaths = InfillProducerSparseBlendHelper.GenerateSparseNonCrossingMultiLineBasePattern(
                _sparseInfillHelper,
                request.Room,
                request.SafeCLD,
                flowSpacingUM,
                request.InfillDensityPercent,
                request.SafeBR,
                request.SafePf,
                appliedMultiLineCount,
                nonCrossingPattern);
            request.CancellationToken.ThrowIfCancellationRequested();
        }
        else
        {
            basePaths = GenerateSparseBasePattern(
                request,
                flowSpacingUM,
                request.InfillDensityPercent / appliedMultiLineCount);
            request.CancellationToken.ThrowIfCancellationRequested();
            if (appliedMultiLineCount > 1)
            {
                basePaths = InfillProducerSparseBlendHelper.ApplySparseMultiLine(
                    _sparseInfillHelper,
                    request.Room,
                    basePaths,
                    flowSpacingUM,
                    appliedMultiLineCount);
                request.CancellationToken.ThrowIfCancellationRequested();
            }
        }

        // Anchors are allowed at any density when the restriction is off; otherwise only at or
        // below 50%.
        var supportsAnchors = SupportsSparseInfillAnchors &&
                              (!RestrictsAnchorsToConnectedPlanePathDensity ||
                               request.InfillDensityPercent <= FullOverlapThresholdDensityBaseline);

        // Anchoring is skipped for an empty path set and when the request turns unified anchor
        // augmentation off.
        if (supportsAnchors && basePaths.Count > 0 && request.EnableUnifiedInfillAnchorAugmentation)
        {
            // Multi-line paths pull anchors inward by a fifth of the flow spacing: 400 µm gives
            // -80 µm.
            var anchorOffsetUM = isProducerOwnedPattern
                ? ProducerOwnedSparseAnchorBoundaryInsetUM
                : appliedMultiLineCount > 1
                    ? -flowSpacingUM / 5
                    : 0;
            basePaths = SparseInfillPlanePathsAnchorHelper.GenerateSparsePaths(
                _sparseInfillHelper,
                request.Room,
                basePaths,
                flowSpacingUM,
                anchorOffsetUM,
                request.MinimumConnectedPathLengthUM,
                request.MinimumIsolatedPathLengthUM,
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
    /// 既定実装は cellular 系 producer が共通で使うキャッシュ済みハニカム生成へ委譲する。
    /// </summary>
    protected virtual List<List<Segment>> GenerateSparseBasePattern(
        SparseInfillGenerationRequest request,
        long flowSpacingUM,
        double patternDensityPercent)
    {
        // The cast requires derived classes to also implement ICellularInfillProducer, or it
        // throws at run time.
        return SparseBasePatternCachedGenerator.GenerateCachedMarked(
            (ICellularInfillProducer)this,
            request.Room,
            request.SafeCLD,
            request.SafeOW,
            (int)Math.Round(patternDensityPercent, MidpointRounding.AwayFromZero),
            request.SafeBR,
            request.SafePf,
            request.SafePfi,
            request.OutlineWidthOffset,
            request.ReferencePoint,
            request.BedDimensions);
    }
}
