namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Choice between absolute and relative coordinates.
    /// </summary>
    public enum CoordinateMode
    {
        ABSOLUTE,
        RELATIVE,
        // The names PostProcessorProm uses.
        Absolute = ABSOLUTE,
        Relative = RELATIVE
    }

}
