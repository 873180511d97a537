/*
 * Adds micro-infill extension, lateral grid, triangle, honeycomb, octahedral and cuboidal cell
 * settings to the profile table and sets user_version 30 in one transaction. As in the previous
 * step, Up works on the table named Profile and UpNew on Profiles. The column work is skipped when
 * that table does not exist. Every value column is declared REAL NOT NULL with a default, and each
 * has a nullable Over partner with none.
 */
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration29_30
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
                    // SQLite refuses ADD COLUMN with NOT NULL unless a non-null default is given,
                    // so every NOT NULL entry here must keep its default. Existing rows take that
                    // default, here 0.0.
                    AddColumnIfMissing(command, tableName, "InfillPMicroInfillExtendIntoPerimeterRatio", "REAL NOT NULL", "0.0");
                    AddColumnIfMissing(command, tableName, "InfillPMicroInfillExtendIntoPerimeterRatioOver", "REAL", null);

                    AddColumnIfMissing(command, tableName, "InfillPLateralGridAngle1Degree", "REAL NOT NULL", "-45.0");
                    AddColumnIfMissing(command, tableName, "InfillPLateralGridAngle1DegreeOver", "REAL", null);
                    AddColumnIfMissing(command, tableName, "InfillPLateralGridAngle2Degree", "REAL NOT NULL", "45.0");
                    AddColumnIfMissing(command, tableName, "InfillPLateralGridAngle2DegreeOver", "REAL", null);
                    AddColumnIfMissing(command, tableName, "InfillPLateralTrianglesSideAngleDegree", "REAL NOT NULL", "30.0");
                    AddColumnIfMissing(command, tableName, "InfillPLateralTrianglesSideAngleDegreeOver", "REAL", null);
                    AddColumnIfMissing(command, tableName, "InfillPLateralHoneycombOverhangAngleDegree", "REAL NOT NULL", "60.0");
                    AddColumnIfMissing(command, tableName, "InfillPLateralHoneycombOverhangAngleDegreeOver", "REAL", null);

                    // The default is inlined exactly as written and unquoted, so the column
                    // default becomes the literal 35.26438968.
                    AddColumnIfMissing(command, tableName, "InfillPOctahedralCellsSideAngleDegree", "REAL NOT NULL", "35.26438968");
                    AddColumnIfMissing(command, tableName, "InfillPOctahedralCellsSideAngleDegreeOver", "REAL", null);
                    AddColumnIfMissing(command, tableName, "InfillPOctahedralCellsMinLayerOverlapPercent", "REAL NOT NULL", "60.0");
                    AddColumnIfMissing(command, tableName, "InfillPOctahedralCellsMinLayerOverlapPercentOver", "REAL", null);

                    AddColumnIfMissing(command, tableName, "InfillPCuboidalCellsHeightRatio", "REAL NOT NULL", "1.0");
                    AddColumnIfMissing(command, tableName, "InfillPCuboidalCellsHeightRatioOver", "REAL", null);
                }

                command.CommandText = $"PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = $"PRAGMA user_version = 30";
                command.ExecuteNonQuery();

                transaction.Commit();
                // Set only after Commit. The catch below discards the exception, so false is the
                // only signal of failure.
                version = 30;
            }
            catch (Exception)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }

        private static void AddColumnIfMissing(SqliteCommand command, string tableName, string columnName, string columnType, string defaultValue)
        {
            if (OldDbHelper.CheckExistTableColumn(tableName, columnName, command))
            {
                return;
            }

            // A null default yields no DEFAULT clause, so here it is only paired with the nullable
            // REAL type. columnType is spliced in whole, which is how NOT NULL reaches the
            // statement.
            var defaultClause = defaultValue == null ? string.Empty : $" DEFAULT {defaultValue}";
            command.CommandText = $"ALTER TABLE {tableName} ADD COLUMN {columnName} {columnType}{defaultClause};";
            command.ExecuteNonQuery();
        }
    }
}
