/*
 * Declares an EF Core migration for ProjectDbContext. It hands the MigrationBuilder to the
 * AddColumns and DropColumns helpers on the same-named class in Aura.DB.Migrations.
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
    [Migration("20260904130000_SplitClassicSupportControls")]
    public class SplitClassicSupportControls : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.SplitClassicSupportControls.AddColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.SplitClassicSupportControls.DropColumns(migrationBuilder);
        }
    }
}
