/*
 * Byte values 0, 1 and 2; None is the default.
 */
namespace Aura2.LayersStruct
{
    public enum CustomizeFlag : byte
    {
        None = 0,
        CircleCompensation = 1,
        FloatingVerticalShell = 2
    }
}
