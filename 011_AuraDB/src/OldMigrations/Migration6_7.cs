/*
 * Moves the database to user_version 7 by adding PostprocessorType and its nullable
 * PostprocessorTypeOver to Printer when that table exists, in one transaction that returns false
 * and leaves version unchanged on any failure.
 */
using Microsoft.Data.Sqlite;

using System;

using static Aura.DB.OldMigrations.OldDbHelper;

namespace Aura.DB.OldMigrations
{
	public class Migration6_7
	{
		public static bool Up(ref int version, SqliteCommand command)
		{

			SqliteTransaction transaction = command.Connection.BeginTransaction();
			command.Transaction = transaction;
			try
			{
				command.CommandText = "PRAGMA foreign_keys = OFF;";
				command.ExecuteNonQuery();
				//! Миграция таблицы принтеров
				if (CheckExistTable("Printer", command))
				{
					// SQLite requires a non-NULL default when adding a NOT NULL column, so
					// existing printers get 0; if the column already exists this throws and
					// everything rolls back.
					command.CommandText = "ALTER TABLE Printer ADD COLUMN PostprocessorType INTEGER NOT NULL DEFAULT '0';" ;
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Printer ADD COLUMN PostprocessorTypeOver INTEGER;";
					command.ExecuteNonQuery();
				}


				command.CommandText = "PRAGMA foreign_keys = ON;";
				command.ExecuteNonQuery();
				command.CommandText = "PRAGMA user_version = 7";
				command.ExecuteNonQuery();
				transaction.Commit();
				version = 7;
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
