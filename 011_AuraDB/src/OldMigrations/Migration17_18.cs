/*
 * Moves a SQLite database from schema version 17 to 18. It resets out-of-range support fill values
 * in the profile table and adds twelve tree support columns, six base settings each paired with an
 * "Over" twin. Up works on a table named Profile and UpNew on one named Profiles; apart from that
 * name the two run the same statements in the same order. Each method runs everything in one
 * transaction on the command's connection and reports success through its return value. The ref
 * version moves to 18 only after the commit succeeds.
 */
using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    internal class Migration17_18
    {
        /// <summary>
        /// Expects command.Connection to be open with no transaction already begun on it.
        /// BeginTransaction sits before the try, so a failure there escapes to the caller instead
        /// of producing false.
        /// </summary>
        public static bool Up(ref int version, SqliteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            // Microsoft.Data.Sqlite requires a command run on a connection with an open
            // transaction to carry that transaction, so every ExecuteNonQuery below would throw
            // without this assignment.
            command.Transaction = transaction;
            try
            {
                command.CommandText =
                    "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // When the table is absent the column work is skipped, yet user_version is still
                // set to 18 and the method returns true, so a database without the table still
                // counts as migrated.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // Resets both the base and the Over fill type to 0 wherever they exceed 1: a
                    // stored 2 becomes 0, while 0 and 1 are kept.
                    command.CommandText =
                        "UPDATE Profile SET SupportFillType = 0 WHERE SupportFillType > 1;";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "UPDATE Profile SET SupportFillTypeOver = 0 WHERE SupportFillTypeOver > 1;";
                    command.ExecuteNonQuery();

                    // The interface fill types are reset more strictly: any value above 0 becomes
                    // 0. A stored 1 turns into 0 here, even though the same value survives in
                    // SupportFillType.
                    command.CommandText =
                        "UPDATE Profile SET SupportInterfaceFillType = 0 WHERE SupportInterfaceFillType > 0;";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "UPDATE Profile SET SupportInterfaceFillTypeOver = 0 WHERE SupportInterfaceFillTypeOver > 0;";
                    command.ExecuteNonQuery();

                    // ADD COLUMN gives existing rows the stated default, so every profile reads
                    // style 0, threshold 30, distance 5.0, diameter 2.0, angle 45.0 and diameter
                    // angle 5.0. If any of these columns already exists, the statement throws and
                    // the catch rolls back the updates above as well.
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN CurrentTreeSupportStyle INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN CurrentTreeSupportStyleOver INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportThresholdAngle INTEGER DEFAULT '30';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportThresholdAngleOver INTEGER DEFAULT '30';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchDistance REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchDistanceOver REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchDiameter REAL DEFAULT '2.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchDiameterOver REAL DEFAULT '2.0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchAngle REAL DEFAULT '45.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchAngleOver REAL DEFAULT '45.0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchDiameterAngle REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN TreeSupportBranchDiameterAngleOver REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                // user_version is written inside the same transaction, so the stored value reaches
                // 18 only if the commit succeeds. The ref version is assigned after Commit for the
                // same reason, so a failed run leaves the caller's counter unchanged.
                command.CommandText =
                    "PRAGMA user_version = 18";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 18;
            }
            catch
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Same steps as Up, aimed at a table named Profiles rather than Profile. Editing one
        /// column list without the other would leave the two table layouts with different columns
        /// at the same version 18.
        /// </summary>
        public static bool UpNew(ref int version, SqliteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText =
                    "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Here too, a missing Profiles table still ends with user_version 18, version 18
                // and true.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    command.CommandText =
                        "UPDATE Profiles SET SupportFillType = 0 WHERE SupportFillType > 1;";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "UPDATE Profiles SET SupportFillTypeOver = 0 WHERE SupportFillTypeOver > 1;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "UPDATE Profiles SET SupportInterfaceFillType = 0 WHERE SupportInterfaceFillType > 0;";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "UPDATE Profiles SET SupportInterfaceFillTypeOver = 0 WHERE SupportInterfaceFillTypeOver > 0;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN CurrentTreeSupportStyle INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN CurrentTreeSupportStyleOver INTEGER DEFAULT '0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportThresholdAngle INTEGER DEFAULT '30';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportThresholdAngleOver INTEGER DEFAULT '30';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchDistance REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchDistanceOver REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchDiameter REAL DEFAULT '2.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchDiameterOver REAL DEFAULT '2.0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchAngle REAL DEFAULT '45.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchAngleOver REAL DEFAULT '45.0';";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchDiameterAngle REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN TreeSupportBranchDiameterAngleOver REAL DEFAULT '5.0';";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 18";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 18;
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
