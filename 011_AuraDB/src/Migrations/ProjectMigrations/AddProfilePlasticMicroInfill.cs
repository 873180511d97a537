/*
 * An EF Core migration for ProjectDbContext. Up forwards the MigrationBuilder to
 * AddMicroInfillColumns and Down forwards it to DropMicroInfillColumns, both on the same-named
 * class in Aura.DB.Migrations.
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
    [Migration("20260618120000_AddProfilePlasticMicroInfill")]
    public class AddProfilePlasticMicroInfill : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Qualified with Aura.DB.Migrations so the call reaches the helper class rather than
            // this migration class, which has the same simple name.
            Aura.DB.Migrations.AddProfilePlasticMicroInfill.AddMicroInfillColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddProfilePlasticMicroInfill.DropMicroInfillColumns(migrationBuilder);
        }
    }
}
