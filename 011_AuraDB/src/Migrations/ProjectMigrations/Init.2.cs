#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Aura.DB.Migrations.ProjectMigrations {
    public partial class Init : Migration
    {
        /// <summary>
        /// Drops every project-store table, so any data held in them is lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Keep this order: with foreign key enforcement on, dropping a table that another
            // table still references can fail.
            migrationBuilder.DropTable (name: "LayupRules");

            migrationBuilder.DropTable (name: "MaskRules");

            migrationBuilder.DropTable (name: "ProfileMaterials");

            migrationBuilder.DropTable (name: "Projects");

            migrationBuilder.DropTable (name: "SettingsSets");

            migrationBuilder.DropTable (name: "Parts");

            migrationBuilder.DropTable (name: "Profiles");

            migrationBuilder.DropTable (name: "SlotExtruderMaterials");

            migrationBuilder.DropTable (name: "Composites");

            migrationBuilder.DropTable (name: "ExtruderCs");

            migrationBuilder.DropTable (name: "ExtruderPs");

            migrationBuilder.DropTable (name: "Plastics");

            migrationBuilder.DropTable (name: "Slots");

            migrationBuilder.DropTable (name: "Printers");
        }
    }
}
