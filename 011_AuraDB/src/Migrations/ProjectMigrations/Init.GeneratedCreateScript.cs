#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Aura.DB.Migrations.ProjectMigrations {
    public partial class Init : Migration
    {
        /// <summary>
        /// Creates the project-store tables as ProjectDbContext maps them today: the migrations that
        /// lead from this one's model to today's are not in the repository, and the later ones
        /// that are (AddProfilePlasticSolidSkin ... AddRegionalSparseInfillControls) add columns
        /// this model already holds, so they stay out of the build.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            using var model = new global::Aura.DB.DbContext.ProjectDbContext(new DbContextOptionsBuilder<global::Aura.DB.DbContext.ProjectDbContext>().UseSqlite().Options);
            migrationBuilder.Sql(model.Database.GenerateCreateScript());
        }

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
