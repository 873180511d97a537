/*
 * Copies the overhang-infill options from the session's overhang support settings: the detection
 * switch, flow multiplier, print speed, fan speed and whether to override the fan. Each value is
 * read once in the constructor and is not changed afterwards.
 */
using Aura2.Settings.Entities.Inset;
using Aura2.Settings.Entities.Overhang;
using Aura2.Settings.Memento;

namespace Aura2.Settings.Entities.Overhang;

public sealed class OverhangInfillSettings : IOverhangInfillSettings
{
    public bool GenerateOverhangInfill { get; private set; }
    public double InfillFlowMultiplier { get; private set; }
    public int InfillPrintSpeed { get; private set; }
    public int InfillFanSpeed { get; private set; }
    public bool NeedOverrideFanSpeed { get; private set; }


    public OverhangInfillSettings(
        ISessionMemento session, 
        IInset0PlasticSettings inset0Plastic,
        IInsetXPlasticSettings insetXPlasticSettings)
    {
        // UseOverhangDetection decides whether overhang infill is generated.
        GenerateOverhangInfill =
            session.OverhangSupports
                .OverhangInfill
                .UseOverhangDetection;

        InfillFlowMultiplier =
            session.OverhangSupports
                .OverhangInfill
                .InfillFlowMultiplier;

        InfillPrintSpeed =
            session.OverhangSupports
                .OverhangInfill
                .InfillPrintSpeed;

        InfillFanSpeed =
            session.OverhangSupports
                .OverhangInfill
                .InfillFanSpeed;

        // The InfillFanSpeed value above is meant to be used only when this flag is set.
        NeedOverrideFanSpeed =
            session.OverhangSupports
                .OverhangInfill
                .OverrideFanSpeed;
    }
}
