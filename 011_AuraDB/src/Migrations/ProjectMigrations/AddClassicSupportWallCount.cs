/*
 * An EF Core migration bound to ProjectDbContext by its attributes. It delegates both directions
 * to the static helpers of Aura.DB.Migrations.AddClassicSupportWallCount, giving them the
 * MigrationBuilder EF Core supplies.
 */
using Aura.DB;
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    [DbContext(typeof(ProjectDbContext))]
    [Migration("20260904120000_AddClassicSupportWallCount")]
    public class AddClassicSupportWallCount : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddClassicSupportWallCount.AddColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // EF Core runs Down when the database is rolled back past this migration. The builder
            // goes to the helper's DropColumns step.
            Aura.DB.Migrations.AddClassicSupportWallCount.DropColumns(migrationBuilder);
        }
    }
}
