using System.ComponentModel;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.Models;

public interface ISEMModel : INotifyPropertyChanged
{
    IExtruder? Extruder { get; }
    IMaterial? Material { get; }
    SlotSettings Slot { get; }
    void Dispose();

    IExtruder? GetExtruderModel() => Extruder;
    IMaterial? GetMaterialModel() => Material;

    /// <summary>
    /// Identifies the model by the number of its slot.
    /// </summary>
    SEMId ID => new SEMId(Slot.SlotNumber);
}

/// <summary>
/// The identity of a slot-extruder-material model: its slot number.
/// </summary>
public sealed record SEMId(ValueMaxMin<int> Slot);
