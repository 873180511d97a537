/*
 * An EF Core migration bound to ProjectDbContext. Up and Down pass the builder to the AddColumns
 * and DropColumns helpers of Aura.DB.Migrations.SplitSupportGeometryOwnership.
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
    [Migration("20260904170000_SplitSupportGeometryOwnership")]
    public class SplitSupportGeometryOwnership : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.SplitSupportGeometryOwnership.AddColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.SplitSupportGeometryOwnership.DropColumns(migrationBuilder);
        }
    }
}
