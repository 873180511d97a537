/*
 * Moves a database from schema version 23 to 24 inside one transaction. user_version and the
 * caller's version become 24 only after a successful commit; on any error the transaction is
 * rolled back and false is returned. Up makes no schema change; UpNew adds an integer roleLevel
 * column to MonolithUsers when that table exists and lacks the column.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;

namespace Aura.DB.OldMigrations
{
    public class Migration23_24
    {
        /// <summary>
        /// The version bump still runs inside a transaction, so a failure leaves version at 23, as
        /// the other steps do.
        /// </summary>
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 24";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 24;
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
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                if (OldDbHelper.CheckExistTable("MonolithUsers", command))
                {
                    if (!OldDbHelper.CheckExistTableColumn("MonolithUsers", "roleLevel", command))
                    {
                        // Users that existed before this change read roleLevel 1, because SQLite
                        // applies the DEFAULT to rows present before ADD COLUMN.
                        command.CommandText = "ALTER TABLE MonolithUsers ADD COLUMN roleLevel INTEGER DEFAULT '1';";
                        command.ExecuteNonQuery();
                    }
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 24";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 24;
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
