using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    partial class Migration100
    {
        private static readonly (string Old, string New)[] OldProjectTables =
        {
            ("PartsOld", "Parts"), ("ProjectsOld", "Projects"), ("LayupRulesOld", "LayupRules"), ("MaskRulesOld", "MaskRules"),
            ("SlotExtruderMaterialsOld", "SlotExtruderMaterials"), ("SettingsSetsOld", "SettingsSets"),
        };

        private static readonly (string Old, string New)[] OldSettingsTables =
        {
            ("PrintersOld", "Printers"), ("PlasticsOld", "Plastics"), ("CompositesOld", "Composites"), ("ExtruderCsOld", "ExtruderCs"),
            ("ExtruderPsOld", "ExtruderPs"), ("ProfilesOld", "Profiles"), ("SlotsOld", "Slots"), ("ProfileMaterialsOld", "ProfileMaterials"),
        };

        /// <summary>
        /// A project file holds its own project and settings tables: both are parked under their
        /// *Old names, the current schema is created, and the rows are copied across.
        /// </summary>
        static void ApplyProjectMigration(SqliteCommand command)
        {
            MigrateOldProjectTables(command);
            MigrateOldSettingsTables(command);
            ApplyInitProjectDbContextMigration(command);
            CopyOldTables(command, OldProjectTables);
            CopyOldSettingsTables(command);
        }

        static void CopyOldSettingsTables(SqliteCommand command) => CopyOldTables(command, OldSettingsTables);

        /// <summary>
        /// Copies every row of each parked table present into its new table, through the columns
        /// the two tables share by name (the Migrate* steps have renamed them to the new names).
        /// </summary>
        private static void CopyOldTables(SqliteCommand command, (string Old, string New)[] tables)
        {
            foreach (var (oldTable, newTable) in tables)
            {
                if (!OldDbHelper.CheckExistTable(oldTable, command))
                    continue;

                command.CommandText = "SELECT o.name FROM pragma_table_info($old) o JOIN pragma_table_info($new) n ON n.name = o.name;";
                command.Parameters.Clear();
                command.Parameters.AddWithValue("$old", oldTable);
                command.Parameters.AddWithValue("$new", newTable);
                var columns = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        columns.Add("\"" + reader.GetString(0) + "\"");
                command.Parameters.Clear();
                if (columns.Count == 0)
                    continue;

                var list = string.Join(", ", columns);
                command.CommandText = $"INSERT INTO \"{newTable}\" ({list}) SELECT {list} FROM \"{oldTable}\";";
                command.ExecuteNonQuery();
            }
        }
    }
}
