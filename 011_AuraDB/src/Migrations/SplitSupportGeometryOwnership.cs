/*
 * Splits support settings in the Profiles table into separate classic and tree columns, each
 * paired with a nullable Over column. It then copies the current values from the shared Support*
 * columns into the new ones, so existing profiles keep their settings. The UPDATE has to come
 * after every AddColumn call, because it writes into columns those calls create. Down drops each
 * new column together with its Over partner. Neither direction changes the shared source columns.
 */
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Aura.DB.Migrations;

[DbContext(typeof(AuraDbContext))]
[Migration("20260904170000_SplitSupportGeometryOwnership")]
public class SplitSupportGeometryOwnership : Migration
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
        // Each default fills existing rows only until the UPDATE below overwrites them. It then
        // stays as the column default. For example, ClassicSupportXYDistance starts at 0.4 and is
        // then replaced by each row's SupportXYDistance.
        AddDouble(migrationBuilder, "Profiles", "ClassicSupportBaseFillAngle", 0.0);
        AddDouble(migrationBuilder, "Profiles", "ClassicSupportXYDistance", 0.4);
        AddDouble(migrationBuilder, "Profiles", "ClassicSupportExpansion", 0.0);
        AddDouble(migrationBuilder, "Profiles", "TreeSupportExpansion", 0.0);
        AddDouble(migrationBuilder, "Profiles", "TreeSupportTopZDistance", 0.2);
        AddDouble(migrationBuilder, "Profiles", "TreeSupportBottomZDistance", 0.2);
        AddDouble(migrationBuilder, "Profiles", "TreeSupportTopInterfaceSpacing", 0.5);
        AddDouble(migrationBuilder, "Profiles", "TreeSupportBottomInterfaceSpacing", 0.5);

        // Integer settings are added inline because AddDouble only creates REAL columns. They
        // follow the same pattern: a non-null base column plus a nullable Over column.
        migrationBuilder.AddColumn<int>(
            name: "TreeSupportInterfaceFillType",
            table: "Profiles",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);
        migrationBuilder.AddColumn<int>(
            name: "TreeSupportInterfaceFillTypeOver",
            table: "Profiles",
            type: "INTEGER",
            nullable: true);

        AddDouble(migrationBuilder, "Profiles", "TreeSupportInterfaceFillAngle", 45.0);

        // Existing rows start with a step of 90 until the copy below replaces it with
        // InterfaceSupportFillAngleStep.
        migrationBuilder.AddColumn<int>(
            name: "TreeSupportInterfaceFillAngleStep",
            table: "Profiles",
            type: "INTEGER",
            nullable: false,
            defaultValue: 90);
        migrationBuilder.AddColumn<int>(
            name: "TreeSupportInterfaceFillAngleStepOver",
            table: "Profiles",
            type: "INTEGER",
            nullable: true);

        // The UPDATE has no WHERE clause, so it rewrites every profile row.
        // ClassicSupportExpansion and TreeSupportExpansion both read SupportExpansion, so they
        // start out equal. The tree interface angle and step are taken from the
        // InterfaceSupportFillAngle columns. Passing suppressTransaction false keeps this
        // statement inside the migration's transaction.
        migrationBuilder.Sql(@"
UPDATE Profiles SET
    ClassicSupportBaseFillAngle = SupportFillAngle,
    ClassicSupportBaseFillAngleOver = SupportFillAngleOver,
    ClassicSupportXYDistance = SupportXYDistance,
    ClassicSupportXYDistanceOver = SupportXYDistanceOver,
    ClassicSupportExpansion = SupportExpansion,
    ClassicSupportExpansionOver = SupportExpansionOver,
    TreeSupportExpansion = SupportExpansion,
    TreeSupportExpansionOver = SupportExpansionOver,
    TreeSupportTopZDistance = SupportTopZDistance,
    TreeSupportTopZDistanceOver = SupportTopZDistanceOver,
    TreeSupportBottomZDistance = SupportBottomZDistance,
    TreeSupportBottomZDistanceOver = SupportBottomZDistanceOver,
    TreeSupportTopInterfaceSpacing = SupportTopInterfaceSpacing,
    TreeSupportTopInterfaceSpacingOver = SupportTopInterfaceSpacingOver,
    TreeSupportBottomInterfaceSpacing = SupportBottomInterfaceSpacing,
    TreeSupportBottomInterfaceSpacingOver = SupportBottomInterfaceSpacingOver,
    TreeSupportInterfaceFillType = SupportInterfaceFillType,
    TreeSupportInterfaceFillTypeOver = SupportInterfaceFillTypeOver,
    TreeSupportInterfaceFillAngle = InterfaceSupportFillAngle,
    TreeSupportInterfaceFillAngleOver = InterfaceSupportFillAngleOver,
    TreeSupportInterfaceFillAngleStep = InterfaceSupportFillAngleStep,
    TreeSupportInterfaceFillAngleStepOver = InterfaceSupportFillAngleStepOver;", suppressTransaction: false);
    }

    internal static void DropColumns(MigrationBuilder migrationBuilder)
    {
        // This list must match the base names created in AddColumns, since each entry drops two
        // columns.
        string[] names =
        {
            "ClassicSupportBaseFillAngle",
            "ClassicSupportXYDistance",
            "ClassicSupportExpansion",
            "TreeSupportExpansion",
            "TreeSupportTopZDistance",
            "TreeSupportBottomZDistance",
            "TreeSupportTopInterfaceSpacing",
            "TreeSupportBottomInterfaceSpacing",
            "TreeSupportInterfaceFillType",
            "TreeSupportInterfaceFillAngle",
            "TreeSupportInterfaceFillAngleStep"
        };
        foreach (string name in names)
        {
            migrationBuilder.DropColumn(name, "Profiles");
            // Each Over column is dropped by appending the same suffix that AddDouble and the
            // inline AddColumn calls used when creating it.
            migrationBuilder.DropColumn(name + "Over", "Profiles");
        }
    }

    /// <summary>
    /// Adds a non-null REAL column with the given default and a nullable REAL column named name
    /// plus Over. For example, calling it with TreeSupportTopZDistance and 0.2 creates
    /// TreeSupportTopZDistance with a default of 0.2 and TreeSupportTopZDistanceOver with no
    /// default.
    /// </summary>
    private static void AddDouble(
        MigrationBuilder migrationBuilder,
        string table,
        string name,
        double defaultValue)
    {
        migrationBuilder.AddColumn<double>(
            name: name,
            table: table,
            type: "REAL",
            nullable: false,
            defaultValue: defaultValue);
        migrationBuilder.AddColumn<double>(
            name: name + "Over",
            table: table,
            type: "REAL",
            nullable: true);
    }
}
