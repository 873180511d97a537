/*
 * Adds the Classic support settings to the Profiles table in one migration whose Up simply calls
 * AddColumns. Each setting is a pair of columns. The first is a NOT NULL value column with a
 * default, which every existing row receives when the column is added. The second is a nullable
 * companion ending in Over, which starts NULL for every existing row. Column types follow SQLite
 * storage classes, with booleans kept as INTEGER, and DropColumns reuses AddColumns instead of
 * keeping its own list of names.
 */
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations
{
    /// <summary>
    /// These attributes bind the migration to AuraDbContext and give it an id that sorts before
    /// SplitClassicSupportControls. That later migration reads SupportBasePatternSpacing and both
    /// interface spacing columns that are added here.
    /// </summary>
    [DbContext(typeof(AuraDbContext))]
    [Migration("20260903120000_AddClassicSupportSettings")]
    public class AddClassicSupportSettings : Migration
    {
        /// <summary>
        /// Kept internal static and separate from Up so that DropColumns can pass it as a delegate.
        /// It only adds columns and copies no data, so existing rows end up holding the defaults
        /// given here.
        /// </summary>
        internal static void AddColumns(MigrationBuilder migrationBuilder)
        {
            // Every existing profile row gets 0 for this setting. No UPDATE follows in this
            // migration, so the value is never taken from an older column.
            migrationBuilder.AddColumn<int>(
                name: "ClassicSupportBasePattern",
                table: "Profiles",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Over columns are nullable and have no default, so existing rows read NULL here,
            // unlike their value columns.
            migrationBuilder.AddColumn<int>(
                name: "ClassicSupportBasePatternOver",
                table: "Profiles",
                type: "INTEGER",
                nullable: true);

            // Existing rows receive the spacing defaults: 2.5 here, and 0.5 for both interface
            // spacings below.
            migrationBuilder.AddColumn<double>(
                name: "SupportBasePatternSpacing",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 2.5);

            migrationBuilder.AddColumn<double>(
                name: "SupportBasePatternSpacingOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "SupportTopInterfaceSpacing",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.5);

            migrationBuilder.AddColumn<double>(
                name: "SupportTopInterfaceSpacingOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "SupportBottomInterfaceSpacing",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.5);

            migrationBuilder.AddColumn<double>(
                name: "SupportBottomInterfaceSpacingOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            // The angle is stored as whole INTEGER degrees with a default of 30, unlike the REAL
            // distances and spacings around it.
            migrationBuilder.AddColumn<int>(
                name: "SupportThresholdAngleDegree",
                table: "Profiles",
                type: "INTEGER",
                nullable: false,
                defaultValue: 30);

            migrationBuilder.AddColumn<int>(
                name: "SupportThresholdAngleDegreeOver",
                table: "Profiles",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportTopZDistance",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.2);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportTopZDistanceOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportBottomZDistance",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.2);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportBottomZDistanceOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            // A bool default of true is stored as 1 in this INTEGER column, so existing rows start
            // with the setting enabled. ClassicSupportRemoveSmallOverhang below starts the same
            // way.
            migrationBuilder.AddColumn<bool>(
                name: "ClassicSupportUseIndependentLayerHeight",
                table: "Profiles",
                type: "INTEGER",
                nullable: false,
                defaultValue: true);

            migrationBuilder.AddColumn<bool>(
                name: "ClassicSupportUseIndependentLayerHeightOver",
                table: "Profiles",
                type: "INTEGER",
                nullable: true);

            // The defaults 0.08 here and 0.28 for the max keep the minimum below the maximum for
            // existing rows. The migration adds no check tying the two together.
            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportMinLayerHeight",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.08);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportMinLayerHeightOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportMaxLayerHeight",
                table: "Profiles",
                type: "REAL",
                nullable: false,
                defaultValue: 0.28);

            migrationBuilder.AddColumn<double>(
                name: "ClassicSupportMaxLayerHeightOver",
                table: "Profiles",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "ClassicSupportRemoveSmallOverhang",
                table: "Profiles",
                type: "INTEGER",
                nullable: false,
                defaultValue: true);

            migrationBuilder.AddColumn<bool>(
                name: "ClassicSupportRemoveSmallOverhangOver",
                table: "Profiles",
                type: "INTEGER",
                nullable: true);
        }

        /// <summary>
        /// AddColumns itself is handed over rather than a second list of column names, so a column
        /// added above needs no matching entry here.
        /// </summary>
        internal static void DropColumns(MigrationBuilder migrationBuilder) => SettingsDatabaseMigrationEntry.DropAdded(migrationBuilder, AddColumns);

        /// <summary>
        /// Up only adds columns and leaves the existing Support* columns, which hold the same kinds
        /// of values, untouched.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) => AddColumns(migrationBuilder);
    }
}
