using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations
{
    /// <summary>
    /// Renames the skin and micro infill extension columns to the ratio names the Profile entity
    /// carries (InfillExtension becomes InfillExtendIntoPerimeterRatio); stored values are kept.
    /// </summary>
    [DbContext(typeof(AuraDbContext))]
    [Migration("20260723120000_RenameInfillExtensionsToRatios")]
    public class RenameInfillExtensionsToRatios : Migration
    {
        private static readonly string[] Settings =
            { "BottomSkin", "TopIntermediateSkin", "TopMostSkin", "InfillPMicro" };

        internal static void RenameColumns(MigrationBuilder migrationBuilder)
        {
            foreach (var setting in Settings)
                foreach (var suffix in new[] { "", "Over" })
                    migrationBuilder.RenameColumn(setting + "InfillExtension" + suffix, "Profiles", setting + "InfillExtendIntoPerimeterRatio" + suffix);
        }

        internal static void RestoreColumns(MigrationBuilder migrationBuilder)
        {
            foreach (var setting in Settings)
                foreach (var suffix in new[] { "", "Over" })
                    migrationBuilder.RenameColumn(setting + "InfillExtendIntoPerimeterRatio" + suffix, "Profiles", setting + "InfillExtension" + suffix);
        }

        protected override void Up(MigrationBuilder migrationBuilder) => RenameColumns(migrationBuilder);

        protected override void Down(MigrationBuilder migrationBuilder) => RestoreColumns(migrationBuilder);
    }
}
