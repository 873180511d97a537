/*
 * Mask bits with no zero member, so an empty mask has no name.
 */
namespace Aura2.Aura.Models.Enums;

[Flags]
public enum MaskType
{
    SUPPORT_BLOCKER = 0b0001,  // 1
    SUPPORT_ENFORCER = 0b0010,  // 2
    INTERNAL_MASK = 0b0100,  // 4
    FULL_MASK = 0b1000, // 8
    Sparkle = 0b10000
}
