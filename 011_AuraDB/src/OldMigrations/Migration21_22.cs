/*
 * Moves the database from schema version 21 to 22 by adding an Inset0PrintOrder integer and its
 * Over twin to the profile table. Up targets Profile and UpNew targets Profiles. Both run in one
 * transaction, stamp user_version 22 and set the ref version only after the commit succeeds; on
 * any exception they roll back and return false.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration21_22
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

                // A missing Profile table leaves the schema unchanged, yet the version still
                // advances to 22 and true is returned.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // Both columns default to 0, so each existing profile reads 0 for the base and
                    // for the Over value. This differs from the NULL Over columns added at
                    // versions 20 and 21.
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN Inset0PrintOrder INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN Inset0PrintOrderOver INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 22";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 22;
            }
            catch (Exception)
            {
                // A failed ALTER, for example on a column that already exists, ends here with
                // nothing applied and the ref version still at 21.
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

                // Same two columns on the Profiles table, with the same version 22 stamp when the
                // table is missing.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN Inset0PrintOrder INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN Inset0PrintOrderOver INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 22";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 22;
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
