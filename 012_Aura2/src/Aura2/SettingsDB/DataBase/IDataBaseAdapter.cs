namespace Aura2.SettingsDB.DataBase;

public interface IDataBaseAdapter<T>
{
}
