/*
 * XORs two Guids byte by byte over their 16-byte array form. The result is symmetric, and XORing
 * it again with the same second Guid gives back the first.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura.Util.Extensions;

public static class XorHelper
{
    [ExcludeFromCodeCoverage]
    public static Guid Xor(this Guid first, Guid second)
    {
        var firstBytes = first.ToByteArray();
        var secondBytes = second.ToByteArray();
        var result = new byte[16];

        for (var i = 0; i < 16; i++)
        {
            result[i] = (byte)(firstBytes[i] ^ secondBytes[i]);
        }

        return new Guid(result);
    }
}
