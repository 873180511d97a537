/*
 * Moves the Profiles table's fan-speed setting to a column named LayersAndFanSpeedsArray and sets
 * the database to user_version 28. Up and UpNew both call the same Apply, so both schema lines get
 * identical steps inside one transaction. Apply returns false after a rollback on any error.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration27_28
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            return Apply(ref version, command);
        }

        public static bool UpNew(ref int version, SqliteCommand command)
        {
            return Apply(ref version, command);
        }

        private static bool Apply(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = $"PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    // Renames only when the old column exists and the new one does not; if both
                    // exist, neither branch runs and LayersAndFanSpeedsDict is left in place.
                    if (OldDbHelper.CheckExistTableColumn("Profiles", "LayersAndFanSpeedsDict", command)
                        && !OldDbHelper.CheckExistTableColumn("Profiles", "LayersAndFanSpeedsArray", command))
                    {
                        command.CommandText = $"ALTER TABLE Profiles RENAME COLUMN LayersAndFanSpeedsDict TO LayersAndFanSpeedsArray;";
                        command.ExecuteNonQuery();
                    }
                    else if (!OldDbHelper.CheckExistTableColumn("Profiles", "LayersAndFanSpeedsArray", command))
                    {
                        command.CommandText = $"ALTER TABLE Profiles ADD COLUMN LayersAndFanSpeedsArray TEXT DEFAULT '[]';";
                        command.ExecuteNonQuery();
                    }

                    // Runs after either branch, so renamed data is cleaned too. The doubled braces
                    // in the interpolated string produce '{}', and a row holding NULL, '' or '{}'
                    // ends up as '[]'.
                    command.CommandText = $"UPDATE Profiles SET LayersAndFanSpeedsArray = '[]' WHERE LayersAndFanSpeedsArray IS NULL OR LayersAndFanSpeedsArray = '' OR LayersAndFanSpeedsArray = '{{}}';";
                    command.ExecuteNonQuery();
                }

                command.CommandText = $"PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = $"PRAGMA user_version = 28";
                command.ExecuteNonQuery();

                transaction.Commit();
                version = 28;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}
