/*
 * Upgrades schema version 11 to 12 by adding print settings to the Profile and Composite tables;
 * each table is altered only if it exists. All changes and the user_version bump run in one
 * transaction on the caller's command. They either commit together or, on any exception, are all
 * rolled back. In that case false is returned and the ref version stays unchanged.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration11_12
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
                    // Each setting gets two columns. The base column is NOT NULL with a default,
                    // because SQLite requires a non-null default to add a NOT NULL column to
                    // existing rows. Its Over partner has no default, so existing rows read NULL
                    // there. For example, an existing Profile row reads MinimumPerimeterLength
                    // 45.0 and MinimumPerimeterLengthOver NULL.
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN MinimumPerimeterLength REAL " +
                                   "NOT NULL DEFAULT '45.0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN MinimumPerimeterLengthOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberTensionFFeedrate REAL " +
                                   "NOT NULL DEFAULT '0.0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberTensionFFeedrateOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberTensionReleaseFraction REAL " +
                                   "NOT NULL DEFAULT '100.0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberTensionReleaseFractionOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN BrimDistanceToPart REAL " +
                                   "NOT NULL DEFAULT '0.0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN BrimDistanceToPartOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN GenerateBrimInHoles BOOLEAN " +
                                   "NOT NULL DEFAULT '0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN GenerateBrimInHolesOver BOOLEAN;";
                    command.ExecuteNonQuery();
                }

                // Composite gets a single base/Over pair, with 0.175 as the base default.
                if (OldDbHelper.CheckExistTable("Composite", command))
                {
                    command.CommandText = "ALTER TABLE Composite ADD COLUMN PrimingLineHeight REAL " +
                                   "NOT NULL DEFAULT '0.175';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Composite ADD COLUMN PrimingLineHeightOver REAL;";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 12";
                command.ExecuteNonQuery();

                transaction.Commit();

                // The ref version is set only after the commit succeeds, so the caller never sees
                // 12 for a rolled-back step.
                version = 12;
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
