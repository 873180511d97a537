/*
 * Links a printer slot to the extruders and materials loaded in it, as a row of the
 * SlotExtruderMaterial table. The persisted GUIDs are read-only under their column names. They are
 * written through the JsonIgnore aliases Extruder, ExtruderC, Material and MaterialM, which mark
 * nothing dirty; only PrinterSlotGuid does. IsContainerFor tells whether a slot's loaded extruders
 * match this link.
 */
using Newtonsoft.Json;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Aura2.SettingsDB;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
namespace Aura2.SettingsDB.Settings;

[TableName("SlotExtruderMaterial")]
public class SlotExtruderMaterialSetting : BaseSettingsContainer
{
    protected Guid _printerSlotGuid;
    protected Guid? _extruderCGuid;
    protected Guid? _extruderPGuid;
    protected Guid? _plasticGuid;
    protected Guid? _compositeGuid;
    /// <summary>
    /// This is the only setter here that calls Dirty; it is protected, so it changes only through
    /// the constructors.
    /// </summary>
    [DataName("PrinterSlotGuid")][ForeignKey("Slots")] public Guid PrinterSlotGuid { get => _printerSlotGuid; protected set
        {
            _printerSlotGuid = value;
            Dirty(nameof(PrinterSlotGuid));
        } }
    [DataName("ExtruderCGuid")][ForeignKey("ExtruderC")] public Guid? ExtruderCGuid { get => _extruderCGuid;  }
    [DataName("ExtruderPGuid")][ForeignKey("ExtruderP")] public Guid? ExtruderPGuid { get => _extruderPGuid;  }
    [DataName("PlasticGuid")][ForeignKey("Plastic")] public Guid? PlasticGuid { get => _plasticGuid;  }
    [DataName("CompositeGuid")][ForeignKey("Composite")] public Guid? CompositeGuid { get => _compositeGuid;  }
    
    /// <summary>
    /// The plastic extruder of the link; setting it writes ExtruderPGuid.
    /// </summary>
    [JsonIgnore] public Guid? Extruder { get => _extruderPGuid; set => _extruderPGuid = value; }
    /// <summary>
    /// The composite extruder of the link; setting it writes ExtruderCGuid.
    /// </summary>
    [JsonIgnore] public Guid? ExtruderC { get => _extruderCGuid; set => _extruderCGuid = value; }
    /// <summary>
    /// The plastic material of the link; setting it writes PlasticGuid.
    /// </summary>
    [JsonIgnore] public Guid? Material { get => _plasticGuid; set => _plasticGuid = value; }
    /// <summary>
    /// The composite material of the link; setting it writes CompositeGuid.
    /// </summary>
    [JsonIgnore] public Guid? MaterialM { get => _compositeGuid; set => _compositeGuid = value; }
    [JsonIgnore] public bool IsTempSemSettings => IsTemp;

    public SlotExtruderMaterialSetting(DataRow row) : base(row) 
    { 

    }

    /// <summary>
    /// Starts from the source's DataRow, then points the copy at newParentGuid and copies the four
    /// GUIDs from the source's current fields, so values changed through the source's aliases carry
    /// over.
    /// </summary>
    public SlotExtruderMaterialSetting(SlotExtruderMaterialSetting settings, Guid newParentGuid) : base(settings.Row) 
    {
         PrinterSlotGuid = newParentGuid;
        _extruderCGuid = settings.ExtruderCGuid;
        _extruderPGuid = settings.ExtruderPGuid;
        _plasticGuid = settings.PlasticGuid;
        _compositeGuid = settings.CompositeGuid;
    }

    public SlotExtruderMaterialSetting(Guid parentGuid, bool isTemp) : base(isTemp) 
    {
        PrinterSlotGuid = parentGuid;
    }

    public SlotExtruderMaterialSetting() : base () 
    { 

    }

    public bool IsContainerFor(SlotSettings slot)
    {
        // Matches on both extruder GUIDs; for Guid? two nulls are equal, so a link with no
        // extruders matches a slot with none.
        if(ExtruderCGuid == slot.ExtruderCGuid &&
            ExtruderPGuid == slot.ExtruderPGuid) return true;
        return false;
    }

    public bool IsContainerFor(List<SlotSettings> slots)
    {
        // True when at least one slot matches both extruder GUIDs; an empty list gives false.
        var row = slots.Where(a => ExtruderCGuid == a.ExtruderCGuid && ExtruderPGuid == a.ExtruderPGuid);
        return row.Any();
    }
}
