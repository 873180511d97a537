/*
 * Upgrades the schema to version 11 inside one SQLite transaction on the command's connection. It
 * adds a Density column to Layup, may add ProfileDescI18n and Level to Profile, creates the
 * LayupCells table and adds ExtrusionWidthMultiplier to ProfileL1X4CInfillFiber. On success it
 * sets the caller's version to 11 and returns true; any exception rolls all of it back and returns
 * false.
 */
using System;
using System.Data.SQLite;

namespace Aura2.SettingsDB.Migration;

public class Migration10_11
{
    public static bool Up(ref int version, SQLiteCommand command)
    {
        // The transaction is attached to the command so every statement below commits or rolls
        // back together.
        SQLiteTransaction transaction = command.Connection.BeginTransaction();
        command.Transaction = transaction;
        const string updateSql =
            @"
            ALTER TABLE Layup ADD COLUMN Density INTEGER;
            ";
        const string addSql =
            @"
alter table Profile
add ProfileDescI18n VARCHAR;
alter table Profile
add Level SMALLINT;
";

        try
        {
            command.CommandText = updateSql;
            command.ExecuteNonQuery();

            // The Profile columns are added only when ConnectionStringChecker.Contains returns
            // false for "ProfileDescI18n" against the connection string.
            if (!ConnectionStringChecker.Contains("ProfileDescI18n", command.Connection.ConnectionString))
            {
                command.CommandText = addSql;
                command.ExecuteNonQuery();
            }


            // This plain create table has no "if not exists", so an existing LayupCells table
            // raises an error and rolls back the earlier column additions.
            command.CommandText =
                @"
create table LayupCells
(
    LayupName              VARCHAR          not null,
    RowsQuantity           INT              not null,
    PatternName            VARCHAR          not null,
    Rows                   INT              not null,
    Columns                INT              not null,
    Header                 VARCHAR,
    ShortName              VARCHAR          not null,
    ExpectedUsedMaterial   VARCHAR          not null,
    Orientation            SMALLINT         not null,
    InvertedX              BIT              not null,
    InvertedY              BIT              not null
);
";
            command.ExecuteNonQuery();
            command.CommandText =
                                  @"
ALTER TABLE ProfileL1X4CInfillFiber
ADD ExtrusionWidthMultiplier INTEGER;
";
            command.ExecuteNonQuery();
            // The version is raised before Commit; an exception thrown before this line leaves the
            // caller's value unchanged.
            version = 11;
            transaction.Commit();
        }
        catch (Exception)
        {
            // SQLite rolls back schema changes too, so none of the statements above stay applied
            // after a failure.
            transaction.Rollback();
            return false;
        }

        return true;
    }
}
