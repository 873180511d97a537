/*
 * Flag helpers for OverhangType values: testing, setting and clearing bits with bitwise operators,
 * plus a check for either Arcken flag.
 */
namespace Aura2.EntityFiller;

public static partial class SupportHelper
{

    public static partial class OverhangTypeHelper
    {
        public static bool HasType(OverhangType overhangType, OverhangType targetType)
        {
            // This is true if any bit of targetType is present, so for a combined target it does
            // not require every flag to be set.
            return (overhangType & targetType) != 0;
        }

        public static OverhangType AddType(OverhangType overhangType, OverhangType typeToAdd)
        {
            return overhangType | typeToAdd;
        }

        public static OverhangType RemoveType(OverhangType overhangType, OverhangType typeToRemove)
        {
            // This clears each bit set in typeToRemove and leaves all other bits. Removing a flag
            // that is absent returns the value unchanged.
            return (OverhangType)((int)overhangType & ~(int)typeToRemove);
        }

        public static bool IsSharpType(OverhangType overhangType)
        {
            return HasType(overhangType, OverhangType.TwoDArcken) || 
                   HasType(overhangType, OverhangType.ThreeDArcken);
        }
    }
}
