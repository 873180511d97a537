/*
 * Moves a SQLite database to user_version 6 by collapsing two three-level table chains into single
 * rule tables: MaskDataLayerIndex, MaskData and MaskRule become one MaskRule, and
 * LayupDataLayerIndex, RegionData and LayupRule become one LayupRule. For each chain, a new table
 * is created and filled through a join of the old ones. The old rule table is then dropped and the
 * new one renamed into its place, after which the two parent tables are dropped. Every statement
 * runs on the one passed command inside one transaction, so the database ends either fully at 6 or
 * unchanged.
 */
using Microsoft.Data.Sqlite;

using System;

using static Aura.DB.OldMigrations.OldDbHelper;

namespace Aura.DB.OldMigrations
{
	public class Migration5_6
	{
		/// <summary>
		/// Returns true and sets version to 6 once the transaction commits, and returns false with
		/// version left as passed in when any statement throws. The command must already carry a
		/// connection, since the transaction is opened on command.Connection and every later
		/// statement reuses this same command object, overwriting CommandText each time.
		/// </summary>
		public static bool Up(ref int version, SqliteCommand command)
		{

			// Attaching the transaction to the command makes every ExecuteNonQuery below part of
			// it, including the drops and renames, which SQLite undoes on rollback like any other
			// change.
			SqliteTransaction transaction = command.Connection.BeginTransaction();
			command.Transaction = transaction;
			try
			{
				// Foreign keys are switched off before any table is rebuilt and switched back on
				// only after both chains are done.
				command.CommandText = "PRAGMA foreign_keys = OFF;";
				command.ExecuteNonQuery();
				//! Миграция таблицы масок
				if (CheckExistTable("EntityWithLayupData", command))
				{
					command.CommandText = "CREATE TABLE MaskRuleNew(" +
						"        LayerIndex          INTEGER," +
						"        Priority          INTEGER," +
						"        ModelName          TEXT," +
						"        ModelType          TEXT," +
						"        Model          TEXT," +
						"        MaskType INTEGER NOT NULL," +
						"        MaskTypeOver INTEGER," +
						"        InfillSBottomTopLayerCount INTEGER NOT NULL," +
						"        InfillSBottomTopLayerCountOver          INTEGER," +
						"        Inset0Count INTEGER NOT NULL," +
						"        Inset0CountOver                  INTEGER," +
						"        InsetXPCount INTEGER NOT NULL," +
						"        InsetXPCountOver                 INTEGER," +
						"        GenerateFiberPerimeters BOOLEAN NOT NULL," +
						"        GenerateFiberPerimetersOver      BOOLEAN," +
						"        InsetFOuterCount INTEGER NOT NULL," +
						"        InsetFOuterCountOver             INTEGER," +
						"        InsetFInnerCount INTEGER NOT NULL," +
						"        InsetFInnerCountOver             INTEGER," +
						"        InsetXPOuterWithFiberCount INTEGER NOT NULL," +
						"        InsetXPOuterWithFiberCountOver   INTEGER," +
						"        InsetXPInnerWithFiberCount INTEGER NOT NULL," +
						"        InsetXPInnerWithFiberCountOver   INTEGER," +
						"        GenerateFiberInfill BOOLEAN NOT NULL," +
						"        GenerateFiberInfillOver          BOOLEAN," +
						"        InfillFType INTEGER NOT NULL," +
						"        InfillFTypeOver                  INTEGER," +
						"        InfillFRhombicFillDensity INTEGER NOT NULL," +
						"        InfillFRhombicFillDensityOver    INTEGER," +
						"        InfillFRhombicFirstRibAngle INTEGER NOT NULL," +
						"        InfillFRhombicFirstRibAngleOver  INTEGER," +
						"        InfillFRhombicSecondRibAngle INTEGER NOT NULL," +
						"        InfillFRhombicSecondRibAngleOver INTEGER," +
						"        InfillFAnisogridFillDensity INTEGER NOT NULL," +
						"        InfillFAnisogridFillDensityOver  INTEGER," +
						"        InfillFAnisogridFillAngle INTEGER NOT NULL," +
						"        InfillFAnisogridFillAngleOver    INTEGER," +
						"        InfillFAnisogridRibsAngle INTEGER NOT NULL," +
						"        InfillFAnisogridRibsAngleOver    INTEGER," +
						"        InfillFIsogridFillDensity INTEGER NOT NULL," +
						"        InfillFIsogridFillDensityOver    INTEGER," +
						"        InfillFIsogridFillAngle INTEGER NOT NULL," +
						"        InfillFIsogridFillAngleOver      INTEGER," +
						"        InfillFSolidAngleList TEXT    NOT NULL," +
						"        InfillFSolidAngleListOver        TEXT," +
						"        InfillPCellularFillDensity INTEGER NOT NULL," +
						"        InfillPCellularFillDensityOver   INTEGER," +
						"        InfillPCellularFillType INTEGER NOT NULL," +
						"        InfillPCellularFillTypeOver      INTEGER," +
						"        InfillPCellularFillAngle REAL    NOT NULL," +
						"        InfillPCellularFillAngleOver     REAL," +
						"        InfillPCellularFillAngleStep REAL    NOT NULL," +
						"        InfillPCellularFillAngleStepOver REAL," +
						"        ParentGUID TEXT    NOT NULL," +
						"        GUID TEXT PRIMARY KEY NOT NULL," +
						"        FOREIGN KEY(ParentGUID) " +
						"            REFERENCES EntityWithLayupData(GUID)" +
						"        ); " ;
					// If a table named MaskRuleNew already exists, this CREATE throws and the
					// whole step rolls back. Because every NOT NULL setting column is filled from
					// MaskRule in the copy below, one old rule row holding NULL in any of them
					// makes the INSERT fail the same way, as does a layer-index row with a NULL
					// ParentGUID or a rule GUID reached twice through the joins.
					command.ExecuteNonQuery();

					//! Конвертация данных и сохранение в созданную таблицу
					command.CommandText = @"INSERT INTO MaskRuleNew (
						LayerIndex, Priority, ModelName, ModelType, Model,
						MaskType, MaskTypeOver,
						InfillSBottomTopLayerCount, InfillSBottomTopLayerCountOver,
						Inset0Count, Inset0CountOver, InsetXPCount, InsetXPCountOver,
						GenerateFiberPerimeters, GenerateFiberPerimetersOver,
						InsetFOuterCount, InsetFOuterCountOver, InsetFInnerCount, InsetFInnerCountOver,
						InsetXPOuterWithFiberCount, InsetXPOuterWithFiberCountOver,InsetXPInnerWithFiberCount, InsetXPInnerWithFiberCountOver,
						GenerateFiberInfill, GenerateFiberInfillOver,
						InfillFType, InfillFTypeOver, InfillFRhombicFillDensity, InfillFRhombicFillDensityOver,
						InfillFRhombicFirstRibAngle, InfillFRhombicFirstRibAngleOver,
						InfillFRhombicSecondRibAngle, InfillFRhombicSecondRibAngleOver,
						InfillFAnisogridFillDensity, InfillFAnisogridFillDensityOver,
						InfillFAnisogridFillAngle, InfillFAnisogridFillAngleOver,
						InfillFAnisogridRibsAngle, InfillFAnisogridRibsAngleOver,
						InfillFIsogridFillDensity, InfillFIsogridFillDensityOver,
						InfillFIsogridFillAngle, InfillFIsogridFillAngleOver,
						InfillFSolidAngleList, InfillFSolidAngleListOver,
						InfillPCellularFillDensity, InfillPCellularFillDensityOver,
						InfillPCellularFillType, InfillPCellularFillTypeOver,
						InfillPCellularFillAngle, InfillPCellularFillAngleOver,
						InfillPCellularFillAngleStep, InfillPCellularFillAngleStepOver,
						GUID, ParentGUID)
					SELECT MaskDataLayerIndex.LayerIndex, MaskData.Priority, MaskData.ModelName, MaskData.ModelType, MaskData.Model,
						MaskRule.MaskType, MaskRule.MaskTypeOver,
						MaskRule.InfillSBottomTopLayerCount, MaskRule.InfillSBottomTopLayerCountOver,
						MaskRule.Inset0Count, MaskRule.Inset0CountOver, MaskRule.InsetXPCount, MaskRule.InsetXPCountOver,
						MaskRule.GenerateFiberPerimeters, MaskRule.GenerateFiberPerimetersOver,
						MaskRule.InsetFOuterCount, MaskRule.InsetFOuterCountOver, MaskRule.InsetFInnerCount, MaskRule.InsetFInnerCountOver,
						MaskRule.InsetXPOuterWithFiberCount, MaskRule.InsetXPOuterWithFiberCountOver,MaskRule.InsetXPInnerWithFiberCount, MaskRule.InsetXPInnerWithFiberCountOver,
						MaskRule.GenerateFiberInfill, MaskRule.GenerateFiberInfillOver,
						MaskRule.InfillFType, MaskRule.InfillFTypeOver, MaskRule.InfillFRhombicFillDensity, MaskRule.InfillFRhombicFillDensityOver,
						MaskRule.InfillFRhombicFirstRibAngle, MaskRule.InfillFRhombicFirstRibAngleOver,
						MaskRule.InfillFRhombicSecondRibAngle, MaskRule.InfillFRhombicSecondRibAngleOver,
						MaskRule.InfillFAnisogridFillDensity, MaskRule.InfillFAnisogridFillDensityOver,
						MaskRule.InfillFAnisogridFillAngle, MaskRule.InfillFAnisogridFillAngleOver,
						MaskRule.InfillFAnisogridRibsAngle, MaskRule.InfillFAnisogridRibsAngleOver,
						MaskRule.InfillFIsogridFillDensity, MaskRule.InfillFIsogridFillDensityOver,
						MaskRule.InfillFIsogridFillAngle, MaskRule.InfillFIsogridFillAngleOver,
						MaskRule.InfillFSolidAngleList, MaskRule.InfillFSolidAngleListOver,
						MaskRule.InfillPCellularFillDensity, MaskRule.InfillPCellularFillDensityOver,
						MaskRule.InfillPCellularFillType, MaskRule.InfillPCellularFillTypeOver,
						MaskRule.InfillPCellularFillAngle, MaskRule.InfillPCellularFillAngleOver,
						MaskRule.InfillPCellularFillAngleStep, MaskRule.InfillPCellularFillAngleStepOver,
						MaskRule.GUID, MaskDataLayerIndex.ParentGUID
					FROM MaskDataLayerIndex
					JOIN MaskData ON MaskData.ParentGUID = MaskDataLayerIndex.GUID
					JOIN MaskRule ON MaskRule.ParentGUID = MaskData.GUID ";
					// This produces one row per combination of layer index, mask data and mask
					// rule. A layer index with two MaskData rows, each holding one rule, yields
					// two rows. A layer index that has no data or rule has nothing to copy and
					// yields none. Rule GUIDs are copied unchanged as the new primary key, and
					// ParentGUID is lifted from the layer-index row.
					command.ExecuteNonQuery();

					//! Сжигание старых таблица
					command.CommandText = "DROP TABLE MaskRule;";
					// MaskRule is dropped only after the copy has read from it, and before the
					// rename, which needs the name free.
					command.ExecuteNonQuery();
					// From here the flattened rows answer to the old name MaskRule, still keyed by
					// their original GUIDs.
					command.CommandText = "ALTER TABLE MaskRuleNew RENAME TO MaskRule;";
					command.ExecuteNonQuery();

					// The parent tables go last; their LayerIndex, ParentGUID, Priority and model
					// values now sit on each rule row, and a parent with no rule under it leaves
					// no trace.
					command.CommandText = "DROP TABLE MaskDataLayerIndex;";
					command.ExecuteNonQuery();
					// Nothing later in this method reads MaskData, so it can be dropped once the
					// copy is done.
					command.CommandText = "DROP TABLE MaskData;";
					command.ExecuteNonQuery();
					//! Миграция таблицы ручной слоистости
					command.CommandText = "CREATE TABLE LayupRuleNew(" +
						"        LayerIndex          INTEGER," +
						"        StartHeightMM          REAL," +
						"        EndHeightMM          REAL," +
						"        Priority          INTEGER," +
						"        Inset0Count INTEGER NOT NULL," +
						"        Inset0CountOver                  INTEGER," +
						"        InsetXPCount INTEGER NOT NULL," +
						"        InsetXPCountOver                 INTEGER," +
						"        GenerateFiberPerimeters BOOLEAN NOT NULL," +
						"        GenerateFiberPerimetersOver      BOOLEAN," +
						"        InsetFOuterCount INTEGER NOT NULL," +
						"        InsetFOuterCountOver             INTEGER," +
						"        InsetFInnerCount INTEGER NOT NULL," +
						"        InsetFInnerCountOver             INTEGER," +
						"        InsetXPOuterWithFiberCount INTEGER NOT NULL," +
						"        InsetXPOuterWithFiberCountOver   INTEGER," +
						"        InsetXPInnerWithFiberCount INTEGER NOT NULL," +
						"        InsetXPInnerWithFiberCountOver   INTEGER," +
						"        GenerateFiberInfill BOOLEAN NOT NULL," +
						"        GenerateFiberInfillOver          BOOLEAN," +
						"        InfillFType INTEGER NOT NULL," +
						"        InfillFTypeOver                  INTEGER," +
						"        InfillFRhombicFillDensity INTEGER NOT NULL," +
						"        InfillFRhombicFillDensityOver    INTEGER," +
						"        InfillFRhombicFirstRibAngle INTEGER NOT NULL," +
						"        InfillFRhombicFirstRibAngleOver  INTEGER," +
						"        InfillFRhombicSecondRibAngle INTEGER NOT NULL," +
						"        InfillFRhombicSecondRibAngleOver INTEGER," +
						"        InfillFAnisogridFillDensity INTEGER NOT NULL," +
						"        InfillFAnisogridFillDensityOver  INTEGER," +
						"        InfillFAnisogridFillAngle INTEGER NOT NULL," +
						"        InfillFAnisogridFillAngleOver    INTEGER," +
						"        InfillFAnisogridRibsAngle INTEGER NOT NULL," +
						"        InfillFAnisogridRibsAngleOver    INTEGER," +
						"        InfillFIsogridFillDensity INTEGER NOT NULL," +
						"        InfillFIsogridFillDensityOver    INTEGER," +
						"        InfillFIsogridFillAngle INTEGER NOT NULL," +
						"        InfillFIsogridFillAngleOver      INTEGER," +
						"        InfillFSolidAngleList TEXT    NOT NULL," +
						"        InfillFSolidAngleListOver        TEXT," +
						"        InfillPCellularFillDensity INTEGER NOT NULL," +
						"        InfillPCellularFillDensityOver   INTEGER," +
						"        InfillPCellularFillType INTEGER NOT NULL," +
						"        InfillPCellularFillTypeOver      INTEGER," +
						"        InfillPCellularFillAngle REAL    NOT NULL," +
						"        InfillPCellularFillAngleOver     REAL," +
						"        InfillPCellularFillAngleStep REAL    NOT NULL," +
						"        InfillPCellularFillAngleStepOver REAL," +
						"        ParentGUID TEXT    NOT NULL," +
						"        GUID TEXT PRIMARY KEY NOT NULL," +
						"        FOREIGN KEY(ParentGUID) " +
						"            REFERENCES EntityWithLayupData(GUID)" +
						"        ); " ;
					// LayupRuleNew mirrors the mask table's setting columns but has no MaskType,
					// InfillSBottomTopLayerCount or model columns; in their place it carries
					// StartHeightMM, EndHeightMM and Priority taken from RegionData, plus
					// LayerIndex from LayupDataLayerIndex. It has the same foreign key to
					// EntityWithLayupData, and the same NULL, duplicate-GUID and existing-table
					// cases make the step fail and roll back.
					command.ExecuteNonQuery();

					//! Конвертация данных и сохранение в созданную таблицу
					command.CommandText = @"INSERT INTO LayupRuleNew (
						LayerIndex, StartHeightMM, EndHeightMM, Priority,
						Inset0Count, Inset0CountOver, InsetXPCount, InsetXPCountOver,
						GenerateFiberPerimeters, GenerateFiberPerimetersOver,
						InsetFOuterCount, InsetFOuterCountOver, InsetFInnerCount, InsetFInnerCountOver,
						InsetXPOuterWithFiberCount, InsetXPOuterWithFiberCountOver,InsetXPInnerWithFiberCount, InsetXPInnerWithFiberCountOver,
						GenerateFiberInfill, GenerateFiberInfillOver,
						InfillFType, InfillFTypeOver, InfillFRhombicFillDensity, InfillFRhombicFillDensityOver,
						InfillFRhombicFirstRibAngle, InfillFRhombicFirstRibAngleOver,
						InfillFRhombicSecondRibAngle, InfillFRhombicSecondRibAngleOver,
						InfillFAnisogridFillDensity, InfillFAnisogridFillDensityOver,
						InfillFAnisogridFillAngle, InfillFAnisogridFillAngleOver,
						InfillFAnisogridRibsAngle, InfillFAnisogridRibsAngleOver,
						InfillFIsogridFillDensity, InfillFIsogridFillDensityOver,
						InfillFIsogridFillAngle, InfillFIsogridFillAngleOver,
						InfillFSolidAngleList, InfillFSolidAngleListOver,
						InfillPCellularFillDensity, InfillPCellularFillDensityOver,
						InfillPCellularFillType, InfillPCellularFillTypeOver,
						InfillPCellularFillAngle, InfillPCellularFillAngleOver,
						InfillPCellularFillAngleStep, InfillPCellularFillAngleStepOver,
						GUID, ParentGUID)
					SELECT
						LayupDataLayerIndex.LayerIndex, RegionData.StartHeightMM, RegionData.EndHeightMM, RegionData.Priority,
						LayupRule.Inset0Count, LayupRule.Inset0CountOver, LayupRule.InsetXPCount, LayupRule.InsetXPCountOver,
						LayupRule.GenerateFiberPerimeters, LayupRule.GenerateFiberPerimetersOver,
						LayupRule.InsetFOuterCount, LayupRule.InsetFOuterCountOver, LayupRule.InsetFInnerCount, LayupRule.InsetFInnerCountOver,
						LayupRule.InsetXPOuterWithFiberCount, LayupRule.InsetXPOuterWithFiberCountOver,LayupRule.InsetXPInnerWithFiberCount, LayupRule.InsetXPInnerWithFiberCountOver,
						LayupRule.GenerateFiberInfill, LayupRule.GenerateFiberInfillOver,
						LayupRule.InfillFType, LayupRule.InfillFTypeOver, LayupRule.InfillFRhombicFillDensity, LayupRule.InfillFRhombicFillDensityOver,
						LayupRule.InfillFRhombicFirstRibAngle, LayupRule.InfillFRhombicFirstRibAngleOver,
						LayupRule.InfillFRhombicSecondRibAngle, LayupRule.InfillFRhombicSecondRibAngleOver,
						LayupRule.InfillFAnisogridFillDensity, LayupRule.InfillFAnisogridFillDensityOver,
						LayupRule.InfillFAnisogridFillAngle, LayupRule.InfillFAnisogridFillAngleOver,
						LayupRule.InfillFAnisogridRibsAngle, LayupRule.InfillFAnisogridRibsAngleOver,
						LayupRule.InfillFIsogridFillDensity, LayupRule.InfillFIsogridFillDensityOver,
						LayupRule.InfillFIsogridFillAngle, LayupRule.InfillFIsogridFillAngleOver,
						LayupRule.InfillFSolidAngleList, LayupRule.InfillFSolidAngleListOver,
						LayupRule.InfillPCellularFillDensity, LayupRule.InfillPCellularFillDensityOver,
						LayupRule.InfillPCellularFillType, LayupRule.InfillPCellularFillTypeOver,
						LayupRule.InfillPCellularFillAngle, LayupRule.InfillPCellularFillAngleOver,
						LayupRule.InfillPCellularFillAngleStep, LayupRule.InfillPCellularFillAngleStepOver,
						LayupRule.GUID, LayupDataLayerIndex.ParentGUID
					FROM LayupDataLayerIndex
					JOIN RegionData ON RegionData.ParentGUID = LayupDataLayerIndex.GUID
					JOIN LayupRule ON LayupRule.ParentGUID = RegionData.GUID ";
					// As with masks, this produces one row per combination of layer index, region
					// and rule, and a layer index without a region or rule yields none. The rule's
					// own GUID stays the key, and ParentGUID comes from LayupDataLayerIndex.
					command.ExecuteNonQuery();

					//! Сжигание старых таблица
					command.CommandText = "DROP TABLE LayupRule;";
					// Same order as for masks: the copy has already read LayupRule, and its name
					// must be free before LayupRuleNew takes it.
					command.ExecuteNonQuery();
					// After this rename the flattened layup rows are found under LayupRule.
					command.CommandText = "ALTER TABLE LayupRuleNew RENAME TO LayupRule;";
					command.ExecuteNonQuery();

					// LayupDataLayerIndex is no longer needed once its LayerIndex and ParentGUID
					// are copied onto each LayupRule row.
					command.CommandText = "DROP TABLE LayupDataLayerIndex;";
					command.ExecuteNonQuery();
					// RegionData goes last, its heights and priority now stored on each rule row.
					command.CommandText = "DROP TABLE RegionData;";
					command.ExecuteNonQuery();
				}

				// Foreign keys are turned back on whether or not the guard above matched.
				command.CommandText = "PRAGMA foreign_keys = ON;";
				command.ExecuteNonQuery();
				// The version stamp is written inside the same transaction, so it is kept or
				// discarded together with the schema changes.
				command.CommandText = "PRAGMA user_version = 6";
				command.ExecuteNonQuery();
				transaction.Commit();
				// Assigned only after Commit returns, so the ref value reaches 6 only once the
				// changes are committed.
				version = 6;
			}
			catch (Exception)
			{
				// Any exception from any statement lands here: the transaction is rolled back and
				// false is returned, and the exception itself is not passed on.
				transaction.Rollback();
				return false;
			}
			// Reached only after a successful commit.
			return true;
		}
	}
}
