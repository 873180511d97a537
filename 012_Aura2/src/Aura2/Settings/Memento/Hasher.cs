using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Text;

namespace Aura2.Settings.Memento;

[ExcludeFromCodeCoverage]
public static class Hasher
{
    /// <summary>
    /// Returns 32 lowercase hex characters, because MD5 gives 16 bytes. Equal strings always give
    /// equal output, so snapshots can be compared by this value.
    /// </summary>
    public static string GetHashFromString(string source)
    {
        using MD5 mD = MD5.Create();
        return GetHashString(mD, source);
    }
    
    private static string GetHashString(HashAlgorithm hash, string source)
    {
        // Convert the input string to a byte array and compute the hash.
        byte[] bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(source));

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        StringBuilder sbHex = new StringBuilder();
        foreach (byte num in bytes)
        {
            // "x2" pads each byte to two digits, so 0x0A becomes "0a".
            sbHex.Append(num.ToString("x2"));
        }

        return sbHex.ToString();
    }
}
