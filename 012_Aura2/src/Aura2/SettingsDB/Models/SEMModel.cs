using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using Unity;
using static Aura2.SettingsDB.Settings.ISlotContainer;
using Aura2.Aura.Models.Enums;


namespace Aura2.SettingsDB.Models;

/// <summary>
/// The SEMModel does not require a Slot, then it will be a Temp SEMModel
/// The SEMModel limited the Extruder type.
///      If the SlotExtruderMaterialSetting.Slot is set to SelectionExtruderSetting.None => ExtruderCSetting
///      If the SlotExtruderMaterialSetting.Slot is set to SelectionExtruderSetting.one of Extruder Selection => ExtruderPSetting
/// The SEMModel limited the Material type(PlasticSetting, CompositeSettings) with Extruder Type,
///     1. when create a new Material and select the material's slot to a Extruder, then the material type will be PlasticSetting.
///     2. When select a Meet material type, the extruder, and the extruder's slot => the material type will be CompositeSetting
/// Show Text
///     1. the Extruder include a Extruder.Name, that is for UI Only, the real GUID is Pointed in SemSettings.Extruder
///     2. the Material include a Material.Name, that is for UI Only, the real GUID is Pointed in SemSettings.Material
/// Example
///     semSetting.Slot                     semSetting.Valve                        semModel.Extruder           semModel.Material       Note
///     ^SelectionExtruder1                 SelectionExtruder2                      = SelectionExtruder1        = null
///     ^None                               ^None                                   = ExtruderC_null            = null                  Unsupported
///     SelectionExtruder1                  SelectionExtruder2                      = SelectionExtruder1        = SelectionExtruder2
///     ^None                               SelectionExtruder2                      = SelectionExtruder1        = SelectionExtruder3
///     SelectionExtruder1                  ^None                                   = SelectionExtruder1        = SelectionExtruder2
///     ^None                               ^None                                   = ExtruderC_null            = SelectionExtruder1
///     SelectionExtruder3(Material->None)  ^None                                   = ExtruderC_null (Slot->SelectionExtruder3 Has "None" material, the material will be SlotExtruder's Material)
///     SelectionExtruder3(Material->None)  SelectionExtruder1                      = SelectionExtruder3        = null
///     SelectionExtruder3(Material->None)  SelectionExtruder2(Mix->SelectionExtruder1 - Inactive Case)
///                                                                                 = null                      = null
///     SelectionExtruder3(Material->None)  SelectionExtruder2(Mix->SelectionExtruder1 - No Mix)
///                                                                                 = SelectionExtruder2        = SelectionExtruder3
/// </summary>

[JsonConverter(typeof(SEMModelJsonConverter))]
public class SEMModel : ISEMModel
{
    /// <summary>
    /// Gives the names of these protected members as strings for code that cannot reach them
    /// directly.
    /// </summary>
    public static class PrivateNames
    {
        public static string OnPropertyChangingName => nameof(OnPropertyChanging);
        public static string OnPropertyChangedName => nameof(OnPropertyChanged);
        public static string OnSlotTypeChangedName => nameof(OnSlotTypeChanged);
    }
    private readonly SlotExtruderMaterialSetting _semSettings;
    private readonly SlotSettings _slotSetting;
    [JsonIgnore]
    public SlotExtruderMaterialSetting SemSettings => _semSettings;
    [JsonIgnore]
    public Guid GUID => SemSettings.GUID;
    [JsonIgnore]
    public bool IsTempSemSettings => SemSettings.IsTempSemSettings;
    public SlotSettings Slot => _slotSetting;

    protected IExtruder? _extruder;
    /// <summary>
    /// Setting the SemSettings.Extruder Guid Value
    /// </summary>
    public virtual IExtruder? Extruder
    {
        get => _extruder;
        set
        {
            if (value == _extruder)
                return;
            OnPropertyChanging();
            var oldValue = _extruder;
            _extruder = value;
            // Both identifiers are written on every set, so at most one of Extruder and ExtruderC
            // holds a GUID, and neither does when the value is null or some other IExtruder type.
            SemSettings.Extruder = _extruder is ExtruderPSettings p ? p.GUID : null;
            SemSettings.ExtruderC = _extruder is ExtruderCSettings c ? c.GUID : null;
            // Clearing the extruder, or switching between the ExtruderP and ExtruderC kinds, also
            // clears Material. A material picked for one extruder kind is not kept for the other.
            // A change between two extruders of the same kind keeps the material.
            if (_extruder == null || oldValue != null && _extruder.GetType() != oldValue.GetType())
                Material = null;
            // This is raised after the cascaded Material change, so Extruder listeners already see
            // the cleared material.
            OnPropertyChanged();
        }
    }
    protected IMaterial? _material;

    /// <summary>
    /// Setting the SemSettings.Material Guid Value
    /// </summary>
    public virtual IMaterial? Material
    {
        get => _material;
        set
        {
            if (_material == value)
                return;
            OnPropertyChanging();
            _material = value;
            // As with the extruder, at most one of Material and MaterialM holds a GUID. A material
            // that is neither PlasticSettings nor CompositeSettings leaves both null.
            SemSettings.Material = _material is PlasticSettings p ? p.GUID : null;
            SemSettings.MaterialM = _material is CompositeSettings c ? c.GUID : null;
            OnPropertyChanged();
        }
    }
    
