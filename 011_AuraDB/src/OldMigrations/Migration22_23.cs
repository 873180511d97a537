/*
 * Adds a fixed set of settings columns to an SQLite profile table and stamps the schema as version
 * 23. Up works on a table named Profile and UpNew on one named Profiles; otherwise the two methods
 * run the same steps in the same order. Each runs inside one transaction on the command's
 * connection. Every column is added only when OldDbHelper reports it missing, then user_version is
 * written and the transaction committed, and only after that is the caller's version set to 23.
 * Any exception rolls the whole transaction back, leaves version untouched and returns false.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    /// <summary>
    /// Holds no state: both methods are static and work through the single SqliteCommand the caller
    /// passes in, rewriting its CommandText and Transaction as they go.
    /// </summary>
    public class Migration22_23
    {
        /// <summary>
        /// Expects command.Connection to be open and not already inside a transaction, because
        /// BeginTransaction is called on it directly. Returns true with version set to 23 after a
        /// commit. Returns false with version unchanged when any step throws.
        /// </summary>
        public static bool Up(ref int version, SqliteCommand command)
        {
            //(20200607) :Add new Profile columns
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            // Microsoft.Data.Sqlite requires a command run on a connection with an open
            // transaction to carry that same transaction. Without this assignment the first
            // ExecuteNonQuery would throw, and the catch block would report failure.
            command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // When the table is absent, no column is added. The method still goes on to set
                // user_version to 23 and return true, so a database without this table is treated
                // as migrated.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // Each column has its own existence check. Rerunning the migration on a partly
                    // upgraded table therefore adds only the columns still missing, instead of
                    // failing on a duplicate column name. Columns added with a DEFAULT take that
                    // value in every existing row.
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "InsetXFCalcOrder", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN InsetXFCalcOrder INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }

                    if (!OldDbHelper.CheckExistTableColumn("Profile", "InsetXFCalcOrderOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN InsetXFCalcOrderOver INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }

                    if (!OldDbHelper.CheckExistTableColumn("Profile", "MustGenerateFiberPerimeters", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN MustGenerateFiberPerimeters BOOLEAN DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "MustGenerateFiberPerimetersOver", command))
                    {
                        // Settings come in pairs: a value column and a matching column with the
                        // Over suffix. Here the value column above has DEFAULT '0', but this Over
                        // column has no DEFAULT, so existing rows read NULL in
                        // MustGenerateFiberPerimetersOver. The BOOLEAN and REAL pairs that follow
                        // use the same pattern.
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN MustGenerateFiberPerimetersOver BOOLEAN;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "EnableArcFitting", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN EnableArcFitting BOOLEAN DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "EnableArcFittingOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN EnableArcFittingOver BOOLEAN;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "IsSpiralVase", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN IsSpiralVase BOOLEAN DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "IsSpiralVaseOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN IsSpiralVaseOver BOOLEAN;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLExtrusionMultP", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLExtrusionMultP REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLExtrusionMultPOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLExtrusionMultPOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLEWCoeff", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLEWCoeff REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLEWCoeffOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLEWCoeffOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLThickness", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLThickness REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLThicknessOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLThicknessOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLSpeedCoeff", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLSpeedCoeff REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "FiberFLSpeedCoeffOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN FiberFLSpeedCoeffOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "Inset0PrintOrder", command))
                    {
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN Inset0PrintOrder INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "Inset0PrintOrderOver", command))
                    {
                        // Unlike the BOOLEAN and REAL Over columns, InsetXFCalcOrderOver and this
                        // Inset0PrintOrderOver column are given DEFAULT '0'. Existing rows
                        // therefore hold 0 in them rather than NULL.
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN Inset0PrintOrderOver INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                }

                // Re-enables foreign key enforcement only on the success path; the catch block
                // does not issue this statement.
                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                // user_version is a header field that SQLite keeps for the application. Because it
                // is written inside the same transaction, a rollback leaves the stored version at
                // its previous value together with the columns.
                command.CommandText = "PRAGMA user_version = 23";
                command.ExecuteNonQuery();

                // Commit comes before version is assigned. The caller's counter moves to 23 only
                // once the new columns and the new user_version are committed.
                transaction.Commit();
                version = 23;
            }
            catch (Exception)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same steps as Up, but against the table Profiles. A database that holds only
        /// Profile is stamped version 23 by this method without any column being added; the reverse
        /// holds for Up.
        /// </summary>
        public static bool UpNew(ref int version, SqliteCommand command)
        {
            //(20200607) :Add new Profile columns
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Existence is checked under the name Profiles. The column checks and ALTER
                // statements below must use the same name, or a check would pass for one table
                // while the add runs on another.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "InsetXFCalcOrder", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN InsetXFCalcOrder INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }

                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "InsetXFCalcOrderOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN InsetXFCalcOrderOver INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }

                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "MustGenerateFiberPerimeters", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN MustGenerateFiberPerimeters BOOLEAN DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "MustGenerateFiberPerimetersOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN MustGenerateFiberPerimetersOver BOOLEAN;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "EnableArcFitting", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableArcFitting BOOLEAN DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "EnableArcFittingOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN EnableArcFittingOver BOOLEAN;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "IsSpiralVase", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN IsSpiralVase BOOLEAN DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "IsSpiralVaseOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN IsSpiralVaseOver BOOLEAN;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLExtrusionMultP", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLExtrusionMultP REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLExtrusionMultPOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLExtrusionMultPOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLEWCoeff", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLEWCoeff REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLEWCoeffOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLEWCoeffOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLThickness", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLThickness REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLThicknessOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLThicknessOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLSpeedCoeff", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLSpeedCoeff REAL DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "FiberFLSpeedCoeffOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN FiberFLSpeedCoeffOver REAL;";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "Inset0PrintOrder", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN Inset0PrintOrder INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profiles", "Inset0PrintOrderOver", command))
                    {
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN Inset0PrintOrderOver INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 23";
                command.ExecuteNonQuery();

                transaction.Commit();
                // version is passed by ref, so this assignment is how the caller learns the new
                // schema number. It stays unchanged on the false path.
                version = 23;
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
