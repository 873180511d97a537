/*
 * Defines part of an Entity Framework Core migration for a SQLite database: Up creates six tables
 * and Down drops the same six. Two tables, FilamentSlotsExtruders and SettingsSets, hold foreign
 * keys into ExtruderNozzles, SlotExtruderMaterials, Printers and Profiles, none of which this
 * class creates. The other four have no foreign keys: three store plugin message rows and one
 * holds only an autoincrement key. None of the six tables references another of the six, so they
 * can be created or dropped in any order among themselves.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;

#nullable disable

using Aura.DB.DbContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Aura.DB.Migrations.ProjectMigrations
{
    public partial class Init : Migration
    {
        /// <summary>
        /// Each CreateTable call adds one table with its columns, primary key and foreign keys. The
        /// column types follow SQLite storage classes: bool and int become INTEGER, double becomes
        /// REAL, and Guid and string become TEXT.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // FilamentId and SlotId both point at SlotExtruderMaterials.Id, and ExtruderNozzleId
            // points at ExtruderNozzles.Id. All three are nullable, so a row can exist without any
            // of those links, while ExtruderNozzleFlow and Enable are always required.
            migrationBuilder.CreateTable(
                name: "FilamentSlotsExtruders",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    FilamentId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExtruderNozzleId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExtruderNozzleFlow = table.Column<double>(type: "REAL", nullable: false),
                    Enable = table.Column<bool>(type: "INTEGER", nullable: false),
                    SlotId = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The "Sqlite:Autoincrement" annotation on Id makes SQLite issue
                    // ever-increasing keys that are not reused after a row is deleted.
                    table.PrimaryKey("PK_FilamentSlotsExtruders", x => x.Id);
                    // No onDelete argument is passed to any ForeignKey call in this file, so
                    // deleting a referenced row never cascades to these rows; they keep the
                    // builder's default referential action.
                    table.ForeignKey(
                        name: "FK_FilamentSlotsExtruders_ExtruderNozzles_ExtruderNozzleId",
                        column: x => x.ExtruderNozzleId,
                        principalTable: "ExtruderNozzles",
                        principalColumn: "Id");
                    // Two separate constraints target the same principal table, so each needs its
                    // own distinct constraint name.
                    table.ForeignKey(
                        name: "FK_FilamentSlotsExtruders_SlotExtruderMaterials_FilamentId",
                        column: x => x.FilamentId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_FilamentSlotsExtruders_SlotExtruderMaterials_SlotId",
                        column: x => x.SlotId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                });

            // The key is the pair (PluginDbId, MsgId). For example, rows (A, 1) and (B, 1) can
            // coexist, but a second (A, 1) is rejected. PluginDbId is a Guid stored as TEXT, and
            // JsonValue is required.
            migrationBuilder.CreateTable(
                name: "PluginMessageFromProjectDbsToPluginDbs",
                columns: table => new
                {
                    PluginDbId = table.Column<Guid>(type: "TEXT", nullable: false),
                    MsgId = table.Column<int>(type: "INTEGER", nullable: false),
                    JsonValue = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // A composite key cannot carry the autoincrement annotation, so the code
                    // inserting these rows must supply both values.
                    table.PrimaryKey("PK_PluginMessageFromProjectDbsToPluginDbs", x => new { x.PluginDbId, x.MsgId });
                });

            // This table is keyed by MsgId alone, so each message number appears at most once,
            // with a required JSON payload.
            migrationBuilder.CreateTable(
                name: "PluginMessageFromProjectDbsToProjectDb",
                columns: table => new
                {
                    MsgId = table.Column<int>(type: "INTEGER", nullable: false),
                    JsonValue = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Unlike the Id columns in FilamentSlotsExtruders and PluginsMessages, MsgId
                    // here has no autoincrement annotation.
                    table.PrimaryKey("PK_PluginMessageFromProjectDbsToProjectDb", x => x.MsgId);
                });

            // Each row pairs a required OperationName with result fields. ResultsGetted is a bool
            // stored as an INTEGER 0 or 1, ResultsCode is required, and ResultsMessage is the only
            // nullable column.
            migrationBuilder.CreateTable(
                name: "PluginsMessages",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    OperationName = table.Column<string>(type: "TEXT", nullable: false),
                    ResultsGetted = table.Column<bool>(type: "INTEGER", nullable: false),
                    ResultsCode = table.Column<int>(type: "INTEGER", nullable: false),
                    ResultsMessage = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PluginsMessages", x => x.Id);
                });

            // DbProjectRequestId2 is the table's only column, so inserting a row just records a
            // new autoincrement key.
            migrationBuilder.CreateTable(
                name: "ProjectDbRequestLasts",
                columns: table => new
                {
                    DbProjectRequestId2 = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true)
                },
                constraints: table =>
                {
                    // The primary key is the autoincrement column itself, so key values only
                    // increase.
                    table.PrimaryKey("PK_ProjectDbRequestLasts", x => x.DbProjectRequestId2);
                });

            // Id is a Guid stored as TEXT with no database-side generation, so the inserting code
            // supplies it. ProfileId and PrinterId are required. The ten nullable *SemId columns
            // each reference SlotExtruderMaterials.Id, one per print feature such as skirt, brim,
            // support or infill.
            migrationBuilder.CreateTable(
                name: "SettingsSets",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    ProfileId = table.Column<int>(type: "INTEGER", nullable: false),
                    PrinterId = table.Column<int>(type: "INTEGER", nullable: false),
                    SkirtSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    BrimSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    SupportSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    SupportInterfaceSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    Inset0SemId = table.Column<int>(type: "INTEGER", nullable: true),
                    InsetXpSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    InsetXfSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    InfillPSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    InfillPCellularSemId = table.Column<int>(type: "INTEGER", nullable: true),
                    InfillFSemId = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // A SettingsSets row cannot be inserted with a ProfileId or PrinterId missing
                    // from Profiles or Printers, once SQLite enforces foreign keys.
                    table.PrimaryKey("PK_SettingsSets", x => x.Id);
                    // Each referenced Printers row must exist for as long as a settings set points
                    // at it, because deleting it does not cascade here.
                    table.ForeignKey(
                        name: "FK_SettingsSets_Printers_PrinterId",
                        column: x => x.PrinterId,
                        principalTable: "Printers",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_Profiles_ProfileId",
                        column: x => x.ProfileId,
                        principalTable: "Profiles",
                        principalColumn: "Id");
                    // The ten SlotExtruderMaterials constraints below differ only in their column.
                    // A null value leaves that feature without a material link and passes the
                    // foreign key check.
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_BrimSemId",
                        column: x => x.BrimSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_InfillFSemId",
                        column: x => x.InfillFSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_InfillPCellularSemId",
                        column: x => x.InfillPCellularSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_InfillPSemId",
                        column: x => x.InfillPSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_Inset0SemId",
                        column: x => x.Inset0SemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_InsetXfSemId",
                        column: x => x.InsetXfSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_InsetXpSemId",
                        column: x => x.InsetXpSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_SkirtSemId",
                        column: x => x.SkirtSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_SupportInterfaceSemId",
                        column: x => x.SupportInterfaceSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                    // This is the last of the ten material references. Adding a new *SemId column
                    // would need both a column entry above and its own uniquely named constraint
                    // here.
                    table.ForeignKey(
                        name: "FK_SettingsSets_SlotExtruderMaterials_SupportSemId",
                        column: x => x.SupportSemId,
                        principalTable: "SlotExtruderMaterials",
                        principalColumn: "Id");
                });
        }

        /// <summary>
        /// Down removes exactly the tables that Up created, so applying Up and then Down leaves the
        /// referenced tables untouched.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table discards all of its rows.
            migrationBuilder.DropTable(
                name: "FilamentSlotsExtruders");

            migrationBuilder.DropTable(
                name: "PluginMessageFromProjectDbsToPluginDbs");

            migrationBuilder.DropTable(
                name: "PluginMessageFromProjectDbsToProjectDb");

            migrationBuilder.DropTable(
                name: "PluginsMessages");

            migrationBuilder.DropTable(
                name: "ProjectDbRequestLasts");

            // SettingsSets is only the child side of its foreign keys, so dropping it does not
            // depend on the referenced tables still existing.
            migrationBuilder.DropTable(
                name: "SettingsSets");
        }
    }
}
