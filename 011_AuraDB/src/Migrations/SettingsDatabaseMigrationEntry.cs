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
    /// nullability and default, and the migration's data statements run only when it added one.
    /// Running it again changes nothing.
    /// </summary>
    public static class SettingsDatabaseMigrationEntry
    {
        private static readonly Action<MigrationBuilder>[] SettingsMigrations =
        {
            AddProfilePlasticSolidSkin.AddSkinColumns,
            AddProfilePlasticMicroInfill.AddMicroInfillColumns,
            AddProfileLateralCellParameters.AddColumns,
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
            foreach (var column in builder.Operations.OfType<AddColumnOperation>())
            {
                await using var check = connection.CreateCommand();
                check.CommandText = "SELECT COUNT(*) FROM pragma_table_info($table) WHERE name = $column;";
                AddParameter(check, "$table", column.Table);
                AddParameter(check, "$column", column.Name);
                if (Convert.ToInt64(await check.ExecuteScalarAsync(cancellationToken)) > 0)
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

        private static void AddParameter(System.Data.Common.DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
