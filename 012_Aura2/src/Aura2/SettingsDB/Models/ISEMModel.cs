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

    /// <summary>
    /// The GUID of the slot-extruder-material record; Id is the name the session reads it under.
    /// </summary>
    Guid GUID { get; }
    Guid Id => GUID;

    bool IsTempSemSettings { get; }
    bool IsTemp => IsTempSemSettings;

    /// <summary>
    /// The material the slot holds, under the names the session model reads it.
    /// </summary>
    IMaterial? Data => Material;
    IMaterial? SemModel => Material;

    IExtruder? GetExtruderModel() => Extruder;
    IMaterial? GetMaterialModel() => Material;

    /// <summary>
    /// Identifies the model by the number of its slot.
    /// </summary>
    SEMId ID => new SEMId(Slot.SlotNumber);

    /// <summary>
    /// Models are the same material slot when their slot numbers match (SEMModel.SlotIndexComparer).
    /// </summary>
    static IEqualityComparer<ISEMModel> Comparer => SEMModel.SlotIndexComparer;
}

/// <summary>
/// The identity of a slot-extruder-material model: its slot number.
/// </summary>
public sealed record SEMId(ValueMaxMin<int> Slot);
