using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations
{
    /// <summary>
    /// Adds the classic support wall count with the 0 default of its limit, and its Over column.
    /// </summary>
    [DbContext(typeof(AuraDbContext))]
    [Migration("20260904120000_AddClassicSupportWallCount")]
    public class AddClassicSupportWallCount : Migration
    {
        internal static void AddColumns(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(name: "ClassicSupportWallCount", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 0);
            migrationBuilder.AddColumn<int>(name: "ClassicSupportWallCountOver", table: "Profiles", type: "INTEGER", nullable: true);
        }

        internal static void DropColumns(MigrationBuilder migrationBuilder) => SettingsDatabaseMigrationEntry.DropAdded(migrationBuilder, AddColumns);

        protected override void Up(MigrationBuilder migrationBuilder) => AddColumns(migrationBuilder);

        protected override void Down(MigrationBuilder migrationBuilder) => DropColumns(migrationBuilder);
    }
}
