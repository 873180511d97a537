namespace Aura2.Aura.Models.Enums
{
    /// <summary>
    /// Order in which the fibre paths and the walls of a layer are printed.
    /// </summary>
    public enum FiberPrintOrder
    {
        FiberFirst,
        WallsFirst,
        Outside
    }
}
