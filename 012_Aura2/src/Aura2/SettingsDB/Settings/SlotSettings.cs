/*
 * Describes one slot of a printer as a row of the Slots table, owned by a parent printer through
 * ParentGUID. It holds the slot's index and type as value wrappers, exposed again under other
 * names. It also holds the loaded extruder GUIDs that SlotExtruderMaterialSetting.IsContainerFor
 * compares.
 */
using Newtonsoft.Json;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Enums;
using Aura2.LM.Enums;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations.Schema;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;
namespace Aura2.SettingsDB.Settings;
using System.ComponentModel.DataAnnotations.Schema;

[TableName("Slots")]
public class SlotSettings : BaseSettingsWithParent<PrinterSettings>
{
    private ValueMaxMin<int> _slotIndex;
    private ValueSimple<SlotType> _slotType;
    /// <summary>
    /// Overrides the base parent id to tie it to the Printer table and mark it dirty on every
    /// write.
    /// </summary>
    [ForeignKey("Printer")]
    [DataName("ParentGUID")] public override Guid ParentGUID 
    { 
        get => _parentGuid; 
        set 
        {
          _parentGuid = value;
          Dirty(nameof(ParentGUID));
        }
    }
    /// <summary>
    /// The attributes give the index a default of 0 and a range of 0 to 256.
    /// </summary>
    [DataNameOver("SlotIndexOver")][JsonProperty()][Default(0)][MinValue(0)][MaxValue(256)][DataName("SlotIndex")] public ValueMaxMin<int> SlotIndex{get => _slotIndex; protected set => _slotIndex = value;}
    [DataNameOver("SlotTypeOver")][JsonProperty()][Default(0)][Edition(Edition.OPEN)][DataName("SlotType")] public ValueSimple<SlotType> SlotType{get => _slotType; protected set => _slotType = value;}
    [JsonIgnore] public ValueSimple<SlotType> Type => SlotType;
    [JsonIgnore] public ValueMaxMin<int> SlotNumber => SlotIndex;
    [JsonIgnore] public SlotType Total => SlotType.Total;
    [JsonIgnore] public bool IsTempSlotSettings => IsTemp;
    /// <summary>
    /// The extruders loaded in this slot, matched against the slot-extruder-material links.
    /// </summary>
    [JsonIgnore] public Guid? ExtruderCGuid { get; set; }
    [JsonIgnore] public Guid? ExtruderPGuid { get; set; }

    public SlotSettings(Guid parentGuid, bool isTemp) : base(parentGuid, isTemp) 
    {
    }

    public SlotSettings(DataRow row) : base(row)
    {
    }

    /// <summary>
    /// Copies from settings, then moves the copy to newParentGuid through the setter, so ParentGUID
    /// is marked dirty.
    /// </summary>
    public SlotSettings(SlotSettings settings, Guid newParentGuid) : base(settings)
    {
        ParentGUID = newParentGuid;
    }

    public SlotSettings():base()
    {
    }
}
