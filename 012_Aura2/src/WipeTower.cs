/*
 * Declares the thickness-model hierarchy that the layout strategy stacks: an abstract base holding
 * base thickness, two ratios, offset, scale and track step, and five partial subclasses that store
 * their own parameters. All but the quadratic model hold an inner model and call the base copy
 * constructor with it, so every layer of a chain carries the parameters given to the innermost
 * model. TrackLayoutDraft is the mutable result of ComputeLayout, whose primary and secondary
 * lists the strategy reads pairwise by index and requires to be equal in length.
 */
using System.Collections.Generic;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

internal sealed class TrackLayoutDraft
{
    public long ThicknessUM { get; set; }
    public List<long> PrimaryValues { get; } = new List<long>();
    public List<long> SecondaryValues { get; } = new List<long>();
    public long EndThicknessUM { get; set; }
    public AdaptiveWallTrackLayoutPhases Phases { get; set; }
}

internal abstract class ThicknessModelBase
{
    internal const long MinimumValueUM = 0L;
    internal const long MaximumValueUM = 1000000L;
    private readonly long _trackStep;
    private readonly long _baseThickness;
    private readonly double _ratio;
    private readonly double _secondRatio;
    private readonly long _offsetUM;
    private readonly double _scale;
    internal abstract TrackLayoutDraft ComputeLayout(long thicknessUM, long trackCount);
    internal abstract long GetTrackCount(long thicknessUM);
    protected ThicknessModelBase(long baseThickness, double ratio, double secondRatio, long offsetUM, double scale, long trackStep = 1L)
    {
        _trackStep = trackStep;
        _baseThickness = baseThickness;
        _offsetUM = offsetUM;
        _scale = scale;
        _secondRatio = secondRatio;
        _ratio = ratio;
    }
    /// <summary>
    /// Used by every wrapper model, so wrappers never take their own base parameters, only the ones
    /// of the model they wrap.
    /// </summary>
    protected ThicknessModelBase(ThicknessModelBase source) : this(source.BaseThickness, source.Ratio, source.SecondRatio, source.OffsetUM, source.Scale, source.TrackStep) { }
    protected long TrackStep => _trackStep;
    protected long BaseThickness => _baseThickness;
    protected double Ratio => _ratio;
    protected double SecondRatio => _secondRatio;
    protected long OffsetUM => _offsetUM;
    protected double Scale => _scale;
}

internal sealed partial class QuadraticThicknessModel : ThicknessModelBase
{
    private readonly float _inverseSquareRadius;
    internal QuadraticThicknessModel(long baseThickness, long offsetUM, double scale, double ratio, double secondRatio, int radius, long trackStep = 1L) : base(baseThickness, ratio, secondRatio, offsetUM, scale, trackStep)
    {
        // Radii below the threshold fall back to a constant; larger ones are reduced by a constant
        // before use.
        var signedRadius = radius >= ConstantProvider.GetConstant(5) ? radius - ConstantProvider.GetConstant(0) : ConstantProvider.GetConstant(0);
        // Computed in float: a constant divided twice by the adjusted radius, that is, by its
        // square.
        _inverseSquareRadius = ConstantProvider.FloatConstants(0) / signedRadius / signedRadius;
    }
}

internal sealed partial class WrappedThicknessModel : ThicknessModelBase
{
    private readonly long _nextThicknessUM;
    private readonly double _targetStep;
    private readonly ThicknessModelBase _next;
    /// <summary>
    /// next serves both as the source of the copied base parameters and as the wrapped model kept
    /// in _next.
    /// </summary>
    internal WrappedThicknessModel(long nextThicknessUM, double targetStep, ThicknessModelBase next) : base(next)
    {
        _nextThicknessUM = nextThicknessUM;
        _next = next;
        _targetStep = targetStep;
    }
}

internal sealed partial class OffsetThicknessModel : ThicknessModelBase
{
    private readonly ThicknessModelBase _inner;
    private readonly long _lineWidthUM;
    private readonly long _standardWidthUM;
    internal OffsetThicknessModel(ThicknessModelBase inner, long lineWidthUM, long standardWidthUM) : base(inner)
    {
        _inner = inner;
        _lineWidthUM = lineWidthUM;
        _standardWidthUM = standardWidthUM;
    }
}

internal sealed partial class ShiftedThicknessModel : ThicknessModelBase
{
    private readonly long _shiftUM;
    private readonly ThicknessModelBase _inner;
    internal ShiftedThicknessModel(long shiftUM, ThicknessModelBase inner) : base(inner)
    {
        _shiftUM = shiftUM;
        _inner = inner;
    }
}

internal sealed partial class CappedThicknessModel : ThicknessModelBase
{
    private const long CapStep = 10L;
    private readonly long _maximumTrackCount;
    private readonly ThicknessModelBase _inner;
    /// <summary>
    /// The strategy passes its printable maximum track count here when it builds the outermost
    /// layer.
    /// </summary>
    internal CappedThicknessModel(long maximumTrackCount, ThicknessModelBase inner) : base(inner)
    {
        _maximumTrackCount = maximumTrackCount;
        _inner = inner;
    }
}
