/*
 * Derives the extrusion and speed values for inner plastic perimeters from the session, the
 * plastic extruder and its material. A single assignment to EWUM cascades through setters. It
 * computes the width coefficient, which sets EWUMFL, which computes the FL filament amount. It
 * then computes the no-solid and regular filament amounts. The constructor must therefore fill
 * every field those calculations read before assigning EWUM.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Settings.Entities.Inset;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;

namespace Aura2.Settings.Entities.Inset;

public sealed class InsetXPlasticSettings : IInsetXPlasticSettings
{
    private double _ewCoeff;
    private int _ewumfl;
    /// <summary>
    /// Base extrusion width; assigning it recomputes every other derived extrusion value.
    /// </summary>
    private int _ewum;

    /// <summary>
    /// Starts false in the constructor; it has the only public setter here, so outside code turns
    /// generation on.
    /// </summary>
    public bool Generate { get; set; }
    public double ExtrusionFilamentPerMM { get; private set; }
    public double ExtrusionFilamentPerMMFL { get; private set; }
    
    /// <summary>
    /// Calculated from the inset flow multiplier and the layer height, unlike the two values above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public double ExtrusionFilamentNoSolidPerMMFL { get; private set; }

    public double EWCoeff
    {
        get => _ewCoeff;
        private set
        {
            _ewCoeff = value;
            // Chained so that a new coefficient always refreshes EWUMFL and, through its setter,
            // ExtrusionFilamentPerMMFL.
            CalculateEWUMFL();
        }
    }

    public int EWUMFL
    {
        get => _ewumfl;
        private set
        {
            _ewumfl = value;
            CalculateFilamentFL();
        }
    }

    public int EWUM
    {
        get => _ewum; 
        private set
        {
            _ewum = value;
            // The coefficient call comes first because it cascades into EWUMFL and the FL filament
            // value.
            CalculateEWCoeff();
            CalculateNoSolidFilamentFL();
            CalculateFilament();
        }
    }

    public int SpeedFL { get; private set; }
    public int Speed { get; private set; }
    public int OuterPlasticWhenFiberCount { get; private set; }
    public int InnerPlasticWhenFiberCount { get; private set; }
    public int OnlyPlasticCount { get; private set; }
    public double TrimGapRatio { get; private set; }
    public IExtruderP Extruder { get; private set; }
    
    private readonly IExtrusionCalculator _calculator;
    private readonly IExtruderPMemento _extruderMemento;
    private readonly IMaterialPMemento _materialMemento;
    private readonly int _widthUm;
    private readonly double _heightLayerMm;
    private readonly int _layerHeightUm;
    private readonly ISessionMemento _sessionMemento;
    
    public InsetXPlasticSettings(
        ISessionMemento session, 
        IExtruderP extruder,
        IExtrusionCalculator calculator)
    {
        Generate = false;
        _sessionMemento = session;
        _calculator = calculator;
        // SingleOrDefault throws if more than one pair has this material id; with none, the
        // memento is null.
        _extruderMemento = session
            .ExtruderPFMaterials
            .SingleOrDefault(m => m.ExtruderPMaterialId == extruder.Memento.Id)?.ExtruderP;
        Extruder = extruder;
        _materialMemento = session
            .ExtruderPMaterials
            .FirstOrDefault(m => m.ExtruderPMaterialId == extruder.MaterialMemento?.Id)?.MaterialP;
        _widthUm = (int)(session.Session.ExtruderDiameter * 1000);
        _layerHeightUm = session.Session.LayerHeight;
        // Converts the layer height, so 200 becomes 0.2 for the coefficient calculation.
        _heightLayerMm = session.Session.LayerHeight * 0.001;
        // Placed after every field the setter chain reads. For example, a diameter of 0.4 with a
        // multiple of 1.2 gives 480.
        EWUM = (int)(session.Session.ExtruderDiameter * session.Session.EWMultiple * 1000);
        SpeedFL = session.Inset.SpeedFL;
        Speed = session.Inset.Speed;
        OuterPlasticWhenFiberCount = session.FibersInfill.OuterPlasticWhenFiberCount;
        InnerPlasticWhenFiberCount = session.FibersInfill.InnerPlasticWhenFiberCount;
        OnlyPlasticCount = session.FibersInfill.OnlyPlasticCount;
        TrimGapRatio = session.Session.TrimGapRatio;
    }

    private void CalculateEWUMFL()
    {
        // The flow value is truncated to int before the call.
        EWUMFL = _calculator.ExtrusionWidthFL(
            EWCoeff,
            (int)_extruderMemento.DExtruderFlowMM);
    }

    private void CalculateEWCoeff()
    {
        EWCoeff = _calculator.ExtrusionWidthCoefficient(
            _heightLayerMm,
            EWUM);
    }

    private void CalculateNoSolidFilamentFL()
    {
        ExtrusionFilamentNoSolidPerMMFL =
            _calculator.ExtrusionFilament(
                EWUM,
                _materialMemento.FlowRatio * _sessionMemento.Inset.FlowMultiplier,
                (int)_materialMemento.Density,
                _layerHeightUm);
    }

    private void CalculateFilament()
    {
        ExtrusionFilamentPerMM =
            _calculator.ExtrusionFilament(
                EWUM,
                _materialMemento.FlowRatio * _sessionMemento.Session.FlowMultiplier,
                (int)_materialMemento.Density,
                _widthUm);
    }

    private void CalculateFilamentFL()
    {
        ExtrusionFilamentPerMMFL =
            _calculator.ExtrusionFilament(
                EWUMFL,
                _materialMemento.FlowRatio * _sessionMemento.Session.FlowMultiplier,
                (int)_materialMemento.Density,
                _widthUm);
    }
}
