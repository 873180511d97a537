/*
 * Computes the brim extrusion width and filament-per-millimetre rate for one extruder from a
 * session snapshot. The constructor copies the brim options. Only when GenerateBrim is set does it
 * find the extruder's memento and material by DeviceId and then assign EWCoeff. That assignment
 * starts a chain: the EWCoeff setter derives EWUM from the coefficient and the memento's rounded
 * nozzle diameter. The EWUM setter, when the width changes, derives ExtrusionFilamentPerMM from
 * LineSpacingUM. With brim generation off, the mementos stay null and every numeric property keeps
 * its zero default.
 */
using Aura2.Settings.Entities.Brim;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using System;
using System.Linq;

namespace Aura2.Settings.Entities.Brim;

public sealed partial class BrimSettings : IBrimSettings
{
	private bool generateBrim;
	private double extrusionFilamentPerMM;
	private double eWCoeff;
	private int eWUM;
	private int speed;
	private double trimGapRatio;
	private int loops;
	private IExtruderP extruder;
	private readonly IExtrusionCalculator extrusionCalculator;
	private readonly IExtruderPMemento extruderMemento;
	private readonly IMaterialPMemento materialMemento;
	private readonly int nozzleDiameterUM;
	private readonly ISessionMemento sessionMemento;

    public bool GenerateBrim
    {
        get
        {
            return generateBrim;
        }
        private set
        {
            generateBrim = value;
        }
    }

    public double ExtrusionFilamentPerMM
    {
        get
        {
            return extrusionFilamentPerMM;
        }
        private set
        {
            extrusionFilamentPerMM = value;
        }
    }

    public double EWCoeff
    {
        get
        {
            return eWCoeff;
        }
        private set
        {
            eWCoeff = value;
            OnChanged_EWCoeff();
        }
    }

    public int EWUM
    {
        get
        {
            return eWUM;
        }
        private set
        {
            // An equal value stops the chain here. Because the field starts at 0, a computed width
            // of 0 leaves ExtrusionFilamentPerMM at 0.
            if (eWUM == value)
            {
                return;
            }
            eWUM = value;
            OnChanged_EWUM();
        }
    }

    public int LineSpacingUM => getLineSpacingUM();

    public int Speed
    {
        get
        {
            return speed;
        }
        private set
        {
            speed = value;
        }
    }

    public double TrimGapRatio
    {
        get
        {
            return trimGapRatio;
        }
        private set
        {
            trimGapRatio = value;
        }
    }

    public int Loops
    {
        get
        {
            return loops;
        }
        private set
        {
            loops = value;
        }
    }

    public IExtruderP Extruder
    {
        get
        {
            return extruder;
        }
        private set
        {
            extruder = value;
        }
    }

    public BrimSettings(ISessionMemento session, IExtruderP extruder, IExtrusionCalculator calculator)
    {
        sessionMemento = session;
        extrusionCalculator = calculator;
        Extruder = extruder;
        GenerateBrim = session.SlicingOption.GenerateBrim;
        if (GenerateBrim)
        {
            // SingleOrDefault throws if two mementos or two materials share the extruder id. The
            // EWCoeff chain below reads both results.
            extruderMemento = session.ExtruderPs.SingleOrDefault((IExtruderPMemento e) => e.Id == extruder.DeviceId);
            ExtruderPMaterial extruderPMaterial = session.ExtruderPMaterials.SingleOrDefault((ExtruderPMaterial e) => e.ExtruderPId == extruder.DeviceId);
            materialMemento = ((extruderPMaterial == null) ? null : extruderPMaterial.GetMaterialPMemento());
            // Rounded once here for the filament-rate call, while the width calculation rounds the
            // memento's own nozzle diameter instead.
            nozzleDiameterUM = (int)Math.Round(extruder.NozzleDiameterUM);
            // Must follow the lookups above, because its setter runs the whole chain, which reads
            // extruderMemento, materialMemento and nozzleDiameterUM. Speed, Loops and TrimGapRatio
            // are plain copies that feed no chain.
            EWCoeff = session.SingleLayerBrimDouble;
            Speed = session.BrimSpeedMMPerS;
            Loops = session.BrimLoops;
            TrimGapRatio = session.BrimTrimGapRatio;
        }
    }

    private void OnChanged_EWCoeff()
    {
        EWUM = extrusionCalculator.GetEWPlasticUM(EWCoeff, (int)Math.Round(extruderMemento.NozzleDiameterUM));
    }

    private void OnChanged_EWUM()
    {
        // The flow multiplier is the material's multiplier times the session brim multiplier, so
        // 1.0 and 0.95 give 0.95.
        ExtrusionFilamentPerMM = extrusionCalculator.CalculateFilamentPerMM(LineSpacingUM, materialMemento.ExtrusionMultiplier * sessionMemento.BrimExtrusionMultiplier, (int)Math.Round(materialMemento.FilamentDiameterUM), nozzleDiameterUM);
    }
}
