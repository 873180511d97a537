using System.Collections.ObjectModel;

namespace Aura2.SettingsDB.DataBase;

public interface IDataBaseAdapter<T> : IDisposable
{
    ObservableCollection<T> GetAll();
    void AddToDb(T settings);
    void WriteToDb(T settings);
    void Update(T obj);
    void Delete(Guid guid);
}
