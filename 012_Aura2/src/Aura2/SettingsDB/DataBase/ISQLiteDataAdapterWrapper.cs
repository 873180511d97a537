using System.Data;

namespace Aura2.SettingsDB.DataBase;

public interface ISQLiteDataAdapterWrapper : IDisposable
{
    void Fill(string connectionString, string query, DataTable dataTable);
    void Update(DataTable dataTable);
}
