/*
 * Upgrades schema version 14 to 15 by replacing one combined top/bottom layer count with separate
 * top and bottom counts in Profile and MaskRule. Each table that exists gets four new integer
 * columns: top, bottom and an Over column for each, all NOT NULL with default 3. The new columns
 * are then filled from the existing combined columns. Everything, including the user_version bump,
 * runs in one transaction that commits or rolls back as a whole.
 */
using Aura.DB;
using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    class Migration14_15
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
                    // Unlike the previous steps, the Over columns here are also NOT NULL with
                    // default 3, so they never read NULL after this step.
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillSTopLayerCount " +
                                          "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillSTopLayerCountOver " +
                                          "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillSBottomLayerCount " +
                                          "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillSBottomLayerCountOver " +
                                          "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    // Copies the combined count into both the top and the bottom count. For
                    // example, InfillSBottomTopLayerCount 5 gives InfillSTopLayerCount 5 and
                    // InfillSBottomLayerCount 5. A NULL combined value leaves the default 3. These
                    // statements require the InfillSBottomTopLayerCount and
                    // InfillSBottomTopLayerCountOver columns to exist; otherwise they throw and
                    // the whole step rolls back.
                    command.CommandText = @"UPDATE Profile SET InfillSTopLayerCount = InfillSBottomTopLayerCount WHERE InfillSBottomTopLayerCount IS NOT NULL;
                                            UPDATE Profile SET InfillSTopLayerCountOver = InfillSBottomTopLayerCountOver WHERE InfillSBottomTopLayerCountOver IS NOT NULL;
                                            UPDATE Profile SET InfillSBottomLayerCount = InfillSBottomTopLayerCount WHERE InfillSBottomTopLayerCount IS NOT NULL;
                                            UPDATE Profile SET InfillSBottomLayerCountOver = InfillSBottomTopLayerCountOver WHERE InfillSBottomTopLayerCountOver IS NOT NULL;";
                    command.ExecuteNonQuery();
                }

                // MaskRule receives the same four columns and the same copy from its own combined
                // columns.
                if (OldDbHelper.CheckExistTable("MaskRule", command))
                {
                    command.CommandText = "ALTER TABLE MaskRule ADD COLUMN InfillSTopLayerCount " +
                                         "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE MaskRule ADD COLUMN InfillSTopLayerCountOver " +
                                          "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE MaskRule ADD COLUMN InfillSBottomLayerCount " +
                                          "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE MaskRule ADD COLUMN InfillSBottomLayerCountOver " +
                                          "INTEGER NOT NULL DEFAULT '3';";
                    command.ExecuteNonQuery();

                    command.CommandText = @"UPDATE MaskRule SET InfillSTopLayerCount = InfillSBottomTopLayerCount WHERE InfillSBottomTopLayerCount IS NOT NULL;
                                            UPDATE MaskRule SET InfillSTopLayerCountOver = InfillSBottomTopLayerCountOver WHERE InfillSBottomTopLayerCountOver IS NOT NULL;
                                            UPDATE MaskRule SET InfillSBottomLayerCount = InfillSBottomTopLayerCount WHERE InfillSBottomTopLayerCount IS NOT NULL;
                                            UPDATE MaskRule SET InfillSBottomLayerCountOver = InfillSBottomTopLayerCountOver WHERE InfillSBottomTopLayerCountOver IS NOT NULL;";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();


                command.CommandText = "PRAGMA user_version = 15";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 15;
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
