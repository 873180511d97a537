/*
 * Creates the Composites table in a SQLite database and provides the reverse step that removes it.
 * Up builds the table from a GUID key and a long run of numeric columns, and Down drops it, so
 * applying and then reverting this migration leaves the database without that table. The migration
 * runner calls Up when moving forward past this migration and Down when rolling back to before it.
 * Columns are declared through an anonymous type whose property names become the column names. The
 * directive on this line switches off nullable reference-type warnings for the file.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Aura.DB.Migrations.ProjectMigrations
{
    /// <inheritdoc />
    public partial class Init : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column is NOT NULL and stored with SQLite type TEXT. SQLite has no native
            // decimal type, so each decimal is kept as the text of its digits: 0.1 stays exactly
            // 0.1 instead of a binary approximation. The cost is that comparisons and ordering
            // done in SQL on these columns are textual, not numeric, so '10' sorts before '9'. No
            // column is given a default value, so an insert that leaves any of them out is
            // rejected.
            migrationBuilder.CreateTable(
                name: "Composites",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false)
                        .Annotation("Sqlite:Autoincrement", false),
                    X = table.Column<decimal>(type: "TEXT", nullable: false),
                    Y = table.Column<decimal>(type: "TEXT", nullable: false),
                    Z = table.Column<decimal>(type: "TEXT", nullable: false),
                    QX = table.Column<decimal>(type: "TEXT", nullable: false),
                    QZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    SX = table.Column<decimal>(type: "TEXT", nullable: false),
                    SY = table.Column<decimal>(type: "TEXT", nullable: false),
                    BreakState = table.Column<decimal>(type: "TEXT", nullable: false),
                    JumpPointSX = table.Column<decimal>(type: "TEXT", nullable: false),
                    JumpPointSY = table.Column<decimal>(type: "TEXT", nullable: false),
                    JumpPointSZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    JumpPointSState = table.Column<decimal>(type: "TEXT", nullable: false),
                    JumpPointQY = table.Column<decimal>(type: "TEXT", nullable: false),
                    JumpPointState = table.Column<decimal>(type: "TEXT", nullable: false),
                    CornerCoordX = table.Column<decimal>(type: "TEXT", nullable: false),
                    CornerCoordY = table.Column<decimal>(type: "TEXT", nullable: false),
                    CornerCoordZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    CornerCoordQX = table.Column<decimal>(type: "TEXT", nullable: false),
                    CornerCoordQZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    CornerCoordSX = table.Column<decimal>(type: "TEXT", nullable: false),
                    CornerCoordSY = table.Column<decimal>(type: "TEXT", nullable: false),
                    EdgeCoordSX = table.Column<decimal>(type: "TEXT", nullable: false),
                    EdgeCoordSY = table.Column<decimal>(type: "TEXT", nullable: false),
                    EdgeCoordSZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    EdgeCoordQX = table.Column<decimal>(type: "TEXT", nullable: false),
                    EdgeCoordQY = table.Column<decimal>(type: "TEXT", nullable: false),
                    EdgeCoordQZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    EdgeCoordState = table.Column<decimal>(type: "TEXT", nullable: false),
                    OverhangState = table.Column<decimal>(type: "TEXT", nullable: false),
                    VoidCoordSX = table.Column<decimal>(type: "TEXT", nullable: false),
                    VoidCoordSY = table.Column<decimal>(type: "TEXT", nullable: false),
                    VoidCoordSZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    BaseWidth = table.Column<decimal>(type: "TEXT", nullable: false),
                    BaseDepth = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofMode = table.Column<decimal>(type: "TEXT", nullable: false),
                    ErodeCutoffHigh = table.Column<decimal>	(type: "TEXT", nullable: false),
                    ErodeCutoffLow = table.Column<decimal>(type: "TEXT", nullable: false),
                    FootWidthErode = table.Column<decimal>(type: "TEXT", nullable: false),
                    FootMaxLength = table.Column<decimal>(type: "TEXT", nullable: false),
                    FootPredecessorOverlap = table.Column<decimal>(type: "TEXT", nullable: false),
                    FootPredecessorMin = table.Column<decimal>(type: "TEXT", nullable: false),
                    ObliqueAngle = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofAngle = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofMinSx = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofMinSy = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofMaxGroups = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofSequenceState = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofSequenceSX = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofSequenceSY = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofSequenceQZ = table.Column<decimal>(type: "TEXT", nullable: false),
                    NoobState = table.Column<decimal>(type: "TEXT", nullable: false),
                    NoobShiftXMin = table.Column<decimal>(type: "TEXT", nullable: false),
                    NoobShiftXMax = table.Column<decimal>(type: "TEXT", nullable: false),
                    NoobShiftYMin = table.Column<decimal>(type: "TEXT", nullable: false),
                    NoobShiftYMax = table.Column<decimal>(type: "TEXT", nullable: false),
                    StampShiftXMin = table.Column<decimal>(type: "TEXT", nullable: false),
                    StampShiftXMax = table.Column<decimal>(type: "TEXT", nullable: false),
                    StampShiftYMin = table.Column<decimal>(type: "TEXT", nullable: false),
                    StampShiftYMax = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoundLayersMode = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoundLayer = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoundMax = table.Column<decimal>(type: "TEXT", nullable: false),
                    LayerExitCode = table.Column<decimal>(type: "TEXT", nullable: false),
                    MaxLayers = table.Column<decimal>(type: "TEXT", nullable: false),
                    MaxLayerHeight = table.Column<decimal>(type: "TEXT", nullable: false),
                    MinLayerHeight = table.Column<decimal>(type: "TEXT", nullable: false),
                    HeightSetterLayer = table.Column<decimal>(type: "TEXT", nullable: false),
                    HeightSetterHeight = table.Column<decimal>(type: "TEXT", nullable: false),
                    AbutState = table.Column<decimal>(type: "TEXT", nullable: false),
                    AbutMaxOverlapX = table.Column<decimal>(type: "TEXT", nullable: false),
                    AbutMaxOverlapY = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangMode = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangOl = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangOr = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangEy = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangMaxX = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangMaxY = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangMinX = table.Column<decimal>(type: "TEXT", nullable: false),
                    WalkwayOverhangMinY = table.Column<decimal>(type: "TEXT", nullable: false),
                    RoofAbutGroup = table.Column<decimal>(type: "TEXT", nullable: false),
                    EchoInterval = table.Column<decimal>(type: "TEXT", nullable: false),
                    GapCompensationMode = table.Column<decimal>(type: "TEXT", nullable: false),
                    GapCompensationMater = table.Column<decimal>(type: "TEXT", nullable: false),
                    GapCompensationErode = table.Column<decimal>(type: "TEXT", nullable: false),
                    GapCompensationForce = table.Column<decimal>(type: "TEXT", nullable: false),
                    GapCompensationPath = table.Column<decimal>(type: "TEXT", nullable: false),
                    Reserved1 = table.Column<decimal>(type: "TEXT", nullable: false),
                    Reserved2 = table.Column<decimal>(type: "TEXT", nullable: false),
                    Reserved3 = table.Column<decimal>(type: "TEXT", nullable: false),
                    Reserved4 = table.Column<decimal>(type: "TEXT", nullable: false),
                    Reserved5 = table.Column<decimal>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Makes Id the primary key under the constraint name PK_Composites. SQLite
                    // backs the key with a unique index, so inserting a second row with an Id
                    // already present fails, and lookups by Id use that index instead of scanning
                    // the table. Because the key is compared as text, the same GUID written in a
                    // different letter case or format counts as a different key, so every writer
                    // must format GUIDs the same way to keep them matching.
                    table.PrimaryKey("PK_Composites", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by dropping the whole table, which deletes every stored row together
            // with its primary-key index. Nothing is copied elsewhere first, so rolling back past
            // this migration on a populated database permanently loses that data. Down must stay
            // the exact inverse of Up: if a column or constraint is added to Up, a rollback still
            // removes it here only because the whole table is dropped by name, so the table name
            // in both methods has to match.
            migrationBuilder.DropTable(
                name: "Composites");
        }
    }
}
