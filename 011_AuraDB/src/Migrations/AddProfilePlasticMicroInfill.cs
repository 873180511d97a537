/*
 * Adds six micro infill settings to the Profiles table. Each setting is a NOT NULL column with a
 * default, paired with a nullable column of the same type named with the suffix Over. The add
 * method is shared by Up and, as a delegate, by DropMicroInfillColumns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Aura.DB.DbContext;

#nullable disable

namespace Aura.DB.Migrations
{
    [DbContext(typeof(AuraDbContext))]
    [Migration("20260618120000_AddProfilePlasticMicroInfill")]
    public partial class AddProfilePlasticMicroInfill : Migration
    {
        /// <summary>
        /// Twelve AddColumn calls, two per setting, mixing INTEGER and REAL types.
        /// </summary>
        internal static void AddMicroInfillColumns(MigrationBuilder migrationBuilder)
        {
            // The pattern is kept as an int. Existing rows get 0, and the Over column stays NULL.
            migrationBuilder.AddColumn<int>(name: "InfillPMicroFillPattern", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 0);
            migrationBuilder.AddColumn<int>(name: "InfillPMicroFillPatternOver", table: "Profiles", type: "INTEGER", nullable: true);
            migrationBuilder.AddColumn<double>(name: "InfillPMicroExtrusionMultP", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.0);
            migrationBuilder.AddColumn<double>(name: "InfillPMicroExtrusionMultPOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<double>(name: "InfillPMicroEWCoeff", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.0);
            migrationBuilder.AddColumn<double>(name: "InfillPMicroEWCoeffOver", table: "Profiles", type: "REAL", nullable: true);
            // Speed is an INTEGER column, so only whole values are stored. Existing profiles start
            // at 100.
            migrationBuilder.AddColumn<int>(name: "InfillPMicroSpeed", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 100);
            migrationBuilder.AddColumn<int>(name: "InfillPMicroSpeedOver", table: "Profiles", type: "INTEGER", nullable: true);
            migrationBuilder.AddColumn<double>(name: "InfillPMicroFillAngle", table: "Profiles", type: "REAL", nullable: false, defaultValue: 45.0);
            migrationBuilder.AddColumn<double>(name: "InfillPMicroFillAngleOver", table: "Profiles", type: "REAL", nullable: true);
            // The default of 0.0 gives existing rows no extension.
            migrationBuilder.AddColumn<double>(name: "InfillPMicroInfillExtension", table: "Profiles", type: "REAL", nullable: false, defaultValue: 0.0);
            migrationBuilder.AddColumn<double>(name: "InfillPMicroInfillExtensionOver", table: "Profiles", type: "REAL", nullable: true);
        }

        /// <summary>
        /// Reuses AddMicroInfillColumns as the delegate for DropAdded, so no second list of column
        /// names is kept.
        /// </summary>
        internal static void DropMicroInfillColumns(MigrationBuilder migrationBuilder) => SettingsDatabaseMigrationEntry.DropAdded(migrationBuilder, AddMicroInfillColumns);

        /// <summary>
        /// Up only adds, through the same method DropMicroInfillColumns refers to.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) => AddMicroInfillColumns(migrationBuilder);
    }
}
