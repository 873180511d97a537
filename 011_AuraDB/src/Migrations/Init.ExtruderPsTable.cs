/*
 * Part of the Init migration's Up step: it creates the SQLite table ExtruderPs, where each row
 * holds one set of float measurements and an optional Port text for a printer. Rows are tied to
 * Printers through PrinterId.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Aura.DB.Migrations
{
    public partial class Init : Migration
    {
        /// <summary>
        /// Up applies the migration. Every measurement column is declared non-nullable, and Port is
        /// the only column that accepts null.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column types use SQLite storage classes: int maps to INTEGER, float to REAL and
            // string to TEXT.
            migrationBuilder.CreateTable(
                name: "ExtruderPs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PrinterId = table.Column<int>(type: "INTEGER", nullable: false),
                    Diameter = table.Column<float>(type: "REAL", nullable: false),
                    Targeth = table.Column<float>(type: "REAL", nullable: false),
                    Hotendh = table.Column<float>(type: "REAL", nullable: false),
                    Hotendx = table.Column<float>(type: "REAL", nullable: false),
                    Hotendy = table.Column<float>(type: "REAL", nullable: false),
                    Feedh = table.Column<float>(type: "REAL", nullable: false),
                    Cutterr = table.Column<float>(type: "REAL", nullable: false),
                    Feedr = table.Column<float>(type: "REAL", nullable: false),
                    Targetr = table.Column<float>(type: "REAL", nullable: false),
                    Filmr = table.Column<float>(type: "REAL", nullable: false),
                    Diskh = table.Column<float>(type: "REAL", nullable: false),
                    Pumpr = table.Column<float>(type: "REAL", nullable: false),
                    Pumph = table.Column<float>(type: "REAL", nullable: false),
                    Cutterx = table.Column<float>(type: "REAL", nullable: false),
                    Cuttery = table.Column<float>(type: "REAL", nullable: false),
                    Port = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the primary key. The Autoincrement annotation makes SQLite hand out
                    // ever-increasing ids that are not reused after deletes.
                    table.PrimaryKey("PK_ExtruderPs", x => x.Id);
                    // PrinterId must match an existing Printers.Id. Deleting a printer also
                    // deletes its ExtruderPs rows.
                    table.ForeignKey(
                        name: "FK_ExtruderPs_Printers_PrinterId",
                        column: x => x.PrinterId,
                        principalTable: "Printers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
