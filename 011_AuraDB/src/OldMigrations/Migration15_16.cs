/*
 * Upgrades schema version 15 to 16. If an ExtruderC table exists, it adds NozzleCDiameter and
 * NozzleCDiameterOver. Both are nullable, and existing rows receive the default 0.7. The change
 * and the user_version bump share one transaction. On any exception it is rolled back and false is
 * returned with the ref version unchanged.
 */
using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    class Migration15_16
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction(); command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                if (OldDbHelper.CheckExistTable("ExtruderC", command))
                {
                    command.CommandText = "ALTER TABLE ExtruderC ADD COLUMN NozzleCDiameter " +
                                          "INTEGER REAL DEFAULT '0.7';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE ExtruderC ADD COLUMN NozzleCDiameterOver " +
                                          "INTEGER REAL DEFAULT '0.7';";
                    command.ExecuteNonQuery();

                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();


                command.CommandText = "PRAGMA user_version = 16";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 16;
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
