/*
 * Part of Migration100 that deletes eight leftover settings tables whose names end in Old, using a
 * command the caller supplies.
 */
using Microsoft.Data.Sqlite;

namespace Aura.DB.OldMigrations
{
    partial class Migration100
    {
        static void DropOldSettingsTables(SqliteCommand command)
        {
            // Plain DROP TABLE without IF EXISTS, so SQLite raises an error if any listed table is
            // absent.
            command.CommandText = $@"
                DROP TABLE PlasticsOld;
                DROP TABLE CompositesOld;
                DROP TABLE ExtruderCsOld;
                DROP TABLE ExtruderPsOld;
                DROP TABLE PrintersOld;
                DROP TABLE ProfileMaterialsOld;
                DROP TABLE ProfilesOld;
                DROP TABLE SlotsOld;";
            // One call runs every statement in the batch.
            command.ExecuteNonQuery();
        }
    }
}
