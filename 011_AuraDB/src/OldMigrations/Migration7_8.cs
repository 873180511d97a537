/*
 * Moves the database to user_version 8 by creating one new empty table, with no data copied:
 * ProjectInfo when EntityWithLayupData exists, or RecentProject when it does not but Session does.
 * Failures use the same single transaction, with a rollback and a false result.
 */
using Microsoft.Data.Sqlite;

using System;

using static Aura.DB.OldMigrations.OldDbHelper;

namespace Aura.DB.OldMigrations
{
	public class Migration7_8
	{
		public static bool Up(ref int version, SqliteCommand command)
		{

			SqliteTransaction transaction = command.Connection.BeginTransaction();
			command.Transaction = transaction;
			try
			{
				command.CommandText = "PRAGMA foreign_keys = OFF;";
				command.ExecuteNonQuery();
				//! Миграция таблицы Информации о проекте
				if (CheckExistTable("EntityWithLayupData", command))
				{
					// IsBelmetoApproved has no default, so every insert into ProjectInfo must
					// supply it.
					command.CommandText = "CREATE TABLE ProjectInfo(" +
						"    ProjectName TEXT NOT NULL DEFAULT ''," +
						"    Thumbnail56 TEXT NOT NULL DEFAULT ''," +
						"    Thumbnail80 TEXT NOT NULL DEFAULT ''," +
						"    Thumbnail256 TEXT NOT NULL DEFAULT ''," +
						"    Description TEXT NOT NULL DEFAULT ''," +
						"    IsBelmetoApproved BOOLEAN NOT NULL," +
						"    GUID TEXT PRIMARY KEY NOT NULL); ";
					command.ExecuteNonQuery();

				}
				// Negating the first check keeps the two branches exclusive, since the first
				// branch does not create EntityWithLayupData; with neither table present nothing
				// is created, but the version still advances.
				if (!CheckExistTable("EntityWithLayupData", command) && CheckExistTable("Session", command))
				{
					command.CommandText = "CREATE TABLE RecentProject(" +
						"    Date TEXT NOT NULL," +
						"    Path TEXT NOT NULL," +
						"    GUID TEXT PRIMARY KEY NOT NULL); ";
					command.ExecuteNonQuery();

				}

				command.CommandText = "PRAGMA foreign_keys = ON;";
				command.ExecuteNonQuery();
				command.CommandText = "PRAGMA user_version = 8";
				command.ExecuteNonQuery();
				transaction.Commit();
				version = 8;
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
