/*
 * Advances an SQLite database from user_version 26 to 27 inside one transaction. Up makes no
 * schema change and only stamps the version. UpNew also adds a cloudUserId text column to
 * MonolithUsers when that table exists without it. On commit, both set the caller's version to 27
 * and return true; on any exception they roll back, leave version as it was and return false.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration26_27
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            // The transaction is attached to the command, so every statement below runs in it and
            // a rollback undoes all of them.
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = $"PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                command.CommandText = $"PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = $"PRAGMA user_version = 27";
                command.ExecuteNonQuery();

                transaction.Commit();
                // Assigned only after Commit succeeds, so the caller never sees 27 for a failed
                // run.
                version = 27;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }
        public static bool UpNew(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = $"PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                if (OldDbHelper.CheckExistTable("MonolithUsers", command))
                {
                    // The column check lets UpNew run again on an already migrated table without a
                    // duplicate-column error.
                    if (!OldDbHelper.CheckExistTableColumn("MonolithUsers", "cloudUserId", command))
                    {
                        command.CommandText = $"ALTER TABLE MonolithUsers ADD COLUMN cloudUserId TEXT DEFAULT '';";
                        command.ExecuteNonQuery();
                    }
                }

                command.CommandText = $"PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = $"PRAGMA user_version = 27";
                command.ExecuteNonQuery();

                transaction.Commit();
                version = 27;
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
