namespace Aura2.LayersStruct
{
    /// <summary>
    /// Specifies the reason for pausing print operations, such as user interaction or operational needs.
    /// </summary>
    public enum PrintPauseReason
    {
        /// <summary>
        /// Indicates the need to insert child busses into magnetic lockers during printing.
        /// </summary>
        MagnetInsertion = 1
    }
}
