/*
 * Immutable record that holds a segment with three flags: whether it runs reversed, and whether it
 * counts as inner and as outer.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

internal sealed record SegmentState
{
    private readonly ModelPathSegmentD _segment;
    private readonly bool _isReversed;
    /// <summary>
    /// IsInner and IsOuter are separate flags. Nothing here stops both from being true, or both
    /// false.
    /// </summary>
    private readonly bool _isInner;
    private readonly bool _isOuter;

    public SegmentState(
        ModelPathSegmentD segment,
        bool isReversed,
        bool isInner,
        bool isOuter)
    {
        _segment = segment;
        _isReversed = isReversed;
        _isInner = isInner;
        _isOuter = isOuter;
    }

    public ModelPathSegmentD Segment { get => _segment; init => _segment = value; }
    public bool IsReversed { get => _isReversed; init => _isReversed = value; }
    public bool IsInner { get => _isInner; init => _isInner = value; }
    public bool IsOuter { get => _isOuter; init => _isOuter = value; }
}
