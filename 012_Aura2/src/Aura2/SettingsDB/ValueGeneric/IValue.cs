using System.ComponentModel;

namespace Aura2.SettingsDB.ValueGeneric;

public interface IValue : INotifyPropertyChanged
{
    bool Edition { get; set; }
    bool Exists { get; }
    object BaseValueObject { get; }
    object OverrideValue { get; }
    bool IsOverriden { get; }
    void ResetToBase();
    void Fix();
    void OnEditionUpdate(bool isEnabled);
}
