/*
 * Adds an EditionPackage integer column, not null with default 4, to each of the Profile,
 * Composite, Plastic and Printer tables that exist. It then sets user_version 3, all in one
 * transaction.
 */
using Aura.DB;
using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Migration2_3
    {
        public static bool Up(ref int version, SqliteCommand command)
        {
            SqliteTransaction transaction = command.Connection.BeginTransaction();
            command.Transaction = transaction;
            try
            {
                command.CommandText = $"PRAGMA foreign_keys = OFF;";
                command.ExecuteNonQuery();

                // Missing tables are skipped. There is no column check, so if a table already has
                // EditionPackage the ALTER throws and the whole migration rolls back.
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    // The default is written as the text '4'; INTEGER affinity stores it as the
                    // integer 4 in existing rows.
                    command.CommandText = $"ALTER TABLE Profile ADD COLUMN EditionPackage INTEGER NOT NULL DEFAULT '4';";
                    command.ExecuteNonQuery();
                }

                if (OldDbHelper.CheckExistTable("Composite", command))
                {
                    command.CommandText = $"ALTER TABLE Composite ADD COLUMN EditionPackage INTEGER NOT NULL DEFAULT '4';";
                    command.ExecuteNonQuery();
                }

                if (OldDbHelper.CheckExistTable("Plastic", command))
                {
                    command.CommandText = $"ALTER TABLE Plastic ADD COLUMN EditionPackage INTEGER NOT NULL DEFAULT '4';";
                    command.ExecuteNonQuery();
                }

                if (OldDbHelper.CheckExistTable("Printer", command))
                {
                    command.CommandText = $"ALTER TABLE Printer ADD COLUMN EditionPackage INTEGER NOT NULL DEFAULT '4';";
                    command.ExecuteNonQuery();
                }

                command.CommandText = $"PRAGMA foreign_keys = ON;";
                command.ExecuteNonQuery();

                command.CommandText = $"PRAGMA user_version = 3";
                command.ExecuteNonQuery();

                transaction.Commit();
                version = 3;
            }
            catch (Exception ex)
            {
                // Undoes any tables already altered, so either every existing table gets the
                // column or none does, and version stays as passed in.
                transaction.Rollback();
                return false;
            }

            return true;
        }
    }
}
