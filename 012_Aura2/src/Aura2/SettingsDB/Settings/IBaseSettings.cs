using System.ComponentModel;

namespace Aura2.SettingsDB.Settings;

public interface IBaseSettings : INotifyPropertyChanged
{
    Guid GUID { get; }
    Guid Guid { get; set; }

    /// <summary>
    /// The edition the settings are shown for: the licence edition. Setting it applies the new
    /// edition to the values.
    /// </summary>
    LM.Enums.Edition SettingsEdition
    {
        get => LM.License.Edition;
        set
        {
            LM.License.Edition = value;
            SyncEdition();
        }
    }
    bool IsTemp { get; set; }
    void SetGuid(Guid guid);
    void FillFrom(IBaseSettings settings);
    void SyncEdition();
    bool EqualsWithoutTemp(object obj);
}
