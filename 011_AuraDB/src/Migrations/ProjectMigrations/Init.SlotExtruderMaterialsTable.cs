/*
 * Creates the SlotExtruderMaterials table in the SQLite schema for ProjectDbContext as part of the
 * Init migration. Each row ties one slot to a C extruder, a P extruder, a composite and a plastic,
 * all stored as required integer foreign keys. Deleting a slot removes its rows, while its
 * material and extruder references block deletion instead.
 */
using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    [DbContextAttribute(typeof(ProjectDbContext))]
    [Migration("20220329112831_Init")]
    public partial class Init : Migration
    {
        /// <summary>
        /// Applies the schema change; it is called when the database is migrated to the Init
        /// migration.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All five reference columns are non-nullable, so a row cannot be inserted without a
            // valid id for each.
            migrationBuilder.CreateTable(
                name: "SlotExtruderMaterials",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ExtruderCId = table.Column<int>(type: "INTEGER", nullable: false),
                    ExtruderPId = table.Column<int>(type: "INTEGER", nullable: false),
                    CompositeId = table.Column<int>(type: "INTEGER", nullable: false),
                    PlasticId = table.Column<int>(type: "INTEGER", nullable: false),
                    SlotId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Sqlite AUTOINCREMENT annotation on Id means ids are never reused after a
                    // row is deleted.
                    table.PrimaryKey("PK_SlotExtruderMaterials", x => x.Id);
                    // NoAction makes the database reject deleting a composite that a row still
                    // references.
                    table.ForeignKey(
                        name: "FK_SlotExtruderMaterials_Composites_CompositeId",
                        column: x => x.CompositeId,
                        principalTable: "Composites",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                    // Same NoAction rule for C extruders.
                    table.ForeignKey(
                        name: "FK_SlotExtruderMaterials_ExtruderCs_ExtruderCId",
                        column: x => x.ExtruderCId,
                        principalTable: "ExtruderCs",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                    // Same NoAction rule for P extruders.
                    table.ForeignKey(
                        name: "FK_SlotExtruderMaterials_ExtruderPs_ExtruderPId",
                        column: x => x.ExtruderPId,
                        principalTable: "ExtruderPs",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                    // Same NoAction rule for plastics.
                    table.ForeignKey(
                        name: "FK_SlotExtruderMaterials_Plastics_PlasticId",
                        column: x => x.PlasticId,
                        principalTable: "Plastics",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                    // Cascade is the one exception: deleting a slot deletes every row that
                    // references it.
                    table.ForeignKey(
                        name: "FK_SlotExtruderMaterials_Slots_SlotId",
                        column: x => x.SlotId,
                        principalTable: "Slots",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
