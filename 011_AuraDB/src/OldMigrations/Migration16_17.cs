/*
 * Upgrades schema version 15 or 16 to 17 by adding G-code settings around extruder changes. It
 * adds four nullable TEXT columns with a default, before/after and their Over partners. Two
 * variants differ only in the table they alter: Up alters Printer and is called from the Up chain;
 * UpNew alters Printers and is called from the UpNew chain. Both set user_version to 17 in the
 * same transaction as the column changes. Both roll back and return false on any exception.
 */
using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    class Migration16_17
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction(); command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // If Printer is absent, no columns are added, yet the version still becomes 17.
                if (OldDbHelper.CheckExistTable("Printer", command))
                {
                    command.CommandText = "ALTER TABLE Printer ADD COLUMN GCodeBeforeExtruderChange " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Printer ADD COLUMN GCodeBeforeExtruderChangeOver " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();

                    

                    command.CommandText = "ALTER TABLE Printer ADD COLUMN GCodeAfterExtruderChange " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();


                    command.CommandText = "ALTER TABLE Printer ADD COLUMN GCodeAfterExtruderChangeOver " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();

                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();


                command.CommandText = "PRAGMA user_version = 17";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 17;
            }
            catch
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }



        /// <summary>
        /// Identical to Up except that it alters the Printers table.
        /// </summary>
        public static bool UpNew(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction(); command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Checks for Printers, not Printer, so a database with only a Printer table gets
                // no columns here but still reaches version 17.
                if (OldDbHelper.CheckExistTable("Printers", command))
                {
                    command.CommandText = "ALTER TABLE Printers ADD COLUMN GCodeBeforeExtruderChange " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();

                    command.CommandText = "ALTER TABLE Printers ADD COLUMN GCodeBeforeExtruderChangeOver " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();

                    

                    command.CommandText = "ALTER TABLE Printers ADD COLUMN GCodeAfterExtruderChange " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();


                    command.CommandText = "ALTER TABLE Printers ADD COLUMN GCodeAfterExtruderChangeOver " +
                                          "TEXT DEFAULT '';";
                    command.ExecuteNonQuery();

                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();


                command.CommandText = "PRAGMA user_version = 17";
                command.ExecuteNonQuery();

                transaction.Commit();

                // Set only after the commit, so a rolled-back step leaves the caller's version as
                // it was.
                version = 17;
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
