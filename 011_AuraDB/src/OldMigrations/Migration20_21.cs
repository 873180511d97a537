using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration20_21
    {
        /// <summary>
        /// Requires command.Connection to be open with no active transaction. BeginTransaction is
        /// outside the try, so a failure there propagates instead of returning false.
        /// </summary>
        public static bool Up(ref int version, SqliteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText =
                    "PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Without a Profile table, none of the eight columns are added, yet the method
                // still commits version 21 and returns true.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // Base columns default to 0 while each Over column has no default, so an
                    // existing row holds 0 in FiberFLThickness and NULL in FiberFLThicknessOver.
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLExtrusionMultP REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLExtrusionMultPOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLEWCoeff REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLEWCoeffOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLThickness REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLThicknessOver REAL;";
                    command.ExecuteNonQuery();

                    // The ALTERs run one by one. If, say, FiberFLSpeedCoeff already exists, this
                    // statement throws and the rollback also removes the six columns added above.
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLSpeedCoeff REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profile ADD COLUMN FiberFLSpeedCoeffOver REAL;";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 21";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 21;
            }
            catch (Exception)
            {
                // Undoes every change made since BeginTransaction, including user_version, leaving
                // both the stored and the ref version at 20.
                transaction.Rollback();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Mirrors Up for a table named Profiles; the two column lists must match for both layouts
        /// to reach the same version 21.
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

                // A missing Profiles table skips the columns but still advances the version.
                if (OldDbHelper.CheckExistTable("Profiles", command))
                {
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLExtrusionMultP REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLExtrusionMultPOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLEWCoeff REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLEWCoeffOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLThickness REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLThicknessOver REAL;";
                    command.ExecuteNonQuery();

                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLSpeedCoeff REAL DEFAULT '0';";
                    command.ExecuteNonQuery();
                    command.CommandText =
                        "ALTER TABLE Profiles ADD COLUMN FiberFLSpeedCoeffOver REAL;";
                    command.ExecuteNonQuery();
                }

                command.CommandText =
                    "PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();
                command.CommandText =
                    "PRAGMA user_version = 21";
                command.ExecuteNonQuery();
                transaction.Commit();
                version = 21;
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
