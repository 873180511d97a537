/*
 * XORs two Guids byte by byte. Applying the same second Guid twice restores the first, and a Guid
 * XORed with itself gives Guid.Empty.
 */
using System;

namespace Aura2.SettingsDB.Helpers
{
    public static class XorHelper
    {
        public static Guid Xor(this Guid first, Guid second)
        {
            var l = first.ToByteArray();
            var r = second.ToByteArray();
            var buf = new byte[16];

            for (var i = 0; i < 16; i++)
            {
                buf[i] = (byte)(l[i] ^ r[i]);
            }

            return new Guid(buf);
        }
    }
}