    /// <summary>
    /// Constructor function
    /// </summary>
    /// <param name="semSettings"></param>
    /// <param name="slotSetting"></param>
    public SEMModel(SlotExtruderMaterialSetting semSettings, SlotSettings slotSetting, IExtruder? extruder, IMaterial? material)
    {
        _semSettings = semSettings;
        _slotSetting = slotSetting;
        _extruder = extruder;
        _material = material;
        // Without a slot the model does not listen for type changes and stored GUIDs are left as
        // they are.
        if (Slot != null)
        {
            // The slot's type value now holds a reference to this model until Dispose removes the
            // handler.
            Slot.Type.PropertyChanged += OnSlotTypeChanged;
            // This runs after the fields are assigned, so a null extruder or material passed in
            // wipes any GUIDs already stored in the settings.
            SynchronizeSEMsAndSEMModel();
        }
    }
    /// <summary>
    /// The Json Constructor Function
    /// </summary>
    public SEMModel()
    {

    }
    /// <summary>
    /// Sync the SemSettings Guids with SEMModel.Extruder and SEMModel.Material, if Extruder or Material is null
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected void SynchronizeSEMsAndSEMModel()
    {
        // This only clears GUIDs that no object backs. A non-null extruder or material is never
        // written back to the settings here.
        if (_extruder == null && (SemSettings.Extruder != null || SemSettings.ExtruderC != null))
        {
            SemSettings.Extruder = null;
            SemSettings.ExtruderC = null;
        }
        if (_material == null && (SemSettings.Material != null || SemSettings.MaterialM != null))
        {
            SemSettings.Material = null;
            SemSettings.MaterialM = null;
        }
    }

    protected virtual void OnSlotTypeChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The sender is taken to be the slot's ValueSimple<SlotType>, the one this handler is
        // attached to. Once the slot type becomes None, either extruder kind is dropped. Going
        // through the Extruder setter also clears Material.
        if (((ValueSimple<SlotType>)sender!).Total == SlotType.None && Extruder is ExtruderCSettings
            || ((ValueSimple<SlotType>)sender!).Total == SlotType.None && Extruder is ExtruderPSettings)
        {
            Extruder = null;
        }
        // Raised on every slot type change, even when the extruder is kept, so bindings on Slot
        // refresh.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Slot)));
    }

    /// <summary>
    /// Determines if the SEMModel is in a Good State
    /// </summary>
    /// <returns></returns>
    public virtual bool IsGood()
    {
        return Slot != null && (SemSettings.IsTempSemSettings || (Extruder != null && (Extruder is not ExtruderPSettings || Slot!.Total != SlotType.None)
            && (Extruder is not ExtruderCSettings || Slot!.Total != SlotType.None)
            && ((Material is not PlasticSettings || Extruder is not ExtruderCSettings) && (Material is not CompositeSettings || Extruder is not ExtruderPSettings))
            && (Material is not CompositeSettings || Extruder is not ExtruderPSettings)));

    }
    public virtual bool IsTempModel()
    {
        // True as soon as any one part is missing or flagged as temporary. A model is permanent
        // only when settings, slot, extruder and material are all present and non-temporary.
        return SemSettings == null || SemSettings.IsTempSemSettings
            || Slot == null || Slot.IsTempSlotSettings
            || Extruder == null || Extruder.IsTempExtruderSettings
            || Material == null|| Material.IsTempMatlSettings;
    }
    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    public event PropertyChangingEventHandler? PropertyChanging;

    protected virtual void OnPropertyChanging([CallerMemberName] string? propertyName = null)
    {
        PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
    }

    #endregion INotifyPropertyChanged

    #region IComparer
    /// <summary>
    /// This is a shared instance. Two models count as equal when their slots have the same slot
    /// number, whatever their extruder or material.
    /// </summary>
    public static IEqualityComparer<ISEMModel> SlotIndexComparer { get => slotIndexComparer; }
    private static readonly IEqualityComparer<ISEMModel> slotIndexComparer = new SlotIndexEqualityComparer();
    public class SlotIndexEqualityComparer() : IEqualityComparer<ISEMModel>
    {
        public bool Equals(ISEMModel? x, ISEMModel? y)
        {
            return x!.Slot?.SlotNumber.Total == y!.Slot?.SlotNumber.Total;
        }
        public int GetHashCode(ISEMModel? obj)
        {
            // All models without a slot share hash 1.
            if(obj!.Slot == null)
                return 1;
            return obj.Slot.SlotNumber.Total.GetHashCode();
        }
    }

    #endregion IComparer
    public void Dispose()
    {
        // Detaches the handler added in the constructor, so the slot's type value no longer keeps
        // this model alive or calls into it.
        if (Slot != null)
            Slot.Type.PropertyChanged -= OnSlotTypeChanged;
    }
}
