using System.Data;
using System.Data.SQLite;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB;

/// <summary>
/// Schema questions the store and the migration steps ask of the database a connection string
/// opens: does a table, or a column of any table, exist.
/// </summary>
public static class ConnectionStringChecker
{
    public static bool Check(string tableName, string connectionString)
    {
        using var connection = new SQLiteConnection(connectionString);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name";
        command.Parameters.AddWithValue("@name", tableName);
        return Convert.ToInt64(command.ExecuteScalar()) > 0;
    }

    public static bool Contains(string columnName, string connectionString)
    {
        using var connection = new SQLiteConnection(connectionString);
        connection.Open();
        using var command = connection.CreateCommand();
        return Contains(columnName, command);
    }

    /// <summary>
    /// The same question asked on the command's connection and transaction, so that it sees what
    /// the transaction has changed.
    /// </summary>
    public static bool Contains(string columnName, SQLiteCommand command)
    {
        using var check = command.Connection.CreateCommand();
        check.Transaction = command.Transaction;
        check.CommandText = "SELECT COUNT(*) FROM sqlite_master m JOIN pragma_table_info(m.name) p " +
                            "WHERE m.type = 'table' AND p.name = @name";
        check.Parameters.AddWithValue("@name", columnName);
        return Convert.ToInt64(check.ExecuteScalar()) > 0;
    }

    /// <summary>
    /// Scrambled member: what it checks is not shown (its argument comes from the hidden string
    /// table).
    /// </summary>
    public static bool efhl(string value, string connectionString) => throw HiddenMember.Of("ConnectionStringChecker.efhl");
}

/// <summary>
/// Reads the table and column names that the settings attributes give.
/// </summary>
public static class TableNameReader
{
    public static string Read(TableNameAttribute attribute) => attribute.ValueName;
}

public static class DataNameReader
{
    public static string Read(ValueAttributeString attribute) => attribute.Value;
}

/// <summary>
/// Fill, save and release through the SQLite data adapter wrapper.
/// </summary>
public static class TableFiller
{
    public static void Fill(ISQLiteDataAdapterWrapper adapter, string connectionString, string query, DataTable dataTable) =>
        adapter.Fill(connectionString, query, dataTable);
}

public static class TableUpdater
{
    public static void Update(ISQLiteDataAdapterWrapper adapter, DataTable dataTable) => adapter.Update(dataTable);
}

public static class AdapterReleaser
{
    public static void Release(ISQLiteDataAdapterWrapper adapter) => adapter.Dispose();
}

/// <summary>
/// The key of a settings row.
/// </summary>
public static class GuidConverter
{
    public static Guid GetId(IBaseSettings settings) => settings.GUID;
}

/// <summary>
/// The column values of a setting: ValueDBConverter gives the base value (the DataName column),
/// ValueConverter the override (the DataNameOver column, null when there is none).
/// </summary>
public static class ValueDBConverter
{
    public static object Convert(IValueDB value) => ((IValue)value).BaseValueObject;
}

public static class ValueConverter
{
    public static object Convert(IValueDB value) => ((IValue)value).OverrideValue;
}

/// <summary>
/// The folder and file names of the settings database; their values are not in this repository.
/// </summary>
public static class AppFolderNames
{
    public static string Get() => throw new NotSupportedException("AppFolderNames.Get: the settings database path names are not in this repository.");
}

public static class CompanyFolderName
{
    public static string Get() => throw new NotSupportedException("CompanyFolderName.Get: the settings database path names are not in this repository.");
}

public static class DatabaseFileName
{
    public static string Get() => throw new NotSupportedException("DatabaseFileName.Get: the settings database path names are not in this repository.");
}
