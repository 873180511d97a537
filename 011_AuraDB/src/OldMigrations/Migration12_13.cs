/*
 * Upgrades schema version 12 to 13. It adds three settings to Profile, if that table exists: a
 * correction-segment speed flag, a correction move speed and a correction move fiber feedrate. All
 * changes and the version bump run in one transaction on the caller's command. Any exception rolls
 * everything back and returns false without changing the ref version.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration12_13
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
                    // As in earlier steps, each base column is NOT NULL with a default and its
                    // Over column is nullable, so existing rows get defaults such as 0 and 2.0 and
                    // NULL in the Over columns.
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN OverrideCorrectionSegmentSpeed BOOLEAN " +
                                   "NOT NULL DEFAULT '0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN OverrideCorrectionSegmentSpeedOver BOOLEAN;";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN CorrectionMoveSpeed REAL " +
                                   "NOT NULL DEFAULT '2.0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN CorrectionMoveSpeedOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN CorrectionMoveFiberFeedrate REAL " +
                                   "NOT NULL DEFAULT '0.0';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN CorrectionMoveFiberFeedrateOver REAL;";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 13";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 13;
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
