/*
 * Reads an uploaded form file's whole content as text, then disposes the reader and the stream.
 */
using Microsoft.AspNetCore.Http;

namespace Aura.Util.Extensions;

public static class IFormFileExtensions
{
    public static async Task<string> ReadAllTextAsync(this IFormFile file)
    {
        using var stream = file.OpenReadStream();
        using var reader = new StreamReader(stream);
        return await reader.ReadToEndAsync();
    }
}
