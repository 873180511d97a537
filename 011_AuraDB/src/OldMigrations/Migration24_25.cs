/*
 * Moves a database from schema version 24 to 25 by adding four REAL ratio columns, two of them
 * Over columns, all defaulting to 0.25. Up alters a table named Profile and UpNew one named
 * Profiles; the rest of the sequence is shared. The version becomes 25 only after the transaction
 * commits.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;

namespace Aura.DB.OldMigrations
{
    public class Migration24_25
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // These additions have no existence check. If any of the four columns is
                    // already present, SQLite raises a duplicate-column error, the catch rolls
                    // back the earlier additions and the method returns false with version still
                    // 24.
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillExtendIntoPerimeterRatioPlasticSolid REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                    // The Over columns also default to 0.25, so after migration an existing
                    // profile reads 0.25 in all four columns rather than NULL.
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillExtendIntoPerimeterRatioPlasticSolidOver REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillExtendIntoPerimeterRatioPlasticCellular REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profile ADD COLUMN InfillExtendIntoPerimeterRatioPlasticCellularOver REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                // If the Profile table is missing, nothing is added and the version is still set
                // to 25.
                command.CommandText = "PRAGMA user_version = 25";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 25;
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

                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    // These are the same four unchecked additions as in Up, applied to Profiles; a
                    // rerun on a database that already has them ends in rollback and false.
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN InfillExtendIntoPerimeterRatioPlasticSolid REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN InfillExtendIntoPerimeterRatioPlasticSolidOver REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN InfillExtendIntoPerimeterRatioPlasticCellular REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE Profiles ADD COLUMN InfillExtendIntoPerimeterRatioPlasticCellularOver REAL DEFAULT 0.25;";
                    command.ExecuteNonQuery();
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 25";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 25;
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
