/*
 * Moves the database to user_version 9 by adding columns to up to four tables, Printer, Profile,
 * Plastic and Composite, each only if CheckExistTable reports it. Every new setting is a NOT NULL
 * column with a default plus a nullable twin suffixed Over, so existing rows get the default and a
 * NULL twin. All additions share one transaction, so a failure on any table, such as a column that
 * already exists, also undoes those already added to earlier tables and returns false.
 */
using Microsoft.Data.Sqlite;

using System;

using static Aura.DB.OldMigrations.OldDbHelper;

namespace Aura.DB.OldMigrations
{
	public class Migration8_9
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
					// Boolean columns get the default '0'; a BOOLEAN column has numeric affinity
					// in SQLite, so existing rows store 0.
					command.CommandText = "ALTER TABLE Printer ADD COLUMN UseRelativeExtrusionDistances BOOLEAN NOT NULL DEFAULT '0';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Printer ADD COLUMN UseRelativeExtrusionDistancesOver BOOLEAN;";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Printer ADD COLUMN HasHeatedChamber BOOLEAN NOT NULL DEFAULT '0';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Printer ADD COLUMN HasHeatedChamberOver BOOLEAN;";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Printer ADD COLUMN HeatedChamberIndex INTEGER NOT NULL DEFAULT '0';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Printer ADD COLUMN HeatedChamberIndexOver INTEGER;";
					command.ExecuteNonQuery();
					// Unlike the other new numeric columns, ChamberHeatupSpeed defaults to 1
					// rather than 0.
					command.CommandText = "ALTER TABLE Printer ADD COLUMN ChamberHeatupSpeed REAL NOT NULL DEFAULT '1';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Printer ADD COLUMN ChamberHeatupSpeedOver REAL;";
					command.ExecuteNonQuery();

				}
				//! Миграция таблицы профилей
				if (CheckExistTable("Profile", command))
				{
					command.CommandText = "ALTER TABLE Profile ADD COLUMN SupportExpansion REAL NOT NULL DEFAULT '0';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Profile ADD COLUMN SupportExpansionOver REAL;";
					command.ExecuteNonQuery();
					// Text columns default to the empty string so the NOT NULL rule holds for
					// existing profiles.
					command.CommandText = "ALTER TABLE Profile ADD COLUMN StartGCode TEXT NOT NULL DEFAULT '';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Profile ADD COLUMN StartGCodeOver TEXT;";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Profile ADD COLUMN EndGCode TEXT NOT NULL DEFAULT '';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Profile ADD COLUMN EndGCodeOver TEXT;";
					command.ExecuteNonQuery();
				}
				//! Миграция таблицы пластика
				if (CheckExistTable("Plastic", command))
				{
					// Plastic and Composite get the same chamber temperature pair with the same
					// default of 25.
					command.CommandText = "ALTER TABLE Plastic ADD COLUMN ChamberTemperature INTEGER NOT NULL DEFAULT '25';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Plastic ADD COLUMN ChamberTemperatureOver INTEGER;";
					command.ExecuteNonQuery();
				}
				//! Миграция таблицы Композита
				if (CheckExistTable("Composite", command))
				{
					command.CommandText = "ALTER TABLE Composite ADD COLUMN ChamberTemperature INTEGER NOT NULL DEFAULT '25';";
					command.ExecuteNonQuery();
					command.CommandText = "ALTER TABLE Composite ADD COLUMN ChamberTemperatureOver INTEGER;";
					command.ExecuteNonQuery();
				}


				command.CommandText = "PRAGMA foreign_keys = ON;";
				command.ExecuteNonQuery();
				command.CommandText = "PRAGMA user_version = 9";
				command.ExecuteNonQuery();
				transaction.Commit();
				// Set only after the commit; tables missing from this database are skipped, and
				// the stamp still moves to 9.
				version = 9;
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
