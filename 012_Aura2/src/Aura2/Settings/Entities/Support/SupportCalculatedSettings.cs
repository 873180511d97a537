/*
 * Derives support extrusion widths and filament-per-millimetre rates from a session snapshot, for
 * a support extruder and a separate interface extruder. The constructor always computes the bed
 * layer values, the slice thickness and the self-support distance. Only when support generation is
 * on does it look up each extruder's memento and material by DeviceId and assign the three widths.
 * Each width setter, when its value changes, recomputes the rates that depend on it: the regular
 * width feeds the thick and thin rates, the interface width feeds the interface rate, and the
 * first-layer width feeds the first-layer rate. With support off, every width and rate stays zero.
 */
using Aura2.Settings.Entities.Inset;
using Aura2.Settings.Memento;
using Aura2.Settings.Printer;
using System;
using System.Linq;

namespace Aura2.Settings.Entities.Support;

public class SupportCalculatedSettings : ISupportCalculatedSettings
{
	private readonly IExtrusionCalculator extrusionCalculator;

	private readonly ISessionMemento sessionMemento;

	/// <summary>
	/// These four are set only inside the GenerateSupport branch, and the recalculation methods
	/// read them.
	/// </summary>
	private readonly IExtruderPMemento? supportExtruderMemento;

	private readonly IMaterialPMemento? supportMaterialMemento;

	private readonly IExtruderPMemento? interfaceExtruderMemento;

	private readonly IMaterialPMemento? interfaceMaterialMemento;

	private readonly double nozzleDiameterUM;

	private readonly int sliceThicknessUM;

	private readonly int supportThinBedLayers;

	private readonly int supportBedLayers;

	private double extrusionFilamentThickPerMM;

	private double extrusionFilamentThinPerMM;

	private double extrusionFilamentInterfacePerMM;

	private double extrusionFilamentPerMMFL;

	private int eWUMRegular;

	private int eWUMFL;

	private int eWUMInterface;

	private int selfSupportDistanceUM;

	private IExtruderP extruder;

	private IExtruderP extruderInterface;

    public double ExtrusionFilamentThickPerMM
    {
        get
        {
            return extrusionFilamentThickPerMM;
        }
        private set
        {
            extrusionFilamentThickPerMM = value;
        }
    }

    public double ExtrusionFilamentThinPerMM
    {
        get
        {
            return extrusionFilamentThinPerMM;
        }
        private set
        {
            extrusionFilamentThinPerMM = value;
        }
    }

    public double ExtrusionFilamentInterfacePerMM
    {
        get
        {
            return extrusionFilamentInterfacePerMM;
        }
        private set
        {
            extrusionFilamentInterfacePerMM = value;
        }
    }

    public double ExtrusionFilamentPerMMFL
    {
        get
        {
            return extrusionFilamentPerMMFL;
        }
        private set
        {
            extrusionFilamentPerMMFL = value;
        }
    }

    public int EWUMRegular
    {
        get
        {
            return eWUMRegular;
        }
        private set
        {
            // An equal value skips recomputation. Because the field starts at 0, a computed width
            // of 0 leaves both rates at 0.
            if (eWUMRegular == value)
            {
                return;
            }
            eWUMRegular = value;
            Recalculates_ExtrusionFilamentThickPerMM();
            Recalculates_ExtrusionFilamentThinPerMM();
        }
    }

    public int EWUMFL
    {
        get
        {
            return eWUMFL;
        }
        private set
        {
            if (eWUMFL == value)
            {
                return;
            }
            eWUMFL = value;
            OnChanged_EWUMFL();
        }
    }

    public int EWUMInterface
    {
        get
        {
            return eWUMInterface;
        }
        private set
        {
            if (eWUMInterface == value)
            {
                return;
            }
            eWUMInterface = value;
            OnChanged_EWUMInterface();
        }
    }

