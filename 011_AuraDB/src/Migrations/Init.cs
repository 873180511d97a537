/*
 * Reverses the Init migration for the Aura database by removing every table it defines.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Aura.DB.DbContext;

#nullable disable

namespace Aura.DB.Migrations
{
    public partial class Init : Migration
    {
        /// <summary>
        /// EF Core runs Down when the database is rolled back past Init; it drops eight tables in
        /// the order listed, one DropTable operation per table.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ExtruderCs");

            migrationBuilder.DropTable(
                name: "ExtruderPs");

            migrationBuilder.DropTable(
                name: "ProfileMaterials");

            migrationBuilder.DropTable(
                name: "Slots");

            migrationBuilder.DropTable(
                name: "Composites");

            migrationBuilder.DropTable(
                name: "Plastics");

            migrationBuilder.DropTable(
                name: "Profiles");

            migrationBuilder.DropTable(
                name: "Printers");
        }
    }
}
