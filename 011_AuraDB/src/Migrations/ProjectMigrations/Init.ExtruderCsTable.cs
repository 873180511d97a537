/*
 * Creates the ExtruderCs table when this migration is applied. Each row holds one set of
 * extruder-related values (diameters, retraction options, X/Y bounds, speeds and pauses) and is
 * tied to a Printers row through PrinterId. Guid columns are stored as TEXT, double as REAL, and
 * bool and int as INTEGER.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Aura.DB.Migrations.ProjectMigrations
{
    public partial class Init : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only MaterialDiameter, NozzleDiameterX and NozzleDiameterY accept null; every other
            // column is non-nullable, so each insert must supply a value for it, with booleans
            // written as integers.
            migrationBuilder.CreateTable(
                name: "ExtruderCs",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    PrinterId = table.Column<Guid>(type: "TEXT", nullable: false),
                    MaterialDiameter = table.Column<double>(type: "REAL", nullable: true),
                    NozzleDiameterX = table.Column<double>(type: "REAL", nullable: true),
                    NozzleDiameterY = table.Column<double>(type: "REAL", nullable: true),
                    EnableRetract = table.Column<bool>(type: "INTEGER", nullable: false),
                    ResetRetract = table.Column<bool>(type: "INTEGER", nullable: false),
                    ResetNthLayer = table.Column<int>(type: "INTEGER", nullable: false),
                    PriableFirmwareRetraction = table.Column<bool>(type: "INTEGER", nullable: false),
                    AutoRetractionInterval = table.Column<double>(type: "REAL", nullable: false),
                    Retraction_Length = table.Column<double>(type: "REAL", nullable: false),
                    X_Min_Qg = table.Column<double>(type: "REAL", nullable: false),
                    X_Max_Qg = table.Column<double>(type: "REAL", nullable: false),
                    Y_Min_Qg = table.Column<double>(type: "REAL", nullable: false),
                    Y_Max_Qg = table.Column<double>(type: "REAL", nullable: false),
                    Nozzle_Travel_Speed = table.Column<double>(type: "REAL", nullable: false),
                    Nozzle_Extrusion_Speed = table.Column<double>(type: "REAL", nullable: false),
                    Pause_Between_Materials = table.Column<double>(type: "REAL", nullable: false),
                    Pause_On_Start = table.Column<double>(type: "REAL", nullable: false),
                    Pause_On_TopOfLayers = table.Column<double>(type: "REAL", nullable: false),
                    Pause_On_Layer_Change = table.Column<double>(type: "REAL", nullable: false),
                    PushFilamentMaterial = table.Column<double>(type: "REAL", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone forms the primary key, so no two rows may share the same Guid.
                    table.PrimaryKey("PK_ExtruderCs", x => x.Id);
                    // PrinterId must match an existing Printers.Id, and deleting a printer also
                    // deletes all of its ExtruderCs rows. No unique constraint is set on PrinterId
                    // here, so one printer may own several rows.
                    table.ForeignKey(
                        name: "FK_ExtruderCs_Printers_PrinterId",
                        column: x => x.PrinterId,
                        principalTable: "Printers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
