/*
 * Fibre infill patterns, one solid and four cellular, plus the choices for when fibre is printed;
 * SOLID and FiberFirst are the zero defaults.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum FiberInfillType
    {
        SOLID,
        CELLULAR_RHOMBIC,
        CELLULAR_ISOGRID,
        CELLULAR_ANISOGRID,
        CELLULAR_TETRAGRID
    }

    public enum FiberPrintOrder
    {
        FiberFirst, //Печать часть № 2
        FiberLast, //Печать часть № 1 
        FiberBeforeInset0, //Печать часть № 4
        Outside
    }

}
