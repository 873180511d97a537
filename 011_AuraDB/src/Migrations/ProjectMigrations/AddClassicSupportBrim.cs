/*
 * Registers an EF Core migration for ProjectDbContext. Its Up and Down steps pass the
 * MigrationBuilder to static AddColumns and DropColumns helpers on a class of the same name in
 * Aura.DB.Migrations.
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
    [Migration("20260907120000_AddClassicSupportBrim")]
    public class AddClassicSupportBrim : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The name is fully qualified because, inside this namespace, a bare
            // AddClassicSupportBrim would bind to this migration class itself.
            Aura.DB.Migrations.AddClassicSupportBrim.AddColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddClassicSupportBrim.DropColumns(migrationBuilder);
        }
    }
}
