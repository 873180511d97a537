/*
 * Wires an EF Core migration for ProjectDbContext to the static helpers of the same-named class in
 * Aura.DB.Migrations. Up hands the builder to AddColumns and Down hands it to DropColumns.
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
    [Migration("20260901120000_AddProfileLateralCellParameters")]
    public class AddProfileLateralCellParameters : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddProfileLateralCellParameters.AddColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddProfileLateralCellParameters.DropColumns(migrationBuilder);
        }
    }
}
