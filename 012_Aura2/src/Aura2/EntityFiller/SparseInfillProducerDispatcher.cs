using System;
using System.Threading;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

namespace Aura2.EntityFiller;

/// <summary>
/// cellular producer 本体と sparse 後段処理の入口を分ける補助クラス。
/// </summary>
public static class SparseInfillProducerDispatcher
{
    /// <summary>
    /// sparse 充填 path を生成する共通入口。
    /// </summary>
    public static SparseInfillPatternResult Generate(
        ICellularInfillProducer producer,
        SparseInfillGenerationRequest request)
    {
        // A producer that builds its own sparse paths bypasses the pre-bounded base pattern entirely,
        // and its result is returned unchanged.
        if (producer is ISparseInfillProducer sparseInfillProducer)
        {
            var customResult = sparseInfillProducer.GenerateSparseInfills(request);
            // Cancellation is checked after each long step so a cancelled layer is never returned
            // as a finished result.
            request.CancellationToken.ThrowIfCancellationRequested();
            return customResult;
        }

        // Density is rounded half away from zero to an integer percent, so 12.5 becomes 13 and
        // 12.4 becomes 12.
        var basePaths = producer.GetPreBoundedInfills(
            request.GenerationSurface,
            request.PartBoundingBox,
            request.ExtrusionWidthUM,
            (int)Math.Round(request.InfillPercent, MidpointRounding.AwayFromZero),
            request.StartingAngleDegree,
            request.LayerIndex,
            request.InfillLayerHeightMM,
            request.InfillLayerHeightUM,
            request.AbsoluteZUM,
            request.NozzleDiameterUM);
        request.CancellationToken.ThrowIfCancellationRequested();

        // The pre-bounded fallback has no multi-line step, so the flow spacing also serves as the
        // effective pattern spacing.
        var basePatternSpacingUM = (long)Math.Round(InfillHelperPlastic.CalculateModelFlowSpacingMM(
            request.ExtrusionWidthUM,
            request.InfillLayerHeightUM) * 1000.0);

        return new SparseInfillPatternResult(
            basePaths,
            basePatternSpacingUM,
            basePatternSpacingUM,
            appliedMultiLineCount: 1,
            supportsAnchors: true);
    }
}
