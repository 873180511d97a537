/*
 * Upgrades an old Aura SQLite database to the Aura3 version within one transaction, running the
 * project migration only when a ProjectInfo table exists. The settings helper runs its steps in a
 * fixed order, then removes legacy tables.
 */
using System;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Aura.DB.OldMigrations
{
    internal partial class Migration100
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            var transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                if (OldDbHelper.CheckExistTable("ProjectInfo", command))
                {
                    ApplyProjectMigration(command);
                }
                // Setting user_version inside the transaction means a failed migration keeps the
                // previous number.
                command.CommandText = $"PRAGMA user_version = {DbConsts.Aura3SqliteDbVersion};";
                command.ExecuteNonQuery();
                transaction.Commit();
                // The caller's version changes only after a successful commit.
                version = DbConsts.Aura3SqliteDbVersion;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"Migration to Aura3 DB version ({DbConsts.Aura3SqliteDbVersion}) FAILED: {ex.ToString()}");
                // On failure, the caller's version is left unchanged and false is returned.
                transaction.Rollback();
                return false;
            }
            return true;
        }

        static void ApplyAuraMigration(SqliteCommand command)
        {
            // Copying runs after the new schema is created and before the old tables are dropped.
            MigrateOldSettingsTables(command);
            ApplyInitAuraDbContextMigration(command);
            CopyOldSettingsTables(command);
            DropOldSettingsTables(command);
            // Each legacy table is dropped only if present.
            if (OldDbHelper.CheckExistTable("RecentProject", command))
            {
                command.CommandText = "DROP TABLE RecentProject;";
                command.ExecuteNonQuery();
            }
            if (OldDbHelper.CheckExistTable("SlotExtruderMaterial", command))
            {
                command.CommandText = "DROP TABLE SlotExtruderMaterial;";
                command.ExecuteNonQuery();
            }
            if (OldDbHelper.CheckExistTable("Session", command))
            {
                command.CommandText = "DROP TABLE Session;";
                command.ExecuteNonQuery();
            }
        }
    }
}
