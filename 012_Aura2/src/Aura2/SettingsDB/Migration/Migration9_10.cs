/*
 * Upgrades the settings database schema from version 9 to 10 inside one transaction on the
 * caller's command. It adds a filament density column, may rebuild TOOLCHANGE, adds toolchange
 * columns, creates METALDIECASTING and resets a preset field. The statements run in order on the
 * same command, each one replacing CommandText. On success version becomes 10 and the method
 * returns true; an exception rolls everything back and returns false.
 */
using Aura2.SettingsDB.Factory;
using System;
using System.Data.SQLite;

namespace Aura2.SettingsDB.Migration;

public class Migration9_10
{
    public static bool Up(ref int version, SQLiteCommand command)
    {
        // Binding the command to one transaction makes the migration all-or-nothing: a failure in
        // any later statement also undoes the earlier ALTERs and the table rebuild.
        var transaction = command.Connection.BeginTransaction();
        command.Transaction = transaction;

        try
        {
            // SQLite only allows a NOT NULL column to be added when a non-null default is given,
            // and existing rows receive '1.3'.
            command.CommandText = @"
                ALTER TABLE PresetProcessorSettings
                ADD COLUMN FilamentDensity TEXT NOT NULL DEFAULT '1.3';
            ";
            command.ExecuteNonQuery();

            // The rebuild runs only when ConnectionStringChecker.Contains reports false for
            // FilamentDensity against the connection string. The later guards pass the command
            // instead.
            if (!ConnectionStringChecker.Contains("FilamentDensity", command.Connection.ConnectionString))
            {
                command.CommandText = @"
                    CREATE TABLE TOOLCHANGE_TEMP (
                        ID TEXT PRIMARY KEY NOT NULL,
                        Name TEXT NOT NULL,
                        AdditionalComment TEXT,
                        UseStockToolChange INTEGER NOT NULL,
                        ToolChangeType INTEGER NOT NULL,
                        MaterialCodes TEXT,
                        ServiceSettings TEXT,
                        SettingsJson TEXT NOT NULL,
                        SlicingDecemation INTEGER NOT NULL DEFAULT 5,
                        PrewipeSeamsOnInfill INTEGER NOT NULL DEFAULT 0,
                        ExperimentalSettings TEXT
                    );
                ";
                command.ExecuteNonQuery();

                // Only these eight columns are copied. In each copied row SlicingDecemation takes
                // 5, PrewipeSeamsOnInfill takes 0 and ExperimentalSettings stays null.
                command.CommandText = @"
                    INSERT INTO TOOLCHANGE_TEMP (
                        ID, Name, AdditionalComment, UseStockToolChange, ToolChangeType, MaterialCodes, ServiceSettings, SettingsJson
                    )
                    SELECT
                        ID, Name, AdditionalComment, UseStockToolChange, ToolChangeType, MaterialCodes, ServiceSettings, SettingsJson
                    FROM TOOLCHANGE
                ";
                command.ExecuteNonQuery();

                // Dropping the old table and renaming the copy is how SQLite changes a table's
                // column layout, because its ALTER TABLE cannot redefine existing columns.
                command.CommandText = @"
                    DROP TABLE TOOLCHANGE
                ";
                command.ExecuteNonQuery();

                command.CommandText = @"
                    ALTER TABLE TOOLCHANGE_TEMP RENAME TO TOOLCHANGE
                ";
                command.ExecuteNonQuery();

                command.CommandText = @"
                    PRAGMA foreign_key_check;
                ";
                command.ExecuteNonQuery();
            }

            // These guards skip the ALTER when the column is already present, e.g. after the
            // rebuild above; they read through this transaction, so they see that rebuild.
            if (!ConnectionStringChecker.Contains("SlicingDecemation", command))
            {
                command.CommandText = @"
                    ALTER TABLE Toolchange ADD COLUMN SlicingDecemation INTEGER NOT NULL DEFAULT 5;
                ";
                command.ExecuteNonQuery();
            }

            if (!ConnectionStringChecker.Contains("PrewipeSeamsOnInfill", command))
            {
                command.CommandText = @"
                    ALTER TABLE Toolchange ADD COLUMN PrewipeSeamsOnInfill INTEGER NOT NULL DEFAULT 0;
                ";
                command.ExecuteNonQuery();
            }

            // Without IF NOT EXISTS, this statement fails when METALDIECASTING already exists.
            // That sends control to the catch and rolls back every earlier step.
            command.CommandText = @"
                CREATE TABLE METALDIECASTING (
                    ID TEXT PRIMARY KEY NOT NULL,
                    Name TEXT UNIQUE NOT NULL,
                    AdditionalComment TEXT,
                    MaterialCode TEXT NOT NULL,
                    MetalDieCastingTypeValue TEXT NOT NULL,
                    MetalDieCastingOrderValue TEXT NOT NULL,
                    WallWidth TEXT NOT NULL, 
                    TopWallThickness TEXT NOT NULL,
                    HeightToTopWall TEXT NOT NULL,
                    BaseWallThickness TEXT NOT NULL,
                    ContourOffsetCoefficient TEXT NOT NULL,
                    Density TEXT NOT NULL,
                    AdditionalCastingLayers INTEGER NOT NULL,
                    CoolingLayers INTEGER NOT NULL,
                    ParentMaterialCode INT NOT NULL,
                    FOREIGN KEY (MaterialCode) REFERENCES PLASTICS(MaterialCode),
                    FOREIGN KEY (ParentMaterialCode) REFERENCES PLASTICS(MaterialCode)
            );
            ";
            command.ExecuteNonQuery();

            // SQLite matches table names without regard to case, so Toolchange here is the
            // TOOLCHANGE table. These ALTERs have no guard, so a column that is already present
            // makes the statement fail and the whole migration roll back.
            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN MetalDieCastingCode INT NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN PreExtrusionDepth TEXT NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN PreExtrusionTemperature INTEGER NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN PreExtrusionFeedrate TEXT NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN PreExtrusionCooldown INTEGER NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN PreExtrusionDryTime TEXT NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN DecompressionTime TEXT NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            command.CommandText = @"
                ALTER TABLE Toolchange
                ADD COLUMN PreSqueezeTime TEXT NOT NULL DEFAULT 0;
            ";
            command.ExecuteNonQuery();

            // There is no WHERE clause, so every preset row gets ToolChangeType '1'.
            command.CommandText = @"
                UPDATE PRESETPROCESSORSETTINGS SET ToolChangeType = '1'
            ";
            command.ExecuteNonQuery();

            // version is assigned only after every statement has run, just before the commit.
            version = 10;
            transaction.Commit();
        }
        catch (Exception)
        {
            // The rollback undoes everything since BeginTransaction. The exception itself is
            // discarded, and the caller only sees false.
            transaction.Rollback();
            return false;
        }

        return true;
    }
}
