/*
 * Adds solid skin settings for three skin groups (bottom, top intermediate and top most) to the
 * Profiles table. Each group carries the same six settings with the same defaults, and each
 * setting is a NOT NULL column plus a nullable column named with the suffix Over. Up calls
 * AddSkinColumns, and DropSkinColumns passes that method to
 * SettingsDatabaseMigrationEntry.DropAdded, so both directions refer to one list.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Aura.DB.DbContext;

#nullable disable

namespace Aura.DB.Migrations
{
    [DbContext(typeof(AuraDbContext))]
    [Migration("20260414120000_AddProfilePlasticSolidSkin")]
    public partial class AddProfilePlasticSolidSkin : Migration
    {
        /// <summary>
        /// Thirty-six AddColumn calls: three groups, six settings each, two columns per setting. A
        /// setting added to one group and not the others breaks the matching shape the three blocks
        /// share.
        /// </summary>
        internal static void AddSkinColumns(MigrationBuilder migrationBuilder)
        {
            // The pattern is an INTEGER defaulting to 0. Every NOT NULL column needs a default
            // because rows already in Profiles must receive a value when the column is added.
            migrationBuilder.AddColumn<int>(name: "BottomSkinInfillPattern", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 0);
            migrationBuilder.AddColumn<int>(name: "BottomSkinInfillPatternOver", table: "Profiles", type: "INTEGER", nullable: true);
            migrationBuilder.AddColumn<double>(name: "BottomSkinExtrusionMultP", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.0);
            migrationBuilder.AddColumn<double>(name: "BottomSkinExtrusionMultPOver", table: "Profiles", type: "REAL", nullable: true);
            // The EW coefficient defaults to 1.2 here, unlike the 1.0 used for the micro infill
            // coefficient. A profile that existed before this migration therefore reads 1.2 in
            // each group.
            migrationBuilder.AddColumn<double>(name: "BottomSkinEWCoeff", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.2);
            migrationBuilder.AddColumn<double>(name: "BottomSkinEWCoeffOver", table: "Profiles", type: "REAL", nullable: true);
            // The speed is an INTEGER defaulting to 50, half the micro infill speed default of
            // 100.
            migrationBuilder.AddColumn<int>(name: "BottomSkinSpeed", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 50);
            migrationBuilder.AddColumn<int>(name: "BottomSkinSpeedOver", table: "Profiles", type: "INTEGER", nullable: true);
            // The angle defaults to 45.0 and the extension to 0.0, the same values the micro
            // infill columns use.
            migrationBuilder.AddColumn<double>(name: "BottomSkinInfillAngle", table: "Profiles", type: "REAL", nullable: false, defaultValue: 45.0);
            migrationBuilder.AddColumn<double>(name: "BottomSkinInfillAngleOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<double>(name: "BottomSkinInfillExtension", table: "Profiles", type: "REAL", nullable: false, defaultValue: 0.0);
            migrationBuilder.AddColumn<double>(name: "BottomSkinInfillExtensionOver", table: "Profiles", type: "REAL", nullable: true);

            // This block repeats the bottom block's types and defaults under the
            // TopIntermediateSkin prefix. After migration, an existing row reads 0, 1.0, 1.2, 50,
            // 45.0 and 0.0 across its six value columns and NULL in all six Over columns.
            migrationBuilder.AddColumn<int>(name: "TopIntermediateSkinInfillPattern", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 0);
            migrationBuilder.AddColumn<int>(name: "TopIntermediateSkinInfillPatternOver", table: "Profiles", type: "INTEGER", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinExtrusionMultP", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.0);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinExtrusionMultPOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinEWCoeff", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.2);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinEWCoeffOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<int>(name: "TopIntermediateSkinSpeed", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 50);
            migrationBuilder.AddColumn<int>(name: "TopIntermediateSkinSpeedOver", table: "Profiles", type: "INTEGER", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinInfillAngle", table: "Profiles", type: "REAL", nullable: false, defaultValue: 45.0);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinInfillAngleOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinInfillExtension", table: "Profiles", type: "REAL", nullable: false, defaultValue: 0.0);
            migrationBuilder.AddColumn<double>(name: "TopIntermediateSkinInfillExtensionOver", table: "Profiles", type: "REAL", nullable: true);

            // The third group repeats the same six settings and defaults under the TopMostSkin
            // prefix. It brings the total to eighteen value columns and eighteen Over columns.
            migrationBuilder.AddColumn<int>(name: "TopMostSkinInfillPattern", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 0);
            migrationBuilder.AddColumn<int>(name: "TopMostSkinInfillPatternOver", table: "Profiles", type: "INTEGER", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinExtrusionMultP", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.0);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinExtrusionMultPOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinEWCoeff", table: "Profiles", type: "REAL", nullable: false, defaultValue: 1.2);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinEWCoeffOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<int>(name: "TopMostSkinSpeed", table: "Profiles", type: "INTEGER", nullable: false, defaultValue: 50);
            migrationBuilder.AddColumn<int>(name: "TopMostSkinSpeedOver", table: "Profiles", type: "INTEGER", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinInfillAngle", table: "Profiles", type: "REAL", nullable: false, defaultValue: 45.0);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinInfillAngleOver", table: "Profiles", type: "REAL", nullable: true);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinInfillExtension", table: "Profiles", type: "REAL", nullable: false, defaultValue: 0.0);
            migrationBuilder.AddColumn<double>(name: "TopMostSkinInfillExtensionOver", table: "Profiles", type: "REAL", nullable: true);
        }

        /// <summary>
        /// The reverse step gets the column list by reference to AddSkinColumns rather than by
        /// repeating the names. Changing AddSkinColumns changes what DropAdded is given.
        /// </summary>
        internal static void DropSkinColumns(MigrationBuilder migrationBuilder) => SettingsDatabaseMigrationEntry.DropAdded(migrationBuilder, AddSkinColumns);

        /// <summary>
        /// Up adds all thirty-six columns in one call and does nothing else.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder) => AddSkinColumns(migrationBuilder);
    }
}
