/*
 * Tests whether two enum values share any set bit. For 5 and 4 the AND is 4, so the result is
 * true; a zero operand always gives false.
 */
using System;

namespace Aura2.SettingsDB.Helpers
{
    public static class EnumExtensions
    {
        public static bool ANDFlags(this Enum edition, Enum otherEdition)
        {
            var result = Convert.ToInt32(edition) & Convert.ToInt32(otherEdition);

            return result != 0;
        }
    }
}
