/*
 * Derives per-millimetre extrusion values for cellular fiber infill from the session's extruder,
 * material and layer settings. The constructor finds the matching plastic/fiber material pair,
 * then copies the raw settings and converts them. Setting EWUM last triggers CalculateFilament,
 * which sends the layer height, extrusion width and both material densities to the extrusion
 * calculator. If either material or the fiber extruder is missing, construction stops early and
 * every derived value keeps its default of zero.
 */
using System.Linq;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;

namespace Aura2.Settings.Entities.Infill;

public class InfillFiberCellularSettings : IInfillFiberSettingsBase
{
    /// <summary>
    /// Backing field for EWUM; its setter recomputes the filament values.
    /// </summary>
    private int _ewum;
    private double _extrusionFiberRegularPercent;

    public double ExtrusionFiberPerMM { get; private set; }
    public double ExtrusionFilamentPerMM { get; private set; }
    public double ExtrusionFilamentPerMMFL { get; private set; }

    public int EWUM
    {
        get => _ewum; 
        private set
        {
            _ewum = value;
            CalculateFilament();
        }
    }

    public double ExtrusionFiberRegularPercent
    {
        get => _extrusionFiberRegularPercent;
        private set
        {
            _extrusionFiberRegularPercent = value;
            // Stored as a fraction, so a percent of 80 gives 0.8.
            ExtrusionFiberPerMM = _extrusionFiberRegularPercent / 100;
        }
    }

    public double SpeedCoefficient { get; private set; }

    public double MinSegmentLength { get; private set; }
    
    /// <summary>
    /// Scaled by 1000 and truncated, so 1.5 becomes 1500.
    /// </summary>
    public int MinSegmentLengthUM => (int)(MinSegmentLength * 1000);
    
    public double ExtendIntoPerimeters { get; }
    
    public int ExtendIntoPerimetersUM => (int)(ExtendIntoPerimeters * 1000);

    private readonly IExtrusionCalculator _calculator;
    private readonly IMaterialPMemento _materialPMemento;
    private readonly IMaterialFMemento _materialFMemento;
    private readonly int _widthUm;
    
    private readonly int _heightUm;
    private ISessionMemento _sessionMemento;
    
    public InfillFiberCellularSettings(
        ISessionMemento session, 
        IExtrusionCalculator calculator)
    {
        _calculator = calculator;
        
        // Picks the first pair whose plastic extruder id matches the session extruder; with no
        // match the pair is null and both mementos below become null.
        var extruderPF = session.ExtruderPFMaterials.FirstOrDefault(m => 
            m.ExtruderPFMemento.ExtruderPMemento.Id == session.Extruder.MemId);
        _materialPMemento = extruderPF?.MemMaterialP.MemMaterial;
        _materialFMemento = extruderPF?.MemMaterialF.MemMaterial;

        // Bailing out here leaves all derived properties at zero and _sessionMemento null, so
        // CalculateFilament never runs against missing materials.
        if(_materialPMemento == null || 
           _materialFMemento == null ||
           session.FiberExtruder is null)
            return;
        
        
        _widthUm = (int)(session.Extruder.Calibration.X * 1000);
        _heightUm = session.Session.LayerHeight;
        _sessionMemento = session;
        ExtendIntoPerimeters = session.FibersInfill.ExtendFiberAreaIntoPerimeters;
        ExtrusionFiberRegularPercent = session.Extruder.ExtruderMemento.ExtruderFiberRegularPercent;
        // MaxSpeed is cast to double to avoid integer division, so a print speed of 10 over a max
        // of 20 gives 0.5 rather than 0.
        SpeedCoefficient = session.Session.FiberPrintSpeed /
                           (double)session.ExtruderPF.ExtruderFiber.MaxSpeed;
        MinSegmentLength = session.ExtruderPF.ExtruderFiber.MinFiberLenght;
        // Must stay the last assignment: the EWUM setter calls CalculateFilament, which reads
        // _heightUm, _widthUm and _sessionMemento. For example, a multiple of 1.2 with calibration
        // 0.4 gives 480.
        EWUM = (int)(session.Session.EWMultiple * session.Extruder.Calibration.X * 1000);
    }

    private void CalculateFilament()
    {
        ExtrusionFilamentPerMM =
            _calculator
            .ExtrusionFilamentFL(
                _heightUm,
                EWUM,
                (int)_materialFMemento.Density,
                (int)_materialPMemento.Density,
                _sessionMemento.Session.FiberFilamentDiameter);
        // Scaled by 1000 after the call, unlike ExtrusionFilamentPerMM above.
        ExtrusionFilamentPerMMFL =
            _calculator
            .ExtrusionFilamentFL(
                _widthUm,
                EWUM,
                (int)_materialFMemento.Density,
                (int)_materialPMemento.Density,
                _sessionMemento.Session.FiberFilamentDiameter) * 1000;
    }
}
