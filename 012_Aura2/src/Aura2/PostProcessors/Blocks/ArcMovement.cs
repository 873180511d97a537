
/*
 * Defines enums for move kinds and arc directions. Several values carry alias names, so equal
 * values can appear under different names in switches and comparisons.
 */
namespace Aura2.PostProcessors.Blocks
{
    public enum EMovePathType : byte
    {
        Noop_move = 0,
        Linear_move = Noop_move + 1,
        Arc_move_cw = Linear_move + 1,
        Arc_move_ccw = Arc_move_cw + 1,
        /// <summary>
        /// Count is set to 4 explicitly. This matches the four moves above, which are 0 through 3.
        /// </summary>
        Count = 4
    };
    /// <summary>
    /// ArcMoveType counts CW as 0 and CCW as 1, while ArcDirection uses 2 for clockwise and 1 for
    /// counter-clockwise. Converting between the two enums therefore needs a mapping, not a cast.
    /// </summary>
    public enum ArcMoveType
    {
        G2_Clockwise,
        G3_CounterClockwise,
        // The names the post-processors use.
        CW = G2_Clockwise,
        CCW = G3_CounterClockwise
    }
    public enum ArcDirection : byte
    {
        Arc_Dir_unknow,
        SPIRAL = Arc_Dir_unknow,
        Arc_Dir_CCW,
        ANTICLOCKWISE = Arc_Dir_CCW,
        Arc_Dir_CW,
        CLOCKWISE = Arc_Dir_CW,
        // The names the post-processors use.
        Clockwise = Arc_Dir_CW,
        /// <summary>
        /// Count follows Clockwise, which is 2, so it takes the value 3.
        /// </summary>
        Count
    };
}