    public int SelfSupportDistanceUM
    {
        get
        {
            return selfSupportDistanceUM;
        }
        private set
        {
            selfSupportDistanceUM = value;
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

    public IExtruderP ExtruderInterface
    {
        get
        {
            return extruderInterface;
        }
        private set
        {
            extruderInterface = value;
        }
    }

    public SupportCalculatedSettings(ISessionMemento session, IExtruderP supportExtruder, IExtruderP interfaceExtruder, IExtrusionCalculator calculator, IInset0PlasticSettings inset0settings)
    {
        sessionMemento = session;
        extrusionCalculator = calculator;
        ExtruderInterface = interfaceExtruder;
        Extruder = supportExtruder;
        // This is integer division, so a rounded bed height of 700 with a ratio of 3 gives 233 and
        // the remainder is dropped. A ratio of 0 throws DivideByZeroException.
        supportThinBedLayers = (int)Math.Round(sessionMemento.SupportMemento.ZHeightBedUM) / sessionMemento.SupportMemento.ZBedLayerThinRatio;
        supportBedLayers = (int)Math.Round(sessionMemento.SupportMemento.ZHeightBedUM) / sessionMemento.SupportMemento.ZBedLayerThickRatio;
        sliceThicknessUM = (int)Math.Round(sessionMemento.SupportMemento.SliceThicknessUM);
        // Math.Clamp throws if the first provider bound exceeds the second.
        double num = Math.Clamp(sessionMemento.SupportExtrusion.SelfSupportSpacingRatio, ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(2));
        // AwayFromZero rounding turns a ratio of 1.5 on a 403 µm spacing, which is 604.5, into 605
        // rather than the 604 that to-even rounding would give. This runs whether or not support
        // is generated.
        SelfSupportDistanceUM = (int)Math.Round(num * (double)inset0settings.LineSpacingUM, MidpointRounding.AwayFromZero);
        if (sessionMemento.SlicingOption.GenerateSupport)
        {
            // The extruder lookups use SingleOrDefault, which throws on duplicate ids. The
            // material lookups use FirstOrDefault and take the first match, and a missing material
            // leaves its memento null.
            supportExtruderMemento = sessionMemento.ExtruderPs.SingleOrDefault((IExtruderPMemento e) => e.Id == Extruder.DeviceId);
            ExtruderPMaterial extruderPMaterial = sessionMemento.ExtruderPMaterials.FirstOrDefault((ExtruderPMaterial e) => e.ExtruderPId == Extruder.DeviceId);
            supportMaterialMemento = ((extruderPMaterial == null) ? null : extruderPMaterial.GetMaterialPMemento());
            interfaceExtruderMemento = sessionMemento.ExtruderPs.SingleOrDefault((IExtruderPMemento e) => e.Id == ExtruderInterface.DeviceId);
            ExtruderPMaterial extruderPMaterial2 = sessionMemento.ExtruderPMaterials.FirstOrDefault((ExtruderPMaterial e) => e.ExtruderPId == ExtruderInterface.DeviceId);
            interfaceMaterialMemento = ((extruderPMaterial2 == null) ? null : extruderPMaterial2.GetMaterialPMemento());
            // Taken from the support snapshot rather than from either extruder, and used only for
            // the first-layer width.
            nozzleDiameterUM = sessionMemento.SupportMemento.NozzleDiameterUM;
            // The order matters. The material mementos must already be set, because each width
            // setter recomputes its rates at once. The regular width must exist before EWUMFL is
            // derived from it.
            EWUMRegular = extrusionCalculator.GetEWPlasticUM(sessionMemento.SupportExtrusion.EWCoeff, (int)Math.Round(supportExtruderMemento.NozzleDiameterUM));
            EWUMInterface = extrusionCalculator.GetEWPlasticUM(sessionMemento.SupportExtrusion.InterfaceEWCoeff, (int)Math.Round(interfaceExtruderMemento.NozzleDiameterUM));
            EWUMFL = extrusionCalculator.CalculateFirstLayerEWUM(nozzleDiameterUM, EWUMRegular);
        }
    }

    private void Recalculates_ExtrusionFilamentThickPerMM()
    {
        // The thick and thin rates differ only in their final argument, supportBedLayers or
        // supportThinBedLayers.
        ExtrusionFilamentThickPerMM = extrusionCalculator.CalculateFilamentPerMM(EWUMRegular, supportMaterialMemento.ExtrusionMultiplier * sessionMemento.SupportExtrusion.FlowRatio, (int)Math.Round(supportMaterialMemento.FilamentDiameterUM), supportBedLayers);
    }

    private void Recalculates_ExtrusionFilamentThinPerMM()
    {
        ExtrusionFilamentThinPerMM = extrusionCalculator.CalculateFilamentPerMM(EWUMRegular, supportMaterialMemento.ExtrusionMultiplier * sessionMemento.SupportExtrusion.FlowRatio, (int)Math.Round(supportMaterialMemento.FilamentDiameterUM), supportThinBedLayers);
    }

    private void OnChanged_EWUMFL()
    {
        // The first layer uses FirstLayerFlowRatio and the rounded slice thickness instead of a
        // bed layer count.
        ExtrusionFilamentPerMMFL = extrusionCalculator.CalculateFilamentPerMM(EWUMFL, supportMaterialMemento.ExtrusionMultiplier * sessionMemento.SupportMemento.FirstLayerFlowRatio, (int)Math.Round(supportMaterialMemento.FilamentDiameterUM), sliceThicknessUM);
    }

    private void OnChanged_EWUMInterface()
    {
        // Uses the interface material and InterfaceFlowRatio, but passes the same supportBedLayers
        // as the thick rate.
        ExtrusionFilamentInterfacePerMM = extrusionCalculator.CalculateFilamentPerMM(EWUMInterface, interfaceMaterialMemento.ExtrusionMultiplier * sessionMemento.SupportExtrusion.InterfaceFlowRatio, (int)Math.Round(interfaceMaterialMemento.FilamentDiameterUM), supportBedLayers);
    }
}
