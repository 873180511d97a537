/*
 * Builds a SHA-256 digest of the four identifiers joined in order and returns it as a 64-character
 * lowercase hex string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Aura.Monolith.Infrastructure.Services;

public class GenerateHashKey
{
    public static string Generate(string id, string companyId, string userId, string projectId)
    {
        var text =
            $"{id}{companyId}{userId}{projectId}";

        using (var sha = SHA256.Create())
        {
            var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
            // BitConverter gives dashed pairs such as "A3-0F"; removing dashes and lowering turns
            // the 32 bytes into "a30f…".
            return BitConverter.ToString(hash).Replace("-", "")
                .ToLower();
        }
    }
}
