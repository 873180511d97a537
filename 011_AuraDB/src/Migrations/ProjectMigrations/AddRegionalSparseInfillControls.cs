/*
 * Adds three non-nullable columns to both the LayupRules and MaskRules tables:
 * InfillPCellularMultiLineCount, InfillPCellularAnchorLengthMM and
 * InfillPCellularAnchorMaximumLengthMM. Down drops the same three columns from both tables.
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
    [Migration("20260929120000_AddRegionalSparseInfillControls")]
    public class AddRegionalSparseInfillControls : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // One loop over both table names gives the two tables an identical set of new columns,
            // with the same types and defaults.
            foreach (string table in new[] { "LayupRules", "MaskRules" })
            {
                // Because the column is non-nullable, existing rows need a default. Each existing
                // row gets 1 here.
                migrationBuilder.AddColumn<int>(
                    name: "InfillPCellularMultiLineCount",
                    table: table,
                    type: "INTEGER",
                    nullable: false,
                    defaultValue: 1);
                // Existing rows start with an anchor length of 2.0.
                migrationBuilder.AddColumn<double>(
                    name: "InfillPCellularAnchorLengthMM",
                    table: table,
                    type: "REAL",
                    nullable: false,
                    defaultValue: 2.0);
                // Existing rows start with a maximum anchor length of 20.0, ten times the 2.0
                // given above.
                migrationBuilder.AddColumn<double>(
                    name: "InfillPCellularAnchorMaximumLengthMM",
                    table: table,
                    type: "REAL",
                    nullable: false,
                    defaultValue: 20.0);
            }
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The same two tables and three column names as in Up, so a rollback removes exactly
            // what Up added.
            foreach (string table in new[] { "LayupRules", "MaskRules" })
            {
                migrationBuilder.DropColumn(
                    name: "InfillPCellularMultiLineCount",
                    table: table);
                migrationBuilder.DropColumn(
                    name: "InfillPCellularAnchorLengthMM",
                    table: table);
                migrationBuilder.DropColumn(
                    name: "InfillPCellularAnchorMaximumLengthMM",
                    table: table);
            }
        }
    }
}
