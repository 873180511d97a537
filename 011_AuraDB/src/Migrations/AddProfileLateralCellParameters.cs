/*
 * Adds seven infill cell settings to the Profiles table, each as a NOT NULL REAL with a default
 * plus a nullable REAL named the same with the suffix Over. Up runs AddColumns, and DropColumns
 * hands that same method to SettingsDatabaseMigrationEntry.DropAdded.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Aura.DB.DbContext;

#nullable disable

namespace Aura.DB.Migrations
{
    [DbContext(typeof(AuraDbContext))]
    [Migration("20260901120000_AddProfileLateralCellParameters")]
    public partial class AddProfileLateralCellParameters : Migration
    {
        /// <summary>
        /// Fourteen AddColumn calls, two per setting. A setting added later needs both its value
        /// column and its Over column here.
        /// </summary>
        internal static void AddColumns(MigrationBuilder migrationBuilder)
        {
            // A NOT NULL column added to a table that already has rows needs a value for them,
            // which defaultValue supplies. A profile saved before this migration reads -45.0 here
            // and 45.0 in the second angle, while its Over columns, having no default, read NULL.
            migrationBuilder.AddColumn<double>(name: "InfillPLateralGridAngle1Degree", table: "Profiles", type: "REAL", nullable: false, defaultValue: -45.0);
            migrationBuilder.AddColumn<double>(name: "InfillPLateralGridAngle1DegreeOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<double>(name: "InfillPLateralGridAngle2Degree", table: "Profiles", type: "REAL", nullable: false, defaultValue: 45.0);
            migrationBuilder.AddColumn<double>(name: "InfillPLateralGridAngle2DegreeOver", table: "Profiles", type: "REAL", nullable: true);
            
            migrationBuilder.AddColumn<double>(name: "InfillPLateralTrianglesSideAngleDegree", table: "Profiles", type: "REAL", nullable: false, defaultValue: 30.0);
            migrationBuilder.AddColumn<double>(name: "InfillPLateralTrianglesSideAngleDegreeOver", table: "Profiles", type: "REAL", nullable: true);

            migrationBuilder.AddColumn<double>(name: "InfillPLateralHoneycombOverhangAngleDegree", table: "Profiles", type: "REAL", nullable: false, defaultValue: 60.0);
            migrationBuilder.AddColumn<double>(name: "InfillPLateralHoneycombOverhangAngleDegreeOver", table: "Profiles", type: "REAL", nullable: true);

            migrationBuilder.AddColumn<double>(name: "InfillPOctahedralCellsSideAngleDegree", table: "Profiles", type: "REAL", nullable: false, defaultValue: 35.26438968);
            migrationBuilder.AddColumn<double>(name: "InfillPOctahedralCellsSideAngleDegreeOver", table: "Profiles", type: "REAL", nullable: true);

            // Stored as REAL although named as a percent, so fractional values fit. Existing rows
            // start at 60.0.
            migrationBuilder.AddColumn<double>(name: "InfillPOctahedralCellsMinLayerOverlapPercent", table: "Profiles", type: "REAL", nullable: false, defaultValue: 60.0);
            migrationBuilder.AddColumn<double>(name: "InfillPOctahedralCellsMinLayerOverlapPercentOver", table: "Profiles", type: "REAL", nullable: true);

            migrationBuilder.AddColumn<double>(name: "InfillPCuboidalCellsHeightRatio", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.0);
            migrationBuilder.AddColumn<double>(name: "InfillPCuboidalCellsHeightRatioOver", table: "Profiles", type: "REAL", nullable: true);
        }

        /// <summary>
        /// Passes AddColumns as a delegate rather than naming the columns again, so the column list
        /// lives only in AddColumns.
        /// </summary>
        internal static void DropColumns(MigrationBuilder migrationBuilder) => SettingsDatabaseMigrationEntry.DropAdded(migrationBuilder, AddColumns);

        /// <summary>
        /// Up is exactly one AddColumns call.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) => AddColumns(migrationBuilder);
    }
}
