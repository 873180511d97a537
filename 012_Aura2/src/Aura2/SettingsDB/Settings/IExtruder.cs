namespace Aura2.SettingsDB.Settings;

public interface IExtruder : IBaseSettingsWithName
{
    bool IsTempExtruderSettings => IsTemp;

    /// <summary>
    /// The printer the extruder belongs to.
    /// </summary>
    Guid ParentGUID { get; }
}
