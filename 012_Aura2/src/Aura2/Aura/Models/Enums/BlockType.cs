/*
 * Kinds of output block, from travel and extrusion moves to heating, fan, acceleration and
 * extruder changes. Values run explicitly from 0 to 21, so a default value reads as TRAVEL, not
 * NONE.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum BlockType
    {
        TRAVEL = 0,
        EXTRUDE_P = 1,
        EXTRUDE_PF = 2,
        MOVE_P = 3,
        MOVE_PF = 4,
        RETRACT = 5,
        CUT = 6,
        HOME = 7,
        DELAY = 8,
        CHANGE_EXTRUDER = 9,
        RESET_EXTRUSION = 10,
        EXTRUDER_HEATUP_SLOW = 11,
        EXTRUDER_HEATUP_FAST = 12,
        BED_HEATUP_SLOW = 13,
        BED_HEATUP_FAST = 14,
        SET_UNIONS = 15,
        SET_POSITIONING = 16,
        FAN_CHANGE_SPEED = 17,
        ACCELERATION_SET = 18,
        JERK_SET = 19,
        NOZZLE_MESH = 20,
        NONE = 21
    }
}
