/*
 * Moves a database from schema version 22 to 23 by adding nine setting columns, each with a
 * companion column whose name ends in Over, all inside one transaction. Up works on a table named
 * Profile and UpNew on a table named Profiles; apart from the table name they run the same steps
 * in the same order. Each column is added only when OldDbHelper reports it missing, so a database
 * that already has some or all of them still migrates. On success the stored user_version and the
 * caller's version both become 23. If anything inside the try fails, the transaction is rolled
 * back and false is returned with version unchanged.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;

namespace Aura.DB.OldMigrations
{
    public class Migration22_23
    {
        /// <summary>
        /// Migrates the Profile table and returns true on success. The command's connection must
        /// already be open with no active transaction. BeginTransaction runs before the try block,
        /// so anything it throws reaches the caller instead of becoming a false return. Example:
        /// called with version 22 on a database without Profile, no column is added, user_version
        /// becomes 23 and version is set to 23.
        /// </summary>
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            // Microsoft.Data.Sqlite will not execute a command on a connection with a pending
            // transaction unless the command is enlisted in it, so this assignment must come
            // before every ExecuteNonQuery below.
            command.Transaction = transaction;

            try
            {
                // Foreign key enforcement is turned off ahead of the column additions and turned
                // back on below, before the version is written.
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // When the Profile table is absent the whole block is skipped and the method still
                // records version 23, so such a database migrates with no schema change.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // Each check-then-add pair stands alone: an existing column is left as it is
                    // and only missing ones are added. Repeating the migration on an already
                    // updated schema therefore avoids the duplicate-column error that SQLite
                    // raises for ADD COLUMN.
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "InsetXFCalcOrder", command))
                    {
                        // SQLite gives rows that existed before ADD COLUMN the DEFAULT value. The
                        // quoted '0' becomes the integer 0 through the column's INTEGER affinity,
                        // so old profiles read 0 here.
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN InsetXFCalcOrder INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "InsetXFCalcOrderOver", command))
                    {
                        // Unlike the BOOLEAN and REAL Over columns below, this one has a default,
                        // so existing rows read 0 instead of NULL.
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN InsetXFCalcOrderOver INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "MustGenerateFiberPerimeters", command))
                    {
                        // SQLite has no boolean storage class; a BOOLEAN column gets NUMERIC
                        // affinity and its '0' default is stored as the number 0.
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN MustGenerateFiberPerimeters BOOLEAN DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                    if (!OldDbHelper.CheckExistTableColumn("Profile", "MustGenerateFiberPerimetersOver", command))
                    {
                        // An Over column without a DEFAULT, such as this one, is NULL in every row
                        // that existed before the migration.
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
                        // With REAL affinity the '0' default is read back as 0.0 for existing
                        // profiles.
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
                        // Like InsetXFCalcOrderOver, this Over column defaults to 0 rather than
                        // NULL.
                        command.CommandText = "ALTER TABLE Profile ADD COLUMN Inset0PrintOrderOver INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                }

                // Reached only if every statement above succeeded; enforcement is restored before
                // the version is recorded.
                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                // user_version is written inside the same transaction, so a rollback leaves the
                // stored version at its previous value and in step with the schema.
                command.CommandText = "PRAGMA user_version = 23";
                command.ExecuteNonQuery();

                transaction.Commit();

                // version is assigned only after Commit returns, so the caller's value changes
                // only once the migration is committed.
                version = 23;
            }
            catch (Exception ex)
            {
                // A failure such as an ALTER error undoes every column added so far and leaves the
                // schema as it was. The exception is not rethrown, so the caller sees only false.
                transaction.Rollback();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same sequence as Up against the Profiles table instead of Profile; the column
        /// names, types and defaults match Up one for one.
        /// </summary>
        public static bool UpNew(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;

            try
            {
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Only the table name differs from Up; an absent Profiles table still yields
                // version 23.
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
                        // As in Up, this Over column gets DEFAULT '0', so old rows read 0 here
                        // while the BOOLEAN and REAL Over columns read NULL.
                        command.CommandText = "ALTER TABLE Profiles ADD COLUMN Inset0PrintOrderOver INTEGER DEFAULT '0';";
                        command.ExecuteNonQuery();
                    }
                }

                command.CommandText = "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = "PRAGMA user_version = 23";
                command.ExecuteNonQuery();

                transaction.Commit();

                version = 23;
            }
            catch (Exception ex)
            {
                // Rollback discards any Profiles columns already added in this call.
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}
