/*
 * Edition markers with single-bit values 0x01 to 0x10; NONE is zero.
 */
namespace Aura2.Aura.Models.Enums
{
    public enum EditionFlag
    {
        NONE = 0,
        OPEN_FREE = 0x01,
        DEVELOPER = 0x02,
        DISTRIBUTOR = 0x04,
        LEGACY = 0x08,
        TRIAL = 0x10
    }
}
