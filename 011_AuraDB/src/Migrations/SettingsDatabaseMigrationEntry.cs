using System.Globalization;
using Aura.DB.DbContext;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

namespace Aura.DB.Migrations
{
    /// <summary>
    /// Start-up entry for the settings schema. settings.db follows the EF migrations of
    /// AuraDbContext; the user database is not migrated by EF, so the lateral and cell infill
    /// columns are added to its Profiles table here when they are missing.
    /// </summary>
    public static class SettingsDatabaseMigrationEntry
    {
        /// <summary>
        /// Applies the AuraDbContext migrations that the history table of settings.db does not
        /// list yet. Nothing runs when every migration is recorded.
        /// </summary>
        public static async Task UpgradeAsync(AuraDbContext context, CancellationToken cancellationToken)
        {
            var pending = await context.Database.GetPendingMigrationsAsync(cancellationToken);
            if (pending.Any())
                await context.Database.MigrateAsync(cancellationToken);
        }

        /// <summary>
        /// Adds each column of AddProfileLateralCellParameters that the Profiles table lacks, with
        /// its type, nullability and default; columns already present are left as they are.
        /// </summary>
        public static async Task EnsureLateralCellColumnsAsync(SqliteConnection connection, CancellationToken cancellationToken)
        {
            var builder = new MigrationBuilder("Microsoft.EntityFrameworkCore.Sqlite");
            AddProfileLateralCellParameters.AddColumns(builder);

            if (connection.State != System.Data.ConnectionState.Open)
                await connection.OpenAsync(cancellationToken);

            foreach (var column in builder.Operations.OfType<AddColumnOperation>())
            {
                await using var check = connection.CreateCommand();
                check.CommandText = "SELECT COUNT(*) FROM pragma_table_info($table) WHERE name = $column;";
                check.Parameters.AddWithValue("$table", column.Table);
                check.Parameters.AddWithValue("$column", column.Name);
                if (Convert.ToInt64(await check.ExecuteScalarAsync(cancellationToken)) > 0)
                    continue;

                var defaultClause = column.DefaultValue == null
                    ? string.Empty
                    : " DEFAULT " + Convert.ToString(column.DefaultValue, CultureInfo.InvariantCulture);
                await using var alter = connection.CreateCommand();
                alter.CommandText = $"ALTER TABLE \"{column.Table}\" ADD \"{column.Name}\" {column.ColumnType}"
                                    + (column.IsNullable ? " NULL" : " NOT NULL") + defaultClause + ";";
                await alter.ExecuteNonQueryAsync(cancellationToken);
            }
        }
    }
}
