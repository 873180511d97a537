using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller;

/// <summary>
/// Represents a sparse infill sampling result, including flattened grouped paths and sampling metadata.
/// </summary>
public sealed class SparseInfillPatternResult
{
    /// <summary>
    /// The dispatcher's default path passes the same value for both spacings, one line per path and
    /// anchors on, so the spacings differ only when the multi-line count exceeds one.
    /// </summary>
    public SparseInfillPatternResult(
        List<List<Segment>> paths,
        long flowSpacingUM,
        long effectivePatternSpacingUM,
        int appliedMultiLineCount,
        bool supportsAnchors)
    {
        Paths = paths;
        FlowSpacingUM = flowSpacingUM;
        EffectivePatternSpacingUM = effectivePatternSpacingUM;
        AppliedMultiLineCount = appliedMultiLineCount;
        SupportsAnchors = supportsAnchors;
    }

    /// <summary>
    /// かすれを補う線が追加される前の sparse 本線。
    /// </summary>
    public List<List<Segment>> Paths { get; }

    /// <summary>
    /// Continuous 充填量と sparse overlap 閾値計算に使う basis flow spacing。
    /// </summary>
    public long FlowSpacingUM { get; }

    /// <summary>
    /// sparse infill 本線の配置に使う effective pattern spacing。
    /// </summary>
    public long EffectivePatternSpacingUM { get; }

    /// <summary>
    /// Number of parallel lines per pattern line after clamping and producer resolution; always 1
    /// when the dispatcher falls back to the cached pattern.
    /// </summary>
    public int AppliedMultiLineCount { get; }

    /// <summary>
    /// False when the producer cannot anchor or when density exceeds the anchor threshold, even if
    /// no anchors were added.
    /// </summary>
    public bool SupportsAnchors { get; }
}
