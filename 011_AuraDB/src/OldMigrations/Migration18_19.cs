/*
 * Moves the database from schema version 18 to 19 by adding a wipe tower print speed column and
 * its Over twin to the profile table, both defaulting to 70. Up targets Profile and UpNew targets
 * Profiles. Both wrap the work in one transaction, set user_version to 19 and update the ref
 * version only after committing; on any exception they roll everything back and return false.
 */
using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    internal class Migration18_19
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText =
                    "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // A missing Profile table skips the ALTERs, but the version still advances to 19
                // and the method returns true.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // Existing rows read 70 for both columns. If either column already exists, the
                    // ALTER throws and the whole migration is rolled back.
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN WipeTowerPrintSpeed INTEGER DEFAULT '70';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN WipeTowerPrintSpeedOver INTEGER DEFAULT '70';";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 19";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 19;
            }
            catch
            {
                // Rolling back also undoes the user_version write, so both the stored and the ref
                // version stay at 18.
                transaction.Rollback();
                return false;
            }

            return true;
        }


        public static bool UpNew(ref int version, SqliteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText =
                    "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // As in Up, a missing Profiles table still ends at version 19 with true.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN WipeTowerPrintSpeed INTEGER DEFAULT '70';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN WipeTowerPrintSpeedOver INTEGER DEFAULT '70';";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 19";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 19;
            }
            catch
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}
