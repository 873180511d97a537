namespace Aura2.SettingsDB.Settings;

public interface IBaseSettingsWithParent : IBaseSettings
{
    Guid ParentGUID { get; set; }

    Guid ParentGuid => ParentGUID;
}
