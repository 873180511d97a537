/*
 * Declares an EF Core migration for ProjectDbContext whose schema work is delegated. Up calls
 * AddColumns and Down calls DropColumns on the same-named class in Aura.DB.Migrations, passing
 * along the builder.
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
    [Migration("20260903120000_AddClassicSupportSettings")]
    public class AddClassicSupportSettings : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddClassicSupportSettings.AddColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddClassicSupportSettings.DropColumns(migrationBuilder);
        }
    }
}
