/*
 * Moves the database from schema version 19 to 20 by adding arc fitting and spiral vase flags to
 * the profile table, each with an Over twin. Up targets Profile and UpNew targets Profiles. Both
 * run inside one transaction on the command's connection and stamp user_version 20. The ref
 * version is updated only once the commit succeeds; otherwise the method returns false.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration19_20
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

                // Without a Profile table the flags are not added, yet user_version becomes 20 and
                // true is returned.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // The base flags default to 0, so existing profiles read false. The Over
                    // columns are added without a default and hold NULL in every existing row,
                    // unlike the Over columns of the 17 and 18 steps, which copy the base default.
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN EnableArcFitting BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN EnableArcFittingOver BOOLEAN;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN IsSpiralVase BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN IsSpiralVaseOver BOOLEAN;";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 20";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 20;
            }
            catch (Exception)
            {
                // Any exception rolls back every statement, including the user_version write, so
                // the stored version and the ref version both stay at 19.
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

                // Same four columns on the Profiles table. A missing table still advances the
                // version to 20.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN EnableArcFitting BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN EnableArcFittingOver BOOLEAN;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN IsSpiralVase BOOLEAN DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN IsSpiralVaseOver BOOLEAN;";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 20";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 20;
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
