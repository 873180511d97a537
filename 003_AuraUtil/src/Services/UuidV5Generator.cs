using System;
using System.Security.Cryptography;
using System.Text;

namespace Aura.Util.Services;

/// <summary>
/// Builds deterministic, name-based version 5 GUIDs: the same namespace and name always give the
/// same GUID.
/// </summary>
public class UuidV5Generator
{
    private static readonly Guid NamespaceNil = Guid.Empty; // 00000000-0000-0000-0000-000000000000

    /// <summary>
    /// The name is hashed as UTF-8; two names that differ only in letter case give different GUIDs.
    /// </summary>
    public static Guid GenerateV5(Guid namespaceId, string name)
    {
        // Конвертируем namespace и имя в последовательность байтов.
        var namespaceBytes = namespaceId.ToByteArray();
        var nameBytes = Encoding.UTF8.GetBytes(name);

        // хэш будет создаваться из namespace + name
        var hash = new byte[namespaceBytes.Length + nameBytes.Length];
        Buffer.BlockCopy(namespaceBytes, 0, hash, 0, namespaceBytes.Length);
        Buffer.BlockCopy(nameBytes, 0, hash, namespaceBytes.Length, nameBytes.Length);

        // SHA-1 gives 20 bytes; only the first 16 are used.
        using var sha1 = SHA1.Create();
        
        // компьютим хэш
        var hashBytes = sha1.ComputeHash(hash);

        // у uuid 128 бит, а хэш - 160, поэтому берем первые 16 байт
        var truncatedHash = new byte[16];
        Array.Copy(hashBytes, 0, truncatedHash, 0, 16);
        
        // заполняем 8й байт (старший байт little-endian поля Guid)
        truncatedHash[7] = (byte)((truncatedHash[7] & 0x0F) | (5 << 4));

        // заполняем 9й байт
        truncatedHash[8] = (byte)((truncatedHash[8] & 0x3F) | 0x80);

        // конвертируем hash в Guid
        return new Guid(truncatedHash);
    }
}
