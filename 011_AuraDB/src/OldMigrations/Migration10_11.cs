/*
 * Upgrades schema version 10 to 11. If a ProjectInfo table exists, it adds an integer column
 * UpdateSettingFromNewAP, NOT NULL with default 0, so existing rows read 0. The column change and
 * the user_version bump share one transaction attached to the caller's command, so they commit
 * together. On any exception the transaction is rolled back and false is returned. The ref version
 * is then left unchanged.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration10_11
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction(); command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // When the table is missing, the step still sets the version to 11.
                if (OldDbHelper.CheckExistTable("ProjectInfo", command))
                {
                    command.CommandText = "ALTER TABLE ProjectInfo ADD COLUMN UpdateSettingFromNewAP INTEGER " +
                                   "NOT NULL DEFAULT '0';";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 11";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 11;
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
