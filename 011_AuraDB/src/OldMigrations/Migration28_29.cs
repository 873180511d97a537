/*
 * Adds twelve micro-infill columns to the profile table and sets user_version 29 in one
 * transaction. Up targets the table named Profile and UpNew the one named Profiles. Apply skips
 * the column work when its table is absent but still stamps the version. Each setting comes as a
 * pair: a value column with a default and an Over column with none.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration28_29
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            return Apply(ref version, command, "Profile");
        }

        public static bool UpNew(ref int version, SqliteCommand command)
        {
            return Apply(ref version, command, "Profiles");
        }

        private static bool Apply(ref int version, SqliteCommand command, string tableName)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = $"PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                if (OldDbHelper.CheckExistTable(tableName, command))
                {
                    AddColumnIfMissing(command, tableName, "InfillPMicroFillPattern", "INTEGER", "0");
                    // No default is given here, so existing rows read NULL in this Over column.
                    AddColumnIfMissing(command, tableName, "InfillPMicroFillPatternOver", "INTEGER", null);
                    AddColumnIfMissing(command, tableName, "InfillPMicroExtrusionMultP", "REAL", "1.0");
                    AddColumnIfMissing(command, tableName, "InfillPMicroExtrusionMultPOver", "REAL", null);
                    AddColumnIfMissing(command, tableName, "InfillPMicroEWCoeff", "REAL", "1.0");
                    AddColumnIfMissing(command, tableName, "InfillPMicroEWCoeffOver", "REAL", null);
                    AddColumnIfMissing(command, tableName, "InfillPMicroSpeed", "INTEGER", "100");
                    AddColumnIfMissing(command, tableName, "InfillPMicroSpeedOver", "INTEGER", null);
                    AddColumnIfMissing(command, tableName, "InfillPMicroFillAngle", "REAL", "45.0");
                    AddColumnIfMissing(command, tableName, "InfillPMicroFillAngleOver", "REAL", null);
                    AddColumnIfMissing(command, tableName, "InfillPMicroInfillExtension", "REAL", "0.0");
                    AddColumnIfMissing(command, tableName, "InfillPMicroInfillExtensionOver", "REAL", null);
                }

                command.CommandText = $"PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = $"PRAGMA user_version = 29";
                command.ExecuteNonQuery();

                transaction.Commit();
                // Set only after Commit, so a failed run leaves the caller's version unchanged.
                version = 29;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes each add idempotent by checking the column first, so rerunning the migration on a
        /// partly migrated table adds only what is missing.
        /// </summary>
        private static void AddColumnIfMissing(SqliteCommand command, string tableName, string columnName, string columnType, string defaultValue)
        {
            if (OldDbHelper.CheckExistTableColumn(tableName, columnName, command))
            {
                return;
            }

            // With tableName Profile, the arguments (InfillPMicroSpeed, INTEGER, 100) build ALTER
            // TABLE Profile ADD COLUMN InfillPMicroSpeed INTEGER DEFAULT 100. A null default drops
            // the clause entirely. The value is spliced in unquoted, so it must already be a valid
            // SQL literal.
            var defaultClause = defaultValue == null ? string.Empty : $" DEFAULT {defaultValue}";
            command.CommandText = $"ALTER TABLE {tableName} ADD COLUMN {columnName} {columnType}{defaultClause};";
            command.ExecuteNonQuery();
        }
    }
}
