/*
 * Records the choices of one session as a row of the Session table. It holds the printer, the
 * profile and ten nullable references to SlotExtruderMaterial rows, one for each print role such
 * as insets, infill, support, brim, skirt and fiber. A session can be loaded from a DataRow,
 * created empty, or captured from an ISessionModel, whose getters are each called once and reduced
 * to a GUID. An unset role is held as null.
 */
using Newtonsoft.Json;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using System.ComponentModel.DataAnnotations.Schema;
namespace Aura2.SettingsDB.Settings;
[TableName("Session")]
public partial class SessionSettings : BaseSettingsContainer
{
    protected Guid? _printerGuid;
    protected Guid? _profileGuid;
    /// <summary>
    /// The ten slot fields all point at the same SlotExtruderMaterial table, so the role is carried
    /// only by which field holds the GUID, not by the linked row.
    /// </summary>
    protected Guid? _inset0SlotGuid;
    protected Guid? _insetPlasticSlotGuid;
    protected Guid? _infillSolidSlotGuid;
    protected Guid? _infillPlasticCellularSlotGuid;
    protected Guid? _supportSlotGuid;
    protected Guid? _interfaceSupportSlotGuid;
    protected Guid? _brimSlotGuid;
    protected Guid? _skirtSlotGuid;
    protected Guid? _insetFiberSlotGuid;
    protected Guid? _infillFiberSlotGuid;
    /// <summary>
    /// Setting a GUID here marks nothing dirty.
    /// </summary>
    [DataName("PrinterGuid")][ForeignKey("Printer")] public Guid? PrinterGuid { get => _printerGuid; set => _printerGuid = value; }
    /// <summary>
    /// ProfileGuid refers to a Profile row and, like PrinterGuid, may be null.
    /// </summary>
    [DataName("ProfileGuid")][ForeignKey("Profile")] public Guid? ProfileGuid { get => _profileGuid; set => _profileGuid = value; }
    [DataName("Inset0SlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? Inset0SlotGuid { get => _inset0SlotGuid; set => _inset0SlotGuid = value; }
    [DataName("InsetPlasticSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? InsetPlasticSlotGuid { get => _insetPlasticSlotGuid; set => _insetPlasticSlotGuid = value; }
    [DataName("InfillSolidSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? InfillSolidSlotGuid { get => _infillSolidSlotGuid; set => _infillSolidSlotGuid = value; }
    [DataName("InfillPlasticCellularSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? InfillPlasticCellularSlotGuid { get => _infillPlasticCellularSlotGuid; set => _infillPlasticCellularSlotGuid = value; }
    [DataName("SupportSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? SupportSlotGuid { get => _supportSlotGuid; set => _supportSlotGuid = value; }
    [DataName("InterfaceSupportSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? InterfaceSupportSlotGuid { get => _interfaceSupportSlotGuid; set => _interfaceSupportSlotGuid = value; }
    [DataName("BrimSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? BrimSlotGuid { get => _brimSlotGuid; set => _brimSlotGuid = value; }
    [DataName("SkirtSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? SkirtSlotGuid { get => _skirtSlotGuid; set => _skirtSlotGuid = value; }
    [DataName("InsetFiberSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? InsetFiberSlotGuid { get => _insetFiberSlotGuid; set => _insetFiberSlotGuid = value; }
    [DataName("InfillFiberSlotGuid")][ForeignKey("SlotExtruderMaterial")] public Guid? InfillFiberSlotGuid { get => _infillFiberSlotGuid; set => _infillFiberSlotGuid = value; }
   /// <summary>
   /// This constructor itself assigns no reference.
   /// </summary>
   public SessionSettings(bool isTemp) : base(isTemp) 
    {
    }

    public SessionSettings(DataRow row) : base(row)
    {
    }

    /// <summary>
    /// A null sessionModel throws on the first call. Each getter's result goes through ?., so a
    /// role with nothing assigned gives a null GUID. The names differ: GetInsetPrint fills
    /// InsetPlasticSlotGuid, GetInfillPrint fills InfillSolidSlotGuid and GetInfillCellularPrint
    /// fills InfillPlasticCellularSlotGuid.
    /// </summary>
    public SessionSettings(ISessionModel sessionModel, bool isTemp) : base (isTemp) 
    {
        // The fields are written directly rather than through the property setters.
        _printerGuid = sessionModel.GetPrinter()?.GUID;
        _profileGuid = sessionModel.GetProfile()?.GUID;
        _inset0SlotGuid = sessionModel.GetInset0Print()?.GUID;
        _insetPlasticSlotGuid = sessionModel.GetInsetPrint()?.GUID;
        _infillSolidSlotGuid = sessionModel.GetInfillPrint()?.GUID;
        _infillPlasticCellularSlotGuid = sessionModel.GetInfillCellularPrint()?.GUID;
        _supportSlotGuid = sessionModel.GetSupportPrint()?.GUID;
        _interfaceSupportSlotGuid = sessionModel.GetInterfaceSupportPrint()?.GUID;
        _brimSlotGuid = sessionModel.GetBrimPrint()?.GUID;
        _skirtSlotGuid = sessionModel.GetSkirtPrint()?.GUID;
        _insetFiberSlotGuid = sessionModel.GetInsetFiber()?.GUID;
        _infillFiberSlotGuid = sessionModel.GetInfillFiber()?.GUID;
    }
}
