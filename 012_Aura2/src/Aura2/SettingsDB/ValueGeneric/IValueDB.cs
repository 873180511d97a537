namespace Aura2.SettingsDB.ValueGeneric;

public interface IValueDB
{
    void SetTotalValue(IValueDB newValue);
    void Fill(IValueDB source);
    void FillFromAndSetToOverride(IValueDB source);
}
