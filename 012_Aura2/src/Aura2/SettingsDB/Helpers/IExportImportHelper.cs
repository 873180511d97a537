namespace Aura2.SettingsDB.Helpers;

public interface IExportImportHelper
{
}
