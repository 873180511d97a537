/*
 * Static helpers that probe an SQLite database for the old migrations: whether a table or column
 * exists, the schema version kept in user_version, and one profile flag. The table, column and
 * version helpers reuse a command passed in by the caller and overwrite its CommandText. Failures
 * become false or -1 instead of exceptions.
 */
using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations;
public class OldDbHelper
{
    public static bool CheckExistTable(string tableName, SqliteCommand command)
    {
        command.CommandText = @"SELECT name FROM sqlite_master WHERE type='table' AND name=$tableName;";
        command.Parameters.Clear();
        command.Parameters.AddWithValue("$tableName", (object)tableName ?? DBNull.Value);
        var reader = command.ExecuteReader();
        try
        {
            // When no table matches, Read returns false and reading "name" throws, which the catch
            // turns into false.
            reader.Read();
            return reader["name"].Equals(tableName);
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            reader.Close();
        }
    }
    public static bool CheckExistTableColumn(string tableName, string columnName, SqliteCommand command)
    {
        try
        {
            command.CommandText = "SELECT EXISTS(SELECT 1 FROM pragma_table_info($tableName) WHERE name = $columnName) AS column_exists;";
            command.Parameters.Clear();
            command.Parameters.AddWithValue("$tableName", (object)tableName ?? DBNull.Value);
            command.Parameters.AddWithValue("$columnName", (object)columnName ?? DBNull.Value);
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                return Convert.ToInt32(reader["column_exists"]) == 1;
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.ToString());
        }
        return false;
    }
    public static int GetDbVersion(SqliteCommand command)
    {
        try
        {
            command.CommandText = @"PRAGMA user_version";
            var reader = command.ExecuteReader();
            reader.Read();
            int version = int.Parse(reader["user_version"].ToString());
            reader.Close();
            return version;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.ToString());
            // -1 marks failure, apart from the 0 that a new database reports.
            return -1;
        }
    }
    public static bool ReadAllowGenerateFiber(SqliteConnection connection)
    {
        using var command = connection.CreateCommand();
        // COALESCE prefers AllowGenerateFiberOver and falls back to AllowGenerateFiber when it is
        // NULL; only the first Profiles row is read.
        command.CommandText = @"SELECT COALESCE(AllowGenerateFiberOver,AllowGenerateFiber) AS res FROM Profiles;";
        var reader = command.ExecuteReader();
        try
        {
            reader.Read();
            // SQLite integers arrive as long; a NULL result or an empty table throws here and
            // yields false.
            return (long)reader["res"] == 1;
        }
        catch (Exception e)
        {
            Console.WriteLine("ReadAllowGenerateFiber exception: " + e.Message);
            return false;
        }
        finally
        {
            reader.Close();
        }
    }
}
