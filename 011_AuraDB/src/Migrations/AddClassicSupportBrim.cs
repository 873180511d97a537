/*
 * Adds a classic-support brim width and an auto-brim flag to the Profiles table, each with a
 * nullable companion column ending in Over, and removes all four on rollback. Up and Down only
 * call the two internal static helpers, which hold the actual column changes.
 */
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations;

[DbContext(typeof(AuraDbContext))]
[Migration("20260907120000_AddClassicSupportBrim")]
public class AddClassicSupportBrim : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        AddColumns(migrationBuilder);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        DropColumns(migrationBuilder);
    }

    internal static void AddColumns(MigrationBuilder migrationBuilder)
    {
        // This column is non-nullable, so the 0.0 default is what every existing row receives when
        // the column is added.
        migrationBuilder.AddColumn<double>(
            name: "ClassicSupportBrimWidth",
            table: "Profiles",
            type: "REAL",
            nullable: false,
            defaultValue: 0.0);
        // The Over column is nullable and has no default, so existing rows get NULL here.
        migrationBuilder.AddColumn<double>(
            name: "ClassicSupportBrimWidthOver",
            table: "Profiles",
            type: "REAL",
            nullable: true);

        migrationBuilder.AddColumn<bool>(
            name: "ClassicSupportAutoBrim",
            table: "Profiles",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);
        migrationBuilder.AddColumn<bool>(
            name: "ClassicSupportAutoBrimOver",
            table: "Profiles",
            type: "INTEGER",
            nullable: true);
    }

    internal static void DropColumns(MigrationBuilder migrationBuilder)
    {
        // The columns are dropped in the reverse of the order they were added.
        migrationBuilder.DropColumn(name: "ClassicSupportAutoBrimOver", table: "Profiles");
        migrationBuilder.DropColumn(name: "ClassicSupportAutoBrim", table: "Profiles");
        migrationBuilder.DropColumn(name: "ClassicSupportBrimWidthOver", table: "Profiles");
        migrationBuilder.DropColumn(name: "ClassicSupportBrimWidth", table: "Profiles");
    }
}
