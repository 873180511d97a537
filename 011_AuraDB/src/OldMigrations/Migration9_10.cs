/*
 * Upgrades a SQLite database from schema version 9 to 10 by adding the same eight tetragrid infill
 * columns to the MaskRule, LayupRule and Profile tables. The single Up method runs every statement
 * through the caller's command inside one transaction, so the added columns and the new
 * user_version are committed together or rolled back together. Table and column names come from
 * nameof, so renaming a Profile member changes the SQL emitted here. The MaskRule and LayupRule
 * block runs only when a table named EntityWithLayupData exists, and the Profile block only when a
 * Profile table exists.
 */
using Aura.Models.Entities;
// The legacy MaskRule and LayupRule settings (Aura2.SettingsDB.Settings) carry the same eight
// tetragrid members as Profile; only their names reach the SQL below.
using MaskRule = Aura.Models.Entities.Profile;
using LayupRule = Aura.Models.Entities.Profile;
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;

namespace Aura.DB.OldMigrations
{
  public class Migration9_10
  {
    /// <summary>
    /// Returns true and sets version to 10 on success; on any exception it rolls back, leaves
    /// version untouched and returns false instead of throwing.
    /// </summary>
    public static Boolean Up(ref int version, SqliteCommand command)
    {
      // The command must already have a connection; binding the transaction to it makes every
      // following ExecuteNonQuery part of the same unit of work.
      SqliteTransaction transaction = command.Connection.BeginTransaction();
      command.Transaction = transaction;
      try
      {
        command.CommandText = "PRAGMA foreign_keys = OFF;";
        command.ExecuteNonQuery();
        #region EntityWithLayupData
        // Both tables in this block are altered only when this table is present.
        if (OldDbHelper.CheckExistTable("EntityWithLayupData", command))
        {
          #region MaskRule
          // SQLite accepts ADD COLUMN with NOT NULL only if a non-null default is given; existing
          // rows receive that default. The quoted '30' is stored as the integer 30 because of the
          // column's INTEGER affinity.
          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridFillDensity)} INTEGER NOT NULL DEFAULT '30';";
          command.ExecuteNonQuery();

          // Each value column has a nullable companion ending in Over, which starts as NULL in
          // every existing row.
          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridFillDensityOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridFillAngle)} INTEGER NOT NULL DEFAULT '0';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridFillAngleOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridRibsAngle)} INTEGER NOT NULL DEFAULT '30';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridRibsAngleOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridSideAngle)} INTEGER NOT NULL DEFAULT '60';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(MaskRule)} ADD COLUMN {nameof(MaskRule.InfillFTetragridSideAngleOver)} INTEGER;";
          command.ExecuteNonQuery();
          #endregion MaskRule
          #region LayupRule
          // Same eight columns and defaults as the MaskRule block: density 30, fill angle 0, ribs
          // angle 30, side angle 60, and the Over columns nullable.
          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridFillDensity)} INTEGER NOT NULL DEFAULT '30';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridFillDensityOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridFillAngle)} INTEGER NOT NULL DEFAULT '0';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridFillAngleOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridRibsAngle)} INTEGER NOT NULL DEFAULT '30';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridRibsAngleOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridSideAngle)} INTEGER NOT NULL DEFAULT '60';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(LayupRule)} ADD COLUMN {nameof(LayupRule.InfillFTetragridSideAngleOver)} INTEGER;";
          command.ExecuteNonQuery();
          #endregion LayupRule
        }
        #endregion EntityWithLayupData
        #region EntityWithProfileData
        // If a column already exists, for example when this migration is run a second time, ALTER
        // TABLE throws and the whole transaction is rolled back.
        if (OldDbHelper.CheckExistTable(nameof(Profile), command))
        {
          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridFillDensity)} INTEGER NOT NULL DEFAULT '30';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridFillDensityOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridFillAngle)} INTEGER NOT NULL DEFAULT '0';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridFillAngleOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridRibsAngle)} INTEGER NOT NULL DEFAULT '30';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridRibsAngleOver)} INTEGER;";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridSideAngle)} INTEGER NOT NULL DEFAULT '60';";
          command.ExecuteNonQuery();

          command.CommandText = $"ALTER TABLE {nameof(Profile)} ADD COLUMN {nameof(Profile.InfillFTetragridSideAngleOver)} INTEGER;";
          command.ExecuteNonQuery();
        }
        #endregion EntityWithProfileData
        // Restores the setting that was switched off before the schema changes.
        command.CommandText = "PRAGMA foreign_keys = ON;";
        command.ExecuteNonQuery();
        //Change Version
        command.CommandText = "PRAGMA user_version = 10";
        command.ExecuteNonQuery();
        transaction.Commit();
        // Updated only after Commit succeeds, so the caller's version never moves ahead of the
        // file.
        version = 10;
      }
      catch (Exception)
      {
        // Rolls back every ALTER TABLE and the version change made so far.
        transaction.Rollback();
        return false;
      }
      return true;
    }
  }
}
