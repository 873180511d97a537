/*
 * Gives Classic supports their own copies of the base-pattern and interface settings in Profiles,
 * then seeds them from the existing universal columns so each profile starts with the values it
 * already had. AddColumns first adds each value column as NOT NULL with a default, plus a nullable
 * Over partner. Only after that does it run a single UPDATE that copies the universal values
 * across. That order is required because the UPDATE assigns to the new columns. Up calls
 * AddColumns, and DropColumns hands that same method to DropAdded.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations
{
    /// <remarks>
    /// The Classic base/interface values are backfilled from the universal fields already
    /// persisted (SupportBasePatternSpacing, SupportInterfaceFillType,
    /// SupportTopInterfaceSpacing, SupportBottomInterfaceSpacing, InterfaceSupportFillAngle,
    /// InterfaceSupportFillAngleStep).
    /// </remarks>
    [DbContext(typeof(Aura.DB.DbContext.AuraDbContext))]
    [Migration("20260904130000_SplitClassicSupportControls")]
    public class SplitClassicSupportControls : Migration
    {
        /// <summary>
        /// This method mixes schema changes with a data copy, unlike the AddColumns in
        /// AddClassicSupportSettings, which only adds columns.
        /// </summary>
        internal static void AddColumns(MigrationBuilder migrationBuilder)
        {
            // The default fills existing rows only between adding the column and the UPDATE below,
            // which overwrites it. It still applies to rows later inserted without a value.
            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportBasePatternSpacing",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 2.5);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportBasePatternSpacingOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            // The fill type is an INTEGER with a default of 0 and is copied below from
            // SupportInterfaceFillType.
            migrationBuilder.AddColumn<int>(
                name: "ClassicSupportInterfaceFillType",
                table: "Profiles",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ClassicSupportInterfaceFillTypeOver",
                table: "Profiles",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportTopInterfaceSpacing",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.5);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportTopInterfaceSpacingOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportBottomInterfaceSpacing",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.5);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportBottomInterfaceSpacingOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            // The angle is REAL with a default of 45.0, and its step is an INTEGER with a default
            // of 90. The UPDATE reads them from InterfaceSupportFillAngle and
            // InterfaceSupportFillAngleStep, whose names do not start with Support like the other
            // sources.
            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportInterfaceFillAngle",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 45.0);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportInterfaceFillAngleOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "ClassicSupportInterfaceFillAngleStep",
                table: "Profiles",
                type: "INTEGER",
                nullable: false,
                defaultValue: 90);

            migrationBuilder.AddColumn<int>(
                name: "ClassicSupportInterfaceFillAngleStepOver",
                table: "Profiles",
                type: "INTEGER",
                nullable: true);

            // With no WHERE clause, every profile row is overwritten. For example, a row with
            // SupportBasePatternSpacing 3.0 and SupportBasePatternSpacingOver NULL ends with
            // ClassicSupportBasePatternSpacing 3.0, not the 2.5 default, and
            // ClassicSupportBasePatternSpacingOver NULL. Each Over column is copied from its own
            // Over source, so a NULL stays NULL. All twelve source columns must exist when this
            // runs.
            migrationBuilder.Sql(
                "UPDATE Profiles SET "
                + "ClassicSupportBasePatternSpacing = SupportBasePatternSpacing, "
                + "ClassicSupportBasePatternSpacingOver = SupportBasePatternSpacingOver, "
                + "ClassicSupportInterfaceFillType = SupportInterfaceFillType, "
                + "ClassicSupportInterfaceFillTypeOver = SupportInterfaceFillTypeOver, "
                + "ClassicSupportTopInterfaceSpacing = SupportTopInterfaceSpacing, "
                + "ClassicSupportTopInterfaceSpacingOver = SupportTopInterfaceSpacingOver, "
                + "ClassicSupportBottomInterfaceSpacing = SupportBottomInterfaceSpacing, "
                + "ClassicSupportBottomInterfaceSpacingOver = SupportBottomInterfaceSpacingOver, "
                + "ClassicSupportInterfaceFillAngle = InterfaceSupportFillAngle, "
                + "ClassicSupportInterfaceFillAngleOver = InterfaceSupportFillAngleOver, "
                + "ClassicSupportInterfaceFillAngleStep = InterfaceSupportFillAngleStep, "
                + "ClassicSupportInterfaceFillAngleStepOver = InterfaceSupportFillAngleStepOver;");
        }

        /// <summary>
        /// As in the other migration, the whole AddColumns method, including its UPDATE, is passed
        /// to DropAdded.
        /// </summary>
        internal static void DropColumns(MigrationBuilder migrationBuilder) => SettingsDatabaseMigrationEntry.DropAdded(migrationBuilder, AddColumns);

        /// <summary>
        /// Up delegates entirely to AddColumns, so the column additions and the backfill run in the
        /// order written there.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) => AddColumns(migrationBuilder);
    }
}
