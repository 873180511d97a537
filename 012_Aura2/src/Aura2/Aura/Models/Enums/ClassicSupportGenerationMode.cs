/*
 * Modes are numbered from 1, so a default zero matches no member.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum ClassicSupportGenerationMode
    {
        AUTO = 1,
        MANUAL = 2,
        HYBRID = 3
    }
}
