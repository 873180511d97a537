/*
 * Declares an EF Core migration for ProjectDbContext. Up calls AddSkinColumns and Down calls
 * DropSkinColumns, both static helpers on the same-named class in Aura.DB.Migrations.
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
    [Migration("20260414120500_AddProfilePlasticSolidSkin")]
    public class AddProfilePlasticSolidSkin : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddProfilePlasticSolidSkin.AddSkinColumns(migrationBuilder);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            Aura.DB.Migrations.AddProfilePlasticSolidSkin.DropSkinColumns(migrationBuilder);
        }
    }
}
