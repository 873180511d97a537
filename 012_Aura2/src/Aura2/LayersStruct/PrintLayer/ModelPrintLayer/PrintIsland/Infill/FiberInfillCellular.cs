/*
 * Fiber infill for cellular regions. The constructors set plastic per mm, fiber per mm and a speed
 * coefficient from the session's slicing settings according to the layer's Z. Block generation
 * then passes the collected paths with those three values to FiberInfillPiece. The main
 * constructor distinguishes zero layer height, Z 0 and the second layer, while the copy
 * constructor behind CloneWithAbsoluteZUM distinguishes only Z 0 from the rest. Fiber per mm is
 * FiberLines.FiberInfillPerMMSupplement in every branch.
 */
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Models;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

public class FiberInfillCellular : FiberInfill
{
    public FiberInfillCellular(
        SessionSet sessionSet,
        PolygonOptimizer polygonOptimizerWrapper,
        long absoluteZUM,
        int layerIndex
    )
        : base(sessionSet, polygonOptimizerWrapper, absoluteZUM, layerIndex)
    {
        // With zero layer height no second-layer Z is computed: Z 0 takes the FirstLayerZero
        // plastic and speed values, and any other Z takes the FiberLines values.
        if (SessionSet.LayerHeight_um == 0)
        {
            if (AbsoluteZUM == 0)
            {
                _filamentPlasticPerMM = SessionSet.SlicingSettings.FirstLayerZero.FilamentPerMMSupplement;
                _fiberPerMM = SessionSet.SlicingSettings.FiberLines.FiberInfillPerMMSupplement;
                _speedCoefficient = SessionSet.SlicingSettings.FirstLayerZero.SpeedCoefficient;
            }
            else
            {
                _filamentPlasticPerMM = SessionSet.SlicingSettings.FiberLines.FilamentPerMMSupplement;
                _fiberPerMM = SessionSet.SlicingSettings.FiberLines.FiberInfillPerMMSupplement;
                _speedCoefficient = SessionSet.SlicingSettings.FiberLines.SpeedCoefficient;
            }

            return;
        }

        var layerHeightUM = SessionSet.LayerHeight_um;
        var firstLayerHeightUM = SessionSet.FirstLayerHeight_um;
        var secondLayerHeightUM = SessionSet.SecondLayerHeight_um;
        var elephandFootCompensationUM = SessionSet.SlicingSettings.ElephandFootCompensation_um;
        // The second-layer Z is the first layer height plus the second layer height plus
        // ElephandFootCompensation_um. For example, 200 + 150 + 50 gives 400, so only a layer at
        // exactly 400 µm takes the FirstLayerZero values.
        var secondLayerZUM = firstLayerHeightUM + secondLayerHeightUM +
                             elephandFootCompensationUM;

        if (AbsoluteZUM == 0)
        {
            // At Z 0 the plastic per mm comes from VoidPenaltyCoeffs; FiberInfillSolid uses
            // FirstLayer here instead.
            _filamentPlasticPerMM = SessionSet.SlicingSettings.VoidPenaltyCoeffs.FilamentPerMMSupplementCoeff;
            _fiberPerMM = SessionSet.SlicingSettings.FiberLines.FiberInfillPerMMSupplement;
            _speedCoefficient = SessionSet.SlicingSettings.FiberLines.SpeedCoefficient;
            return;
        }

        if (absoluteZUM == secondLayerZUM)
        {
            _filamentPlasticPerMM = SessionSet.SlicingSettings.FirstLayerZero.FilamentPerMMSupplement;
            _fiberPerMM = SessionSet.SlicingSettings.FiberLines.FiberInfillPerMMSupplement;
            _speedCoefficient = SessionSet.SlicingSettings.FirstLayerZero.SpeedCoefficient;
        }
        else
        {
            _filamentPlasticPerMM = SessionSet.SlicingSettings.FiberLines.FilamentPerMMSupplement;
            _fiberPerMM = SessionSet.SlicingSettings.FiberLines.FiberInfillPerMMSupplement;
            _speedCoefficient = SessionSet.SlicingSettings.FiberLines.SpeedCoefficient;
        }
    }

    /// <summary>
    /// Copies to a new Z: Z 0 takes VoidPenaltyCoeffs plastic, and any other Z takes FiberLines
    /// values. Neither zero layer height nor the second-layer Z is checked, so a copy placed at the
    /// second-layer Z gets FiberLines values.
    /// </summary>
    public FiberInfillCellular(FiberInfill other, long absoluteZUM, int layerIndex)
        : base(other, absoluteZUM, layerIndex)
    {
        if (AbsoluteZUM == 0)
        {
            _filamentPlasticPerMM = SessionSet.SlicingSettings.VoidPenaltyCoeffs.FilamentPerMMSupplementCoeff;
            _fiberPerMM = SessionSet.SlicingSettings.FiberLines.FiberInfillPerMMSupplement;
            _speedCoefficient = SessionSet.SlicingSettings.FiberLines.SpeedCoefficient;
            return;
        }

        _filamentPlasticPerMM = SessionSet.SlicingSettings.FiberLines.FilamentPerMMSupplement;
        _fiberPerMM = SessionSet.SlicingSettings.FiberLines.FiberInfillPerMMSupplement;
        _speedCoefficient = SessionSet.SlicingSettings.FiberLines.SpeedCoefficient;
    }

    /// <summary>
    /// Emits nothing when there are no collected paths; otherwise it hands the paths as stored,
    /// with the three values fixed at construction, to FiberInfillPiece.
    /// </summary>
    public override void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
        double timeCoefficient = 1,
        GenerationService? generationData = null,
        CancellationToken token = default)
    {
        if (!_preparedPolygons.TrueAny())
        {
            return;
        }

        FiberInfillPiece.GenerateBlocksToCollection(collectionBuilder, _slotC, _preparedPolygons,
            _filamentPlasticPerMM, _fiberPerMM, _speedCoefficient);
    }

    [ExcludeFromCodeCoverage]
    public override IFiberInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
    {
        return new FiberInfillCellular(this, absoluteZUM, layerIndex);
    }
}
