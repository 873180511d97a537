using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.Models;

/// <summary>
/// The names that SessionPP and SessionSettings read the session's choices under: the role
/// materials (PSEM.../CSEM...) are the slot models of the same role, and the Get... readers give
/// the stored settings whose GUIDs a session row keeps.
/// </summary>
public partial interface ISessionModel
{
    ISEMModel PSEMInset0 => Inset0Slot;
    ISEMModel PSEMInsetPlastic => InsetPlasticSlot;
    ISEMModel PSEMInfillSolid => InfillSolidSlot;
    ISEMModel PSEMInfillPlasticCellular => InfillPlasticCellularSlot;
    ISEMModel PSEMSupport => SupportSlot;
    ISEMModel PSEMInterfaceSupport => InterfaceSupportSlot;
    ISEMModel PSEMBrim => BrimSlot;
    ISEMModel PSEMSkirt => SkirtSlot;
    ISEMModel CSEMInsetFiber => InsetFiberSlot;
    ISEMModel CSEMInfillFiber => InfillFiberSlot;

    PrinterSettings GetPrinter() => Printer;
    ProfileSettings GetProfile() => Profile;
    SEMModel GetInset0Print() => Inset0Slot as SEMModel;
    SEMModel GetInsetPrint() => InsetPlasticSlot as SEMModel;
    SEMModel GetInfillPrint() => InfillSolidSlot as SEMModel;
    SEMModel GetInfillCellularPrint() => InfillPlasticCellularSlot as SEMModel;
    SEMModel GetSupportPrint() => SupportSlot as SEMModel;
    SEMModel GetInterfaceSupportPrint() => InterfaceSupportSlot as SEMModel;
    SEMModel GetBrimPrint() => BrimSlot as SEMModel;
    SEMModel GetSkirtPrint() => SkirtSlot as SEMModel;
    SEMModel GetInsetFiber() => InsetFiberSlot as SEMModel;
    SEMModel GetInfillFiber() => InfillFiberSlot as SEMModel;
}
