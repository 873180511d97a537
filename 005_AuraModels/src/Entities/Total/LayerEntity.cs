/*
 * Bit flags marking what a layer contains, combinable with bitwise OR.
 */
namespace Aura.Models.Entities.Total;

/// <summary>
/// Each member is a distinct power of two, so INSET0 | FIBER is 5 and NONE means no bit is set.
/// </summary>
[Flags]
public enum LayerEntity
{
    NONE = 0,
    INSET0 = 1,
    INSET_XP = 2,
    FIBER = 4,
    INFILL_P = 8,
    SUPPORT_THICK = 16,
    MACRO = 32,
}
