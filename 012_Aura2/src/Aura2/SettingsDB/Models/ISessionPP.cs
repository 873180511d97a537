using System.Collections.Generic;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Models;

/// <summary>
/// The slot, printer and slice-type view of a session that the engine reads (SessionPP holds it,
/// SessionSet forwards to it).
/// </summary>
public interface ISessionPP
{
    Edition Edition { get; }
    PrinterSettings Printer { get; }
    ISEMPPPlastic Inset0Slot { get; }
    ISEMPPPlastic InsetPlasticSlot { get; }
    ISEMPPPlastic InfillSolidSlot { get; }
    ISEMPPPlastic InfillPlasticCellularSlot { get; }
    ISEMPPPlastic SupportSlot { get; }
    ISEMPPPlastic InterfaceSupportSlot { get; }
    ISEMPPPlastic BrimSlot { get; }
    ISEMPPPlastic SkirtSlot { get; }
    ISEMPPComposite InsetFiberSlot { get; }
    ISEMPPComposite InfillFiberSlot { get; }
    PrintModes CurrentSliceType { get; }
    List<ISEMPPComposite> CurrentSessionCSEMs { get; }
    List<ISEMPPPlastic> CurrentSessionPSEMs { get; }
}
