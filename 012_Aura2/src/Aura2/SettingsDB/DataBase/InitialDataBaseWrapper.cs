/*
 * Instance wrapper that forwards version, migration and export-database calls to static
 * InitialDataBase methods; virtual members let subclasses replace them.
 */
namespace Aura2.SettingsDB.DataBase;

public class InitialDataBaseWrapper
{
    public virtual int GetVersion(string path)
    {
        return InitialDataBase.GetVersion(path);
    }

    public virtual bool CheckMigration(string path)
    {
        // Always passes 0 as the second argument.
        return InitialDataBase.CheckMigration(path, 0);
    }

    public virtual void CreateExportDB<T>(string path) where T : Settings.IBaseSettings
    {
        InitialDataBase.CreateExportDB<T>(path);
    }
}
