using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    /// <summary>
    /// Moves the schema from version 4 to 5 with the statements of the engine's settings-database
    /// step of the same name (Aura2.SettingsDB.Migration.Migration4_5). Each statement runs only
    /// when its table exists, so a database without those tables just reaches version 5.
    /// </summary>
    public class Migration4_5
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                Run(command, "ProfileSetting", "ALTER TABLE ProfileSetting ADD COLUMN default_setting BOOLEAN NOT NULL DEFAULT 0;");
                Run(command, "ListerSetting",
                    "ALTER TABLE ListerSetting ADD COLUMN ColumnNamesVisible varchar(1024);",
                    "ALTER TABLE ListerSetting ADD COLUMN ColumnNamesHidden varchar(1024);",
                    "ALTER TABLE ListerSetting ADD COLUMN ListColumnOrderer varchar(1024);",
                    "ALTER TABLE ListerSetting ADD COLUMN ListColumnWidths varchar(60);",
                    "ALTER TABLE ListerSetting ADD COLUMN ListAscending varchar(60);",
                    "ALTER TABLE ListerSetting ADD COLUMN ListSortBy varchar(60);");
                Run(command, "AppSettings",
                    "ALTER TABLE AppSettings ADD COLUMN AccessLogs varchar(1024);",
                    "ALTER TABLE AppSettings ADD COLUMN AccessLogsSorter varchar(60);");
                Run(command, "SlicedJobs",
                    "ALTER TABLE SlicedJobs ADD COLUMN POName varchar(512);",
                    "ALTER TABLE SlicedJobs ADD COLUMN POID varchar(512);",
                    "ALTER TABLE SlicedJobs ADD COLUMN ProductType varchar(512);",
                    "ALTER TABLE SlicedJobs ADD COLUMN ProductCode varchar(512);");
                Run(command, "UloadDefinition",
                    "CREATE TABLE if not exists [UnitAlignTemplate] ([id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [TemplateName] varchar(1024) NOT NULL DEFAULT '', [Description] nvarchar(1024) NULL, [IsDeleted] BOOLEAN NOT NULL DEFAULT 0, [TStamp] DATETIME NULL)",
                    "ALTER TABLE UloadDefinition ADD COLUMN PartialPerimeters BOOLEAN NOT NULL DEFAULT 0;");

                command.CommandText = "PRAGMA user_version = 5";
                command.ExecuteNonQuery();

                transaction.Commit();
                version = 5;
            }
            catch (Exception)
            {
                transaction.Rollback();
                return false;
            }

            return true;
        }

        private static void Run(SqliteCommand command, string tableName, params string[] statements)
        {
            if (!OldDbHelper.CheckExistTable(tableName, command))
                return;

            command.Parameters.Clear();
            foreach (var statement in statements)
            {
                command.CommandText = statement;
                command.ExecuteNonQuery();
            }
        }
    }
}
