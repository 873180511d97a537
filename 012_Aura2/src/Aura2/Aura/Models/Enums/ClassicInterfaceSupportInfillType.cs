/*
 * Infill patterns for interface layers of classic support; CROSS_LINE is zero.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum ClassicInterfaceSupportInfillType
    {
        CROSS_LINE,
        GRID,
        LINE,
        CONCENTRIC
    }
}
