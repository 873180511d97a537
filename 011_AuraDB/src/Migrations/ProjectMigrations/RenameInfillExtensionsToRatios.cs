/*
 * An EF Core migration for ProjectDbContext that forwards to static helpers on the same-named
 * class in Aura.DB.Migrations. Up calls RenameColumns and Down calls RestoreColumns.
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
    [Migration("20260723120000_RenameInfillExtensionsToRatios")]
    public class RenameInfillExtensionsToRatios : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.RenameInfillExtensionsToRatios.RenameColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.RenameInfillExtensionsToRatios.RestoreColumns(migrationBuilder);
        }
    }
}
