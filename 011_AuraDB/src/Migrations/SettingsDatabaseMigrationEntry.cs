using System.Globalization;
using Aura.DB.DbContext;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

namespace Aura.DB.Migrations
{
    /// <summary>
    /// Start-up entry for the settings schema. Each settings migration hands its columns out
    /// through a static helper; a column the Profiles table lacks is added with its type,
    /// nullability and default, a renamed column is renamed while only its old name stands, and
    /// the migration's data statements run only when it changed something. Running it again
    /// changes nothing.
    /// </summary>
    public static class SettingsDatabaseMigrationEntry
    {
        private static readonly Action<MigrationBuilder>[] SettingsMigrations =
        {
            AddProfilePlasticSolidSkin.AddSkinColumns,
            AddProfilePlasticMicroInfill.AddMicroInfillColumns,
            RenameInfillExtensionsToRatios.RenameColumns,
            AddProfileLateralCellParameters.AddColumns,
            AddClassicSupportWallCount.AddColumns,
            AddClassicSupportSettings.AddColumns,
            SplitClassicSupportControls.AddColumns,
            SplitSupportGeometryOwnership.AddColumns,
            AddClassicSupportBrim.AddColumns,
        };

        /// <summary>Brings settings.db up to the columns of every settings migration, in order.</summary>
        public static async Task UpgradeAsync(AuraDbContext context, CancellationToken cancellationToken)
        {
            var connection = context.Database.GetDbConnection();
            foreach (var migration in SettingsMigrations)
                await EnsureColumnsAsync(connection, migration, cancellationToken);
        }

        /// <summary>The user database is not migrated by EF; it gets the lateral and cell infill columns here.</summary>
        public static Task EnsureLateralCellColumnsAsync(SqliteConnection connection, CancellationToken cancellationToken)
            => EnsureColumnsAsync(connection, AddProfileLateralCellParameters.AddColumns, cancellationToken);

        private static async Task EnsureColumnsAsync(System.Data.Common.DbConnection connection, Action<MigrationBuilder> migration, CancellationToken cancellationToken)
        {
            var builder = new MigrationBuilder("Microsoft.EntityFrameworkCore.Sqlite");
            migration(builder);

            if (connection.State != System.Data.ConnectionState.Open)
                await connection.OpenAsync(cancellationToken);

            var added = false;
            foreach (var rename in builder.Operations.OfType<RenameColumnOperation>())
            {
                if (await HasColumnAsync(connection, rename.Table, rename.NewName, cancellationToken) ||
                    !await HasColumnAsync(connection, rename.Table, rename.Name, cancellationToken))
                    continue;

                await using var command = connection.CreateCommand();
                command.CommandText = $"ALTER TABLE \"{rename.Table}\" RENAME COLUMN \"{rename.Name}\" TO \"{rename.NewName}\";";
                await command.ExecuteNonQueryAsync(cancellationToken);
                added = true;
            }

            foreach (var column in builder.Operations.OfType<AddColumnOperation>())
            {
                if (await HasColumnAsync(connection, column.Table, column.Name, cancellationToken))
                    continue;

                var defaultClause = column.DefaultValue == null
                    ? string.Empty
                    : " DEFAULT " + Convert.ToString(column.DefaultValue is bool flag ? (flag ? 1 : 0) : column.DefaultValue, CultureInfo.InvariantCulture);
                await using var alter = connection.CreateCommand();
                alter.CommandText = $"ALTER TABLE \"{column.Table}\" ADD \"{column.Name}\" {column.ColumnType}"
                                    + (column.IsNullable ? " NULL" : " NOT NULL") + defaultClause + ";";
                await alter.ExecuteNonQueryAsync(cancellationToken);
                added = true;
            }

            if (!added)
                return;

            foreach (var statement in builder.Operations.OfType<SqlOperation>())
            {
                await using var command = connection.CreateCommand();
                command.CommandText = statement.Sql;
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }

        private static async Task<bool> HasColumnAsync(System.Data.Common.DbConnection connection, string table, string column, CancellationToken cancellationToken)
        {
            await using var check = connection.CreateCommand();
            check.CommandText = "SELECT COUNT(*) FROM pragma_table_info($table) WHERE name = $column;";
            AddParameter(check, "$table", table);
            AddParameter(check, "$column", column);
            return Convert.ToInt64(await check.ExecuteScalarAsync(cancellationToken)) > 0;
        }

        /// <summary>Drops, in reverse order, the columns the given helper adds.</summary>
        internal static void DropAdded(MigrationBuilder migrationBuilder, Action<MigrationBuilder> addColumns)
        {
            var added = new MigrationBuilder(migrationBuilder.ActiveProvider);
            addColumns(added);
            foreach (var column in added.Operations.OfType<AddColumnOperation>().Reverse())
                migrationBuilder.DropColumn(column.Name, column.Table);
        }

        private static void AddParameter(System.Data.Common.DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
