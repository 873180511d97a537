using System.ComponentModel;

namespace Aura2.SettingsDB.Settings;

public interface IBaseSettings : INotifyPropertyChanged
{
    Guid GUID { get; }
    bool IsTemp { get; set; }
    void SetGuid(Guid guid);
    void FillFrom(IBaseSettings settings);
    void SyncEdition();
    bool EqualsWithoutTemp(object obj);
}
