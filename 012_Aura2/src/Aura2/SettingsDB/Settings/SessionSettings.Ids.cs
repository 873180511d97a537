namespace Aura2.SettingsDB.Settings;

/// <summary>
/// The session model reads and writes the row's references under ...Id names: each is the GUID
/// field of the same role.
/// </summary>
public partial class SessionSettings
{
    public Guid? PrinterId => _printerGuid;
    public void SetPrinterId(Guid? id) => _printerGuid = id;

    public Guid? ProfileId => _profileGuid;
    public void SetProfileId(Guid? id) => _profileGuid = id;

    public Guid? Inset0Id => _inset0SlotGuid;
    public void SetInset0Id(Guid? id) => _inset0SlotGuid = id;

    public Guid? InsetPlasticId => _insetPlasticSlotGuid;
    public void SetInsetPlasticId(Guid? id) => _insetPlasticSlotGuid = id;

    public Guid? InfillSolidId => _infillSolidSlotGuid;
    public void SetInfillSolidId(Guid? id) => _infillSolidSlotGuid = id;

    public Guid? InfillPlasticCellularId => _infillPlasticCellularSlotGuid;
    public void SetInfillPlasticCellularId(Guid? id) => _infillPlasticCellularSlotGuid = id;

    public Guid? SupportId => _supportSlotGuid;
    public void SetSupportId(Guid? id) => _supportSlotGuid = id;

    public Guid? InterfaceSupportId => _interfaceSupportSlotGuid;
    public void SetInterfaceSupportId(Guid? id) => _interfaceSupportSlotGuid = id;

    public Guid? BrimId => _brimSlotGuid;
    public void SetBrimId(Guid? id) => _brimSlotGuid = id;

    public Guid? SkirtId => _skirtSlotGuid;
    public void SetSkirtId(Guid? id) => _skirtSlotGuid = id;

    public Guid? InsetFiberId => _insetFiberSlotGuid;
    public void SetInsetFiberId(Guid? id) => _insetFiberSlotGuid = id;

    public Guid? InfillFiberId => _infillFiberSlotGuid;
    public void SetInfillFiberId(Guid? id) => _infillFiberSlotGuid = id;
}
