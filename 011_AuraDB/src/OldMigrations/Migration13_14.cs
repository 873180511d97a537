/*
 * Upgrades schema version 13 to 14. If a Profile table exists, it adds the integer
 * OverhangInfillTemperatureShift, NOT NULL with default 0, and a nullable Over partner. This is
 * done in one transaction together with setting user_version to 14. On any exception the
 * transaction rolls back, false is returned and the ref version stays as passed in.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    class Migration13_14
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction(); command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN OverhangInfillTemperatureShift INTEGER " +
                                   "NOT NULL DEFAULT '0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN OverhangInfillTemperatureShiftOver INTEGER;";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 14";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 14;
            }
            catch (Exception)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}
