/*
 * Renames legacy SQLite tables and their columns so that each legacy table ends up under a name
 * ending in "Old", with GUID-style key columns renamed to Id-style ones. The work is split between
 * two private static methods: one for project-side tables and one for settings-side tables. Each
 * method receives one SqliteCommand, overwrites its CommandText for every statement and executes
 * it in turn, so all steps run on that command's connection. A table is touched only when
 * OldDbHelper.CheckExistTable reports it present. Within a table, missing columns are added and
 * override values are merged before the table itself is renamed, because every earlier statement
 * addresses the table by its legacy name.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    internal partial class Migration100
    {
        /// <summary>
        /// Handles the project-side tables: parts, projects, layup rules, mask rules,
        /// slot/extruder/material links and sessions. Each block is independent and guarded by an
        /// existence check, so an absent table is skipped silently. Inside a block, the statements
        /// run one after another with no catch. If a column to be renamed or dropped is missing,
        /// SQLite rejects the statement, ExecuteNonQuery throws, and nothing after that point in
        /// this method runs.
        /// </summary>
        private static void MigrateOldProjectTables(SqliteCommand command)
        {
            // Skipping an absent table lets the same method handle databases that never had this
            // table.
            if (OldDbHelper.CheckExistTable("EntityWithLayupData", command))
            {
                // Each rename needs the old column to exist. The table keeps its legacy name until
                // the final statement of this block, so every rename can still refer to it as
                // EntityWithLayupData.
                command.CommandText = "ALTER TABLE EntityWithLayupData RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE EntityWithLayupData RENAME COLUMN \"ModelName\" TO \"Name\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE EntityWithLayupData RENAME COLUMN \"ModelType\" TO \"Type\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE EntityWithLayupData RENAME COLUMN \"EnableLayupData\" TO \"IsLayupsEnabled\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE EntityWithLayupData RENAME COLUMN \"EnableMaskData\" TO \"IsMasksEnabled\";";
                command.ExecuteNonQuery();
                // The table rename comes last. After it, the name EntityWithLayupData no longer
                // exists, and any later statement using it would fail with "no such table".
                command.CommandText = "ALTER TABLE EntityWithLayupData RENAME TO \"PartsOld\";";
                command.ExecuteNonQuery();
            }

            // For ProjectInfo, the missing-column step runs first, then the renames, then the
            // drop, then the table rename.
            if (OldDbHelper.CheckExistTable("ProjectInfo", command))
            {
                command.CommandText = "PRAGMA table_info(ProjectInfo);";
                List<string> columns = new List<string>();
                // The using block closes the reader before the same command object gets new
                // CommandText and is executed again.
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        columns.Add(reader["name"].ToString());
                // Lists the columns to be added as nullable TEXT when missing. Currently the list
                // holds just Data, so existing rows get NULL there.
                string[] cols_TEXT_NULL = new string[] { "Data" };

                foreach (string val in cols_TEXT_NULL)
                {
                    // The check makes the add idempotent. A table that already has Data is left
                    // alone, because SQLite rejects ADD COLUMN for a name that already exists.
                    if (!columns.Contains(val))
                    {
                        // The column name is wrapped in square brackets, which SQLite accepts as
                        // identifier quoting. For example, val = "Data" produces ALTER TABLE
                        // ProjectInfo ADD COLUMN [Data] TEXT NULL;
                        command.CommandText = "ALTER TABLE ProjectInfo ADD COLUMN [" + val + "] TEXT NULL;";
                        command.ExecuteNonQuery();
                    }
                }

                // These renames expect GUID and ProjectName to still be present under those exact
                // names.
                command.CommandText = "ALTER TABLE ProjectInfo RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ProjectInfo RENAME COLUMN \"ProjectName\" TO \"Name\";";
                command.ExecuteNonQuery();
                // Dropping Description discards its contents for every row. The table is renamed
                // only after this step succeeds.
                command.CommandText = "ALTER TABLE ProjectInfo DROP COLUMN \"Description\";";
                command.ExecuteNonQuery();
                // Moves the migrated project table aside as ProjectsOld.
                command.CommandText = "ALTER TABLE ProjectInfo RENAME TO \"ProjectsOld\";";
                command.ExecuteNonQuery();
            }

            // For LayupRule, the key and parent-key columns are renamed, override values are
            // merged into their base columns, and then the table is renamed.
            if (OldDbHelper.CheckExistTable("LayupRule", command))
            {
                command.CommandText = "ALTER TABLE LayupRule RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                // ParentGUID becomes PartId, matching the Id column that the EntityWithLayupData
                // block produces in what becomes PartsOld.
                command.CommandText = "ALTER TABLE LayupRule RENAME COLUMN \"ParentGUID\" TO \"PartId\";";
                command.ExecuteNonQuery();
                // One batch of UPDATE statements, one per setting. Each copies the "...Over"
                // override into its base column only where the override is not NULL. Example: a
                // row with Inset0Count = 2 and Inset0CountOver = 4 ends with Inset0Count = 4,
                // while a row with Inset0CountOver NULL keeps 2. The Over columns themselves are
                // left unchanged.
                command.CommandText = """
                                        UPDATE LayupRule SET Inset0Count = Inset0CountOver WHERE Inset0CountOver IS NOT NULL;
                                        UPDATE LayupRule SET InsetXPCount = InsetXPCountOver WHERE InsetXPCountOver IS NOT NULL;
                                        UPDATE LayupRule SET GenerateFiberPerimeters = GenerateFiberPerimetersOver WHERE GenerateFiberPerimetersOver IS NOT NULL;
                                        UPDATE LayupRule SET InsetFOuterCount = InsetFOuterCountOver WHERE InsetFOuterCountOver IS NOT NULL;
                                        UPDATE LayupRule SET InsetFInnerCount = InsetFInnerCountOver WHERE InsetFInnerCountOver IS NOT NULL;
                                        UPDATE LayupRule SET InsetXPOuterWithFiberCount = InsetXPOuterWithFiberCountOver WHERE InsetXPOuterWithFiberCountOver IS NOT NULL;
                                        UPDATE LayupRule SET InsetXPInnerWithFiberCount = InsetXPInnerWithFiberCountOver WHERE InsetXPInnerWithFiberCountOver IS NOT NULL;
                                        UPDATE LayupRule SET GenerateFiberInfill = GenerateFiberInfillOver WHERE GenerateFiberInfillOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFType = InfillFTypeOver WHERE InfillFTypeOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFRhombicFillDensity = InfillFRhombicFillDensityOver WHERE InfillFRhombicFillDensityOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFRhombicFirstRibAngle = InfillFRhombicFirstRibAngleOver WHERE InfillFRhombicFirstRibAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFRhombicSecondRibAngle = InfillFRhombicSecondRibAngleOver WHERE InfillFRhombicSecondRibAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFAnisogridFillDensity = InfillFAnisogridFillDensityOver WHERE InfillFAnisogridFillDensityOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFAnisogridFillAngle = InfillFAnisogridFillAngleOver WHERE InfillFAnisogridFillAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFAnisogridRibsAngle = InfillFAnisogridRibsAngleOver WHERE InfillFAnisogridRibsAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFIsogridFillDensity = InfillFIsogridFillDensityOver WHERE InfillFIsogridFillDensityOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFIsogridFillAngle = InfillFIsogridFillAngleOver WHERE InfillFIsogridFillAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFTetragridFillDensity = InfillFTetragridFillDensityOver WHERE InfillFTetragridFillDensityOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFTetragridFillAngle = InfillFTetragridFillAngleOver WHERE InfillFTetragridFillAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFTetragridRibsAngle = InfillFTetragridRibsAngleOver WHERE InfillFTetragridRibsAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFTetragridSideAngle = InfillFTetragridSideAngleOver WHERE InfillFTetragridSideAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillFSolidAngleList = InfillFSolidAngleListOver WHERE InfillFSolidAngleListOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillPCellularFillDensity = InfillPCellularFillDensityOver WHERE InfillPCellularFillDensityOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillPCellularFillType = InfillPCellularFillTypeOver WHERE InfillPCellularFillTypeOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillPCellularFillAngle = InfillPCellularFillAngleOver WHERE InfillPCellularFillAngleOver IS NOT NULL;
                                        UPDATE LayupRule SET InfillPCellularFillAngleStep = InfillPCellularFillAngleStepOver WHERE InfillPCellularFillAngleStepOver IS NOT NULL;
                                        """;
                // ExecuteNonQuery on Microsoft.Data.Sqlite runs every statement in the
                // multi-statement CommandText in order. Any column missing from LayupRule makes
                // its UPDATE fail and throws here.
                command.ExecuteNonQuery();
                // The rename must follow the UPDATE batch, because the batch names LayupRule
                // directly.
                command.CommandText = "ALTER TABLE LayupRule RENAME TO \"LayupRulesOld\";";
                command.ExecuteNonQuery();
            }

            // MaskRule follows the same pattern as LayupRule. First it adds the bottom/top
            // layer-count columns, because the UPDATE batch below refers to them.
            if (OldDbHelper.CheckExistTable("MaskRule", command))
            {
                // Reads the current column list so that the adds below happen only for columns not
                // yet present.
                command.CommandText = "PRAGMA table_info(MaskRule);";
                List<string> columns = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    var columnNameIndex = reader.GetOrdinal("name");
                    while (reader.Read())
                    {
                        // NULL names are skipped rather than passed to GetString, which cannot
                        // read a NULL value.
                        if (!reader.IsDBNull(columnNameIndex))
                        {
                            // Trim removes surrounding whitespace, so the exact-text Contains
                            // checks below compare only the bare name.
                            string name = reader.GetString(columnNameIndex).Trim();
                            columns.Add(name);
                        }
                    }
                }
                // Both the base column and its override are created with INTEGER DEFAULT '3'.
                // Existing rows then read 3 in both, not NULL.
                string[] colsCreate_INT_3 = new string[] {
                    "InfillSBottomTopLayerCount", "InfillSBottomTopLayerCountOver"
                };
                foreach (string val in colsCreate_INT_3)
                {
                    // Each column is added independently. A table that has only one of the two
                    // columns gets just the other one.
                    if (!columns.Contains(val))
                    {
                        // The name is concatenated unquoted. For example, val =
                        // "InfillSBottomTopLayerCountOver" produces ALTER TABLE MaskRule ADD
                        // COLUMN InfillSBottomTopLayerCountOver INTEGER DEFAULT '3';
                        command.CommandText = "ALTER TABLE MaskRule ADD COLUMN " + val + " INTEGER  DEFAULT '3';";
                        command.ExecuteNonQuery();
                    }
                }

                // Key, parent key, name and type columns are renamed before the merge. The merge
                // below does not reference any of them.
                command.CommandText = "ALTER TABLE MaskRule RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE MaskRule RENAME COLUMN \"ParentGUID\" TO \"PartId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE MaskRule RENAME COLUMN \"ModelName\" TO \"Name\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE MaskRule RENAME COLUMN \"ModelType\" TO \"Type\";";
                command.ExecuteNonQuery();
                // Same override merge as for LayupRule, plus the mask-specific MaskType and
                // top/bottom layer-count settings. The InfillSBottomTopLayerCount line relies on
                // the columns added just above. With both defaulting to 3, a freshly added pair
                // copies 3 into 3 and changes nothing.
                command.CommandText = """
                                        UPDATE MaskRule SET MaskType = MaskTypeOver WHERE MaskTypeOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillSBottomTopLayerCount = InfillSBottomTopLayerCountOver WHERE InfillSBottomTopLayerCountOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillSTopLayerCount = InfillSTopLayerCountOver WHERE InfillSTopLayerCountOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillSBottomLayerCount = InfillSBottomLayerCountOver WHERE InfillSBottomLayerCountOver IS NOT NULL;
                                        UPDATE MaskRule SET Inset0Count = Inset0CountOver WHERE Inset0CountOver IS NOT NULL;
                                        UPDATE MaskRule SET InsetXPCount = InsetXPCountOver WHERE InsetXPCountOver IS NOT NULL;
                                        UPDATE MaskRule SET GenerateFiberPerimeters = GenerateFiberPerimetersOver WHERE GenerateFiberPerimetersOver IS NOT NULL;
                                        UPDATE MaskRule SET InsetFOuterCount = InsetFOuterCountOver WHERE InsetFOuterCountOver IS NOT NULL;
                                        UPDATE MaskRule SET InsetFInnerCount = InsetFInnerCountOver WHERE InsetFInnerCountOver IS NOT NULL;
                                        UPDATE MaskRule SET InsetXPOuterWithFiberCount = InsetXPOuterWithFiberCountOver WHERE InsetXPOuterWithFiberCountOver IS NOT NULL;
                                        UPDATE MaskRule SET InsetXPInnerWithFiberCount = InsetXPInnerWithFiberCountOver WHERE InsetXPInnerWithFiberCountOver IS NOT NULL;
                                        UPDATE MaskRule SET GenerateFiberInfill = GenerateFiberInfillOver WHERE GenerateFiberInfillOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFType = InfillFTypeOver WHERE InfillFTypeOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFRhombicFillDensity = InfillFRhombicFillDensityOver WHERE InfillFRhombicFillDensityOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFRhombicFirstRibAngle = InfillFRhombicFirstRibAngleOver WHERE InfillFRhombicFirstRibAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFRhombicSecondRibAngle = InfillFRhombicSecondRibAngleOver WHERE InfillFRhombicSecondRibAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFAnisogridFillDensity = InfillFAnisogridFillDensityOver WHERE InfillFAnisogridFillDensityOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFAnisogridFillAngle = InfillFAnisogridFillAngleOver WHERE InfillFAnisogridFillAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFAnisogridRibsAngle = InfillFAnisogridRibsAngleOver WHERE InfillFAnisogridRibsAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFIsogridFillDensity = InfillFIsogridFillDensityOver WHERE InfillFIsogridFillDensityOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFIsogridFillAngle = InfillFIsogridFillAngleOver WHERE InfillFIsogridFillAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFTetragridFillDensity = InfillFTetragridFillDensityOver WHERE InfillFTetragridFillDensityOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFTetragridFillAngle = InfillFTetragridFillAngleOver WHERE InfillFTetragridFillAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFTetragridRibsAngle = InfillFTetragridRibsAngleOver WHERE InfillFTetragridRibsAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFTetragridSideAngle = InfillFTetragridSideAngleOver WHERE InfillFTetragridSideAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillFSolidAngleList = InfillFSolidAngleListOver WHERE InfillFSolidAngleListOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillPCellularFillDensity = InfillPCellularFillDensityOver WHERE InfillPCellularFillDensityOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillPCellularFillType = InfillPCellularFillTypeOver WHERE InfillPCellularFillTypeOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillPCellularFillAngle = InfillPCellularFillAngleOver WHERE InfillPCellularFillAngleOver IS NOT NULL;
                                        UPDATE MaskRule SET InfillPCellularFillAngleStep = InfillPCellularFillAngleStepOver WHERE InfillPCellularFillAngleStepOver IS NOT NULL;
                                        """;
                // Any missing column referenced by the batch makes this call throw, and then the
                // rename below is not reached.
                command.ExecuteNonQuery();
                // Moves the mask rules aside as MaskRulesOld after the merge has been applied.
                command.CommandText = "ALTER TABLE MaskRule RENAME TO \"MaskRulesOld\";";
                command.ExecuteNonQuery();
            }

            // Renames the key and foreign-key columns of the slot/extruder/material link table,
            // then moves the table aside.
            if (OldDbHelper.CheckExistTable("SlotExtruderMaterial", command))
            {
                // Each renamed column refers to a key column that other blocks rename to Id. For
                // example, PlasticGuid becomes PlasticId, matching the Id column of what becomes
                // PlasticsOld.
                command.CommandText = "ALTER TABLE SlotExtruderMaterial RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE SlotExtruderMaterial RENAME COLUMN \"PrinterSlotGuid\" TO \"SlotId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE SlotExtruderMaterial RENAME COLUMN \"ExtruderCGuid\" TO \"ExtruderCId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE SlotExtruderMaterial RENAME COLUMN \"ExtruderPGuid\" TO \"ExtruderPId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE SlotExtruderMaterial RENAME COLUMN \"PlasticGuid\" TO \"PlasticId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE SlotExtruderMaterial RENAME COLUMN \"CompositeGuid\" TO \"CompositeId\";";
                command.ExecuteNonQuery();
                // The table is renamed only after all six column renames have succeeded.
                command.CommandText = "ALTER TABLE SlotExtruderMaterial RENAME TO \"SlotExtruderMaterialsOld\";";
                command.ExecuteNonQuery();
            }

            // For Session, one column is added, the key and slot references are renamed, and the
            // table is renamed to SettingsSetsOld.
            if (OldDbHelper.CheckExistTable("Session", command))
            {
                command.CommandText = "ALTER TABLE Session ADD COLUMN ProfileGroupId TEXT;";
                command.ExecuteNonQuery();
                // Printer and profile references keep their meaning and only switch from Guid to
                // Id naming.
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"PrinterGuid\" TO \"PrinterId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"ProfileGuid\" TO \"ProfileId\";";
                command.ExecuteNonQuery();
                // The per-feature slot references are renamed from "...SlotGuid" to "...SemId".
                // For example, Inset0SlotGuid becomes Inset0SemId and InterfaceSupportSlotGuid
                // becomes SupportInterfaceSemId, so the new names do not always share the old
                // prefix.
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"Inset0SlotGuid\" TO \"Inset0SemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"InsetPlasticSlotGuid\" TO \"InsetXpSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"InfillSolidSlotGuid\" TO \"InfillPSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"InfillPlasticCellularSlotGuid\" TO \"InfillPCellularSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"SupportSlotGuid\" TO \"SupportSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"InterfaceSupportSlotGuid\" TO \"SupportInterfaceSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"BrimSlotGuid\" TO \"BrimSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"SkirtSlotGuid\" TO \"SkirtSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"InsetFiberSlotGuid\" TO \"InsetXfSemId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Session RENAME COLUMN \"InfillFiberSlotGuid\" TO \"InfillFSemId\";";
                command.ExecuteNonQuery();
                // The legacy table name Session and the new name SettingsSetsOld differ entirely.
                // Code looking for the migrated table must use the new name.
                command.CommandText = "ALTER TABLE Session RENAME TO \"SettingsSetsOld\";";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Handles the settings-side tables: printers, plastics, composites, both extruder kinds,
        /// profiles, slots and profile materials. Like the project method, it uses one shared
        /// command and guards each table with CheckExistTable. Within a block, a failing statement
        /// throws and stops the rest of the method.
        /// </summary>
        private static void MigrateOldSettingsTables(SqliteCommand command)
        {
            // Printer: the two override columns shown are dropped, the key and edition columns are
            // renamed, Type is added, and the table is renamed.
            if (OldDbHelper.CheckExistTable("Printer", command))
            {
                // DROP COLUMN needs the column to exist. If it is missing, this statement throws
                // before any rename in this block runs.
                command.CommandText = "ALTER TABLE Printer DROP COLUMN \"IsBelmetoApprovedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Printer DROP COLUMN \"VersionOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Printer RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Printer RENAME COLUMN \"EditionPackage\" TO \"Edition\";";
                command.ExecuteNonQuery();
                // SQLite allows ADD COLUMN with NOT NULL only when a non-NULL default is given.
                // With DEFAULT 0, every existing printer row reads Type = 0.
                command.CommandText = "ALTER TABLE Printer ADD COLUMN Type INTEGER NOT NULL DEFAULT 0;";
                command.ExecuteNonQuery();
                // The table rename is last so that every earlier statement can still address
                // Printer.
                command.CommandText = "ALTER TABLE Printer RENAME TO \"PrintersOld\";";
                command.ExecuteNonQuery();
            }

            // Plastic gets the same drop-and-rename sequence as Printer, without the Type column.
            if (OldDbHelper.CheckExistTable("Plastic", command))
            {
                command.CommandText = "ALTER TABLE Plastic DROP COLUMN \"IsBelmetoApprovedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Plastic DROP COLUMN \"VersionOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Plastic RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Plastic RENAME COLUMN \"EditionPackage\" TO \"Edition\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Plastic RENAME TO \"PlasticsOld\";";
                command.ExecuteNonQuery();
            }

            // Composite repeats the Plastic sequence under its own table name.
            if (OldDbHelper.CheckExistTable("Composite", command))
            {
                command.CommandText = "ALTER TABLE Composite DROP COLUMN \"IsBelmetoApprovedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Composite DROP COLUMN \"VersionOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Composite RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Composite RENAME COLUMN \"EditionPackage\" TO \"Edition\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Composite RENAME TO \"CompositesOld\";";
                command.ExecuteNonQuery();
            }

            // ExtruderC first gains the nozzle diameter pair if missing, then has its key columns
            // renamed.
            if (OldDbHelper.CheckExistTable("ExtruderC", command))
            {
                command.CommandText = "PRAGMA table_info(ExtruderC);";
                List<string> columns = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    var columnNameIndex = reader.GetOrdinal("name");
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(columnNameIndex))
                        {
                            string name = reader.GetString(columnNameIndex).Trim();
                            columns.Add(name);
                        }
                    }
                }
                // Both the base column and its override get REAL DEFAULT '0.7', so existing
                // extruders read 0.7 in each.
                string[] colsCreate_REAL_0_7 = new string[] {
                    "NozzleCDiameter", "NozzleCDiameterOver"
                };
                foreach (string val in colsCreate_REAL_0_7)
                {
                    if (!columns.Contains(val))
                    {
                        // For example, val = "NozzleCDiameter" produces ALTER TABLE ExtruderC ADD
                        // COLUMN NozzleCDiameter REAL DEFAULT '0.7';
                        command.CommandText = "ALTER TABLE ExtruderC ADD COLUMN " + val + " REAL  DEFAULT '0.7';";
                        command.ExecuteNonQuery();
                    }
                }

                // ParentGUID becomes PrinterId, pointing at the Id column that the Printer block
                // creates in PrintersOld.
                command.CommandText = "ALTER TABLE ExtruderC RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ExtruderC RENAME COLUMN \"ParentGUID\" TO \"PrinterId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ExtruderC RENAME TO \"ExtruderCsOld\";";
                command.ExecuteNonQuery();
            }

            // ExtruderP needs no column additions. Only the key and parent-key renames and the
            // table rename are done.
            if (OldDbHelper.CheckExistTable("ExtruderP", command))
            {
                command.CommandText = "ALTER TABLE ExtruderP RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ExtruderP RENAME COLUMN \"ParentGUID\" TO \"PrinterId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ExtruderP RENAME TO \"ExtruderPsOld\";";
                command.ExecuteNonQuery();
            }

            // Profile has the largest change: missing columns from a table of name/type/default
            // are added, two override columns are dropped, many columns are renamed, and then the
            // table is renamed.
            if (OldDbHelper.CheckExistTable("Profile", command))
            {
                // Column names are read with the indexer and ToString, with no trimming or NULL
                // skip, unlike the MaskRule and ExtruderC blocks.
                command.CommandText = "PRAGMA table_info(Profile);";
                List<string> columns = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        columns.Add(reader["name"].ToString());
                // Each tuple holds a column name, an SQL type and a default literal. A null
                // default means the column is added without a DEFAULT clause.
                List<(string, string, string)> colsCreate = new List<(string, string, string)>();
                colsCreate.Add(("InfillSBottomTopLayerCount", "INTEGER", "'3'"));
                colsCreate.Add(("InfillSBottomTopLayerCountOver", "INTEGER", "'3'"));

                // Base setting and "...Over" override are usually listed as a pair. Here both the
                // base and the override get default '3'.
                colsCreate.Add(("WipeTowerPrintSpeed", "INTEGER", "'3'"));
                colsCreate.Add(("WipeTowerPrintSpeedOver", "INTEGER", "'3'"));

                // These seam settings are listed without override partners. The BOOLEAN columns
                // default to '0' and the offsets to '0.25'.
                colsCreate.Add(("EnableAdjustSeamStartPositionPlastic", "BOOLEAN", "'0'"));
                colsCreate.Add(("SeamStartPositionTypePlastic", "INTEGER", "'0'"));
                colsCreate.Add(("SeamStartPositionOffsetPlastic", "REAL", "'0.25'"));
                colsCreate.Add(("EnableAdjustSeamDistributionPositionPlastic", "BOOLEAN", "'0'"));
                colsCreate.Add(("SeamDistributionPositionTypePlastic", "INTEGER", "'0'"));
                colsCreate.Add(("SeamDistributionPositionOffsetPlastic", "REAL", "'0.25'"));

                colsCreate.Add(("EnableAdjustSeamStartPositionFiber", "BOOLEAN", "'0'"));
                colsCreate.Add(("SeamStartPositionTypeFiber", "INTEGER", "'0'"));
                colsCreate.Add(("SeamStartPositionOffsetFiber", "REAL", "'0.25'"));
                colsCreate.Add(("EnableAdjustSeamDistributionPositionFiber", "BOOLEAN", "'0'"));
                colsCreate.Add(("SeamDistributionPositionTypeFiber", "INTEGER", "'0'"));
                colsCreate.Add(("SeamDistributionPositionOffsetFiber", "REAL", "'0.25'"));

                // From here on, each base column gets a literal default while its override gets
                // null. Existing rows therefore read the default in the base column and NULL in
                // the override, which the LayupRule/MaskRule-style merges treat as "no override".
                colsCreate.Add(("BottomSkinInfillPattern", "INTEGER", "'0'"));
                // A null third element leads to no DEFAULT clause in the loop below.
                colsCreate.Add(("BottomSkinInfillPatternOver", "INTEGER", null));

                colsCreate.Add(("BottomSkinExtrusionMultP", "REAL", "'1.0'"));
                colsCreate.Add(("BottomSkinExtrusionMultPOver", "REAL", null));

                colsCreate.Add(("BottomSkinEWCoeff", "REAL", "'1.0'"));
                colsCreate.Add(("BottomSkinEWCoeffOver", "REAL", null));

                colsCreate.Add(("BottomSkinSpeed", "INTEGER", "'50'"));
                colsCreate.Add(("BottomSkinSpeedOver", "INTEGER", null));

                colsCreate.Add(("BottomSkinInfillAngle", "REAL", "'0.0'"));
                colsCreate.Add(("BottomSkinInfillAngleOver", "REAL", null));

                colsCreate.Add(("BottomSkinInfillExtension", "REAL", "'0.0'"));
                colsCreate.Add(("BottomSkinInfillExtensionOver", "REAL", null));


                colsCreate.Add(("InfillPMicroFillPattern", "INTEGER", "'0'"));
                colsCreate.Add(("InfillPMicroFillPatternOver", "INTEGER", null));

                colsCreate.Add(("InfillPMicroExtrusionMultP", "REAL", "'1.0'"));
                colsCreate.Add(("InfillPMicroExtrusionMultPOver", "REAL", null));

                colsCreate.Add(("InfillPMicroEWCoeff", "REAL", "'1.0'"));
                colsCreate.Add(("InfillPMicroEWCoeffOver", "REAL", null));

                colsCreate.Add(("InfillPMicroSpeed", "INTEGER", "'100'"));
                colsCreate.Add(("InfillPMicroSpeedOver", "INTEGER", null));

                colsCreate.Add(("InfillPMicroFillAngle", "REAL", "'45.0'"));
                colsCreate.Add(("InfillPMicroFillAngleOver", "REAL", null));

                colsCreate.Add(("InfillPMicroInfillExtension", "REAL", "'0.0'"));
                colsCreate.Add(("InfillPMicroInfillExtensionOver", "REAL", null));


                colsCreate.Add(("TopIntermediateSkinInfillPattern", "INTEGER", "'0'"));
                colsCreate.Add(("TopIntermediateSkinInfillPatternOver", "INTEGER", null));

                colsCreate.Add(("TopIntermediateSkinExtrusionMultP", "REAL", "'1.0'"));
                colsCreate.Add(("TopIntermediateSkinExtrusionMultPOver", "REAL", null));

                colsCreate.Add(("TopIntermediateSkinEWCoeff", "REAL", "'1.0'"));
                colsCreate.Add(("TopIntermediateSkinEWCoeffOver", "REAL", null));

                colsCreate.Add(("TopIntermediateSkinSpeed", "INTEGER", "'50'"));
                colsCreate.Add(("TopIntermediateSkinSpeedOver", "INTEGER", null));

                colsCreate.Add(("TopIntermediateSkinInfillAngle", "REAL", "'0.0'"));
                colsCreate.Add(("TopIntermediateSkinInfillAngleOver", "REAL", null));

                colsCreate.Add(("TopIntermediateSkinInfillExtension", "REAL", "'0.0'"));
                colsCreate.Add(("TopIntermediateSkinInfillExtensionOver", "REAL", null));


                colsCreate.Add(("TopMostSkinInfillPattern", "INTEGER", "'0'"));
                colsCreate.Add(("TopMostSkinInfillPatternOver", "INTEGER", null));

                colsCreate.Add(("TopMostSkinExtrusionMultP", "REAL", "'1.0'"));
                colsCreate.Add(("TopMostSkinExtrusionMultPOver", "REAL", null));

                colsCreate.Add(("TopMostSkinEWCoeff", "REAL", "'1.0'"));
                colsCreate.Add(("TopMostSkinEWCoeffOver", "REAL", null));

                colsCreate.Add(("TopMostSkinSpeed", "INTEGER", "'50'"));
                colsCreate.Add(("TopMostSkinSpeedOver", "INTEGER", null));

                colsCreate.Add(("TopMostSkinInfillAngle", "REAL", "'0.0'"));
                colsCreate.Add(("TopMostSkinInfillAngleOver", "REAL", null));

                colsCreate.Add(("TopMostSkinInfillExtension", "REAL", "'0.0'"));
                colsCreate.Add(("TopMostSkinInfillExtensionOver", "REAL", null));

                // PrintMode is a TEXT column whose default is the quoted literal 'Speedy'.
                colsCreate.Add(("PrintMode", "TEXT", "'Speedy'"));

                // ProfileGroupId has no default, so existing profiles read NULL here, like the
                // ProfileGroupId column added to Session.
                colsCreate.Add(("ProfileGroupId", "TEXT", null));

                // The tuple is deconstructed into named elements col, type and def, so the body
                // can read value.col and so on.
                foreach ((string col, string type, string def) value in colsCreate)
                {
                    if (!columns.Contains(value.col))
                    {
                        // An empty string when def is null keeps the generated statement free of a
                        // dangling DEFAULT keyword.
                        string _default = value.def != null ? $" DEFAULT {value.def}" : "";
                        // Example: ("BottomSkinSpeed", "INTEGER", "'50'") yields ALTER TABLE
                        // Profile ADD COLUMN BottomSkinSpeed INTEGER DEFAULT '50'; and
                        // ("BottomSkinSpeedOver", "INTEGER", null) yields ALTER TABLE Profile ADD
                        // COLUMN BottomSkinSpeedOver INTEGER;
                        command.CommandText = $"ALTER TABLE Profile ADD COLUMN {value.col} {value.type}{_default};";
                        command.ExecuteNonQuery();
                    }
                }

                // The drops run after the adds and before the renames. Each needs its column to
                // exist, or it throws and stops the block.
                command.CommandText = "ALTER TABLE Profile DROP COLUMN \"IsBelmetoApprovedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile DROP COLUMN \"VersionOver\";";
                command.ExecuteNonQuery();

                // Key and edition columns follow the same renames as Printer, Plastic and
                // Composite.
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"EditionPackage\" TO \"Edition\";";
                command.ExecuteNonQuery();
                // The fiber-speed, length and radius columns lose their trailing "F" for both base
                // and override. For example, FiberStartMaxSpeedFOver becomes
                // FiberStartMaxSpeedOver. Each rename expects the old spelling to exist and the
                // new one not to.
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartMaxSpeedF\" TO \"FiberStartMaxSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartMaxSpeedFOver\" TO \"FiberStartMaxSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartMinSpeedF\" TO \"FiberStartMinSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartMinSpeedFOver\" TO \"FiberStartMinSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartMinLimitSpeedF\" TO \"FiberStartMinLimitSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartMinLimitSpeedFOver\" TO \"FiberStartMinLimitSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberNormalMaxSpeedF\" TO \"FiberNormalMaxSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberNormalMaxSpeedFOver\" TO \"FiberNormalMaxSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberNormalMinSpeedF\" TO \"FiberNormalMinSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberNormalMinSpeedFOver\" TO \"FiberNormalMinSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberNormalMinLimitSpeedF\" TO \"FiberNormalMinLimitSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberNormalMinLimitSpeedFOver\" TO \"FiberNormalMinLimitSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberFinishMaxSpeedF\" TO \"FiberFinishMaxSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberFinishMaxSpeedFOver\" TO \"FiberFinishMaxSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberFinishMinSpeedF\" TO \"FiberFinishMinSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberFinishMinSpeedFOver\" TO \"FiberFinishMinSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberFinishMinLimitSpeedF\" TO \"FiberFinishMinLimitSpeed\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberFinishMinLimitSpeedFOver\" TO \"FiberFinishMinLimitSpeedOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberMinRadiusF\" TO \"FiberMinRadius\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberMinRadiusFOver\" TO \"FiberMinRadiusOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberMaxArcSegmentLengthF\" TO \"FiberMaxArcSegmentLength\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberMaxArcSegmentLengthFOver\" TO \"FiberMaxArcSegmentLengthOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartLengthF\" TO \"FiberStartLength\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberStartLengthFOver\" TO \"FiberStartLengthOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberSlowLengthF\" TO \"FiberSlowLength\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberSlowLengthFOver\" TO \"FiberSlowLengthOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberTensionLengthF\" TO \"FiberTensionLength\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberTensionLengthFOver\" TO \"FiberTensionLengthOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberTensionFFeedrate\" TO \"FiberTensionFeedrate\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"FiberTensionFFeedrateOver\" TO \"FiberTensionFeedrateOver\";";
                command.ExecuteNonQuery();
                // InsetTrimRatio and its override are renamed to TrimGapRatio and
                // TrimGapRatioOver.
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"InsetTrimRatio\" TO \"TrimGapRatio\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"InsetTrimRatioOver\" TO \"TrimGapRatioOver\";";
                command.ExecuteNonQuery();
                // Only the base column InfillPSolidSpeedStep is renamed here, to
                // InfillPSolidSpeed.
                command.CommandText = "ALTER TABLE Profile RENAME COLUMN \"InfillPSolidSpeedStep\" TO \"InfillPSolidSpeed\";";
                command.ExecuteNonQuery();
                // Renamed last, so every add, drop and rename above can address the table as
                // Profile.
                command.CommandText = "ALTER TABLE Profile RENAME TO \"ProfilesOld\";";
                command.ExecuteNonQuery();
            }

            // Slots keeps its plural legacy name and becomes SlotsOld after its columns are
            // renamed.
            if (OldDbHelper.CheckExistTable("Slots", command))
            {
                // Index is an SQL keyword, which is why it is double-quoted here. Any later
                // statement naming this column must quote it too.
                command.CommandText = "ALTER TABLE Slots RENAME COLUMN \"SlotIndex\" TO \"Index\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Slots RENAME COLUMN \"SlotIndexOver\" TO \"IndexOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Slots RENAME COLUMN \"SlotType\" TO \"Type\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Slots RENAME COLUMN \"SlotTypeOver\" TO \"TypeOver\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Slots RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                // ParentGUID becomes PrinterId, matching the printer key renamed in the Printer
                // block.
                command.CommandText = "ALTER TABLE Slots RENAME COLUMN \"ParentGUID\" TO \"PrinterId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE Slots RENAME TO \"SlotsOld\";";
                command.ExecuteNonQuery();
            }

            // ProfileMaterial gets the same unconditional ProfileGroupId column as Session, then
            // its key renames.
            if (OldDbHelper.CheckExistTable("ProfileMaterial", command))
            {
                command.CommandText = "ALTER TABLE ProfileMaterial ADD COLUMN ProfileGroupId TEXT;";
                command.ExecuteNonQuery();
                // Profile, composite and plastic references switch from Guid to Id naming,
                // matching the Id columns produced in ProfilesOld, CompositesOld and PlasticsOld.
                command.CommandText = "ALTER TABLE ProfileMaterial RENAME COLUMN \"GUID\" TO \"Id\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ProfileMaterial RENAME COLUMN \"ProfileGuid\" TO \"ProfileId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ProfileMaterial RENAME COLUMN \"CompositeGuid\" TO \"CompositeId\";";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE ProfileMaterial RENAME COLUMN \"PlasticGuid\" TO \"PlasticId\";";
                command.ExecuteNonQuery();
                // Moves the table aside as ProfileMaterialsOld, which ends the settings-side work.
                command.CommandText = "ALTER TABLE ProfileMaterial RENAME TO \"ProfileMaterialsOld\";";
                command.ExecuteNonQuery();
            }
        }
    }
}
