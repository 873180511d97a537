/*
 * Moves a database from schema version 25 to 26 by adding twelve seam-placement columns to the
 * Profiles table, six with a Plastic suffix and six with a Fiber suffix. Up and UpNew target the
 * same table and issue the same statements in the same order, so either one produces the same
 * schema. Everything runs in one transaction: user_version and the caller's version become 26 only
 * after commit, and any failure rolls back all twelve additions and returns false.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;

namespace Aura.DB.OldMigrations
{
    public class Migration25_26
    {
        /// <summary>
        /// Requires an open connection with no active transaction; BeginTransaction sits outside
        /// the try, so its exceptions reach the caller.
        /// </summary>
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Without a Profiles table the block is skipped, and the database is still marked
                // as version 26.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    // No column check comes before any of the twelve additions. If the Profiles
                    // table already has one of them, that ALTER fails and control goes to the
                    // rollback with version left at 25.
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamStartPositionPlastic BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    // Each setting is a group of three columns: a BOOLEAN enable flag defaulting
                    // to 0, an INTEGER type defaulting to 0 and a REAL offset defaulting to 0.25.
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionTypePlastic INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    // '0.25' is quoted, but the column's REAL affinity stores it as the number
                    // 0.25, so existing profiles read 0.25 here.
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionOffsetPlastic REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamDistributionPositionPlastic BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionTypePlastic INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionOffsetPlastic REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();

                    // The Fiber group repeats the Plastic group column for column with the suffix
                    // changed, so existing rows get the same defaults in both.
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamStartPositionFiber BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionTypeFiber INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionOffsetFiber REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamDistributionPositionFiber BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionTypeFiber INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionOffsetFiber REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                // The version is written only after all twelve columns exist, within the same
                // transaction as them.
                command.CommandText = "PRAGMA user_version = 26";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 26;
            }
            catch (Exception ex)
            {
                // Rollback removes every column added before the failing statement, so a partly
                // migrated Profiles table is never committed.
                transaction.Rollback();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches Up statement for statement, giving the same schema and version 26.
        /// </summary>
        public static bool UpNew(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Uses the same guard as Up: an absent Profiles table still ends at version 26.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamStartPositionPlastic BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionTypePlastic INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionOffsetPlastic REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamDistributionPositionPlastic BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionTypePlastic INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionOffsetPlastic REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamStartPositionFiber BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionTypeFiber INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamStartPositionOffsetFiber REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableAdjustSeamDistributionPositionFiber BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionTypeFiber INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN SeamDistributionPositionOffsetFiber REAL DEFAULT '0.25';";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                // As in Up, the version change commits or rolls back together with the twelve
                // columns.
                command.CommandText = "PRAGMA user_version = 26";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 26;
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
