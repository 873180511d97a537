/*
 * Turns a string into a repeatable Guid. It hashes the string's UTF-8 bytes with SHA-1 and keeps
 * the first 16 of the 20 hash bytes.
 */
using System.Security.Cryptography;
using System.Text;

namespace Aura.Util.Extensions;

public static class GuidExtensions
{
    public static Guid ToGuid(this string src)
    {
        var stringbytes = Encoding.UTF8.GetBytes(src);
        var hashedBytes = new SHA1CryptoServiceProvider().ComputeHash(stringbytes);
        Array.Resize(ref hashedBytes, 16);
        return new Guid(hashedBytes);
    }
}
