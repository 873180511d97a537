using Aura2.Aura.Engine.Util.GeometryBasics;
using InfillHelper = Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

namespace Aura2.EntityFiller;

/// <summary>
/// Base for height-varying producers. It can substitute a fixed geometry layer height for the
/// actual one.
/// </summary>
public abstract class CellularInfillProducerLateral : CellularInfillProducerBase
{
    // Optional override for the layer height used inside the producer; zero means unset.
    private double _geometryLayerHeightMM;

    protected CellularInfillProducerLateral(InfillHelper.InfillHelperPlastic infillHelper)
        : base(infillHelper) { }

    protected override bool SupportsSparseInfillAnchors => false;
    protected override bool SupportsSparseInfillMultiLine => false;

    /// <summary>
    /// Explicit layer height for the lateral producer's geometry.
    /// If 0, no override is applied.
    /// </summary>
    public double GeometryLayerHeightMM
    {
        get => _geometryLayerHeightMM;
        set => _geometryLayerHeightMM = value;
    }

    /// <summary>
    /// Returns the effective layer height this producer should use for lateral helper requests.
    /// </summary>
    protected double GetGeometryLayerHeight(double actualLayerHeightMM)
    {
        // A zero or negative override counts as unset, so the actual height is used. For example,
        // an override of 0 with an actual height of 0.2 gives 0.2, and an override of 0.3 gives
        // 0.3.
        if (_geometryLayerHeightMM <= 0.0)
            return actualLayerHeightMM;

        return _geometryLayerHeightMM;
    }
}
