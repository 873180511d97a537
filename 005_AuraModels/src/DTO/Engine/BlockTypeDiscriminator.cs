/*
 * Numeric tags for the kinds of blocks in engine output, from motion and extrusion to heating,
 * fans, comments and layer markers.
 */
namespace Aura.Models.DTO.Engine
{
    /// <summary>
    /// Every member has an explicit value, 0 to 31 in alphabetical order of names. New names must
    /// take unused numbers so existing ones stay unchanged.
    /// </summary>
    public enum BlockTypeDiscriminator
    {
        ACCELERATION = 0,
        BED_HEATUP_FAST = 1,
        BED_HEATUP_SLOW = 2,
        CHAMBER_HEATUP_FAST = 3,
        CHAMBER_HEATUP_SLOW = 4,
        CHANGE_EXTRUDER = 5,
        COMMENT = 6,
        CURRENT_ENTITY_TYPE = 7,
        CURRENT_LAYER = 8,
        CURRENT_MACRO_LAYER = 9,
        CUSTOM_TEXT = 10,
        CUT = 11,
        DELAY = 12,
        END_REINFORCED_POLYGON = 13,
        EXTRUDE = 14,
        EXTRUDER_HEATUP_FAST = 15,
        EXTRUDER_HEATUP_SLOW = 16,
        FAN_ON = 17,
        HOME = 18,
        JERK = 19,
        LAYERS_COUNT = 20,
        MOVE = 21,
        PARKING = 22,
        RESET_EXTRUSION = 23,
        RETRACT = 24,
        SET_ABSOLUTE_POSITIONING = 25,
        SET_EXTRUDER_MODE = 26,
        SET_UNITS_TO_MM = 27,
        START_REINFORCED_POLYGON = 28,
        SUNCHRONIZE_MOTIONS = 29,
        TRAVEL = 30,
        UNPARKING = 31,
    }
}
