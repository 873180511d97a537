namespace Aura2.SettingsDB.Settings.PrintSettings;

public interface ISEMPP
{
    int SlotIndex { get; }
}
