/*
 * GZip helpers that compress text or streams to bytes or Base64, recognise GZip data by its two
 * magic bytes, and decompress only when that check succeeds, otherwise returning the input
 * unchanged. ToUncompressedStream runs the check through a BufferedStream, which can seek only if
 * the wrapped stream can.
 */
using System;
using System.Buffers;
using System.IO;
using System.IO.Compression;
using System.IO.Pipelines;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Aura.Util.Services;

public class GZipService
{
    public static string? ToGZipBase64(string? input)
    {
        using var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(input));
        return ToGZipBase64(memoryStream);
    }

    public static string ToGZipBase64(Stream input)
    {
        return Convert.ToBase64String(ToGZipBytes(input));
    }

    public static byte[] ToGZipBytes(Stream input)
    {
        using var output = new MemoryStream();
        using var compressedStream = new GZipStream(output, CompressionMode.Compress);
        input.CopyTo(compressedStream);
        // Closing the GZip stream writes the final block and footer; reading output before this
        // would give truncated data, and MemoryStream.ToArray still works after the stream is
        // closed.
        compressedStream.Close();
        return output.ToArray();
    }
    
    public static async Task<byte[]> ToGZipBytesAsync(Stream input)
    {
        using var compressedStream = new MemoryStream();

        using var zipStream = new GZipStream(compressedStream, CompressionMode.Compress);

        await input.CopyToAsync(zipStream);
        zipStream.Close();

        return compressedStream.ToArray();
    }
    
    public static bool IsGZipStream(Stream input)
    {
       if (!input.CanSeek) throw new Exception("IsGZipStream: stream can't seek");
        
        // Needs more than two bytes and reads from the current position; data starting 31, 139
        // counts as GZip, the standard GZip header.
        var isCompressed = input.Length > 2 && input.ReadByte() == 31 && input.ReadByte() == 139;
        
         // Rewinds to offset 0, not to the prior position, so callers always read from the start
         // afterwards.
         input.Seek(0, SeekOrigin.Begin);

        return isCompressed;
    }

    public static Stream ToUncompressedStream(Stream input)
    {
        var bufferedStream = new BufferedStream(input, 1024);
       
        if (!IsGZipStream(bufferedStream)) return bufferedStream;

        // The returned GZipStream owns the buffered stream, and disposing it also disposes the
        // input.
        return new GZipStream(bufferedStream, CompressionMode.Decompress);
    }
    
    public static byte[] ToUncompressedBytes(byte[] input)
    {
        using var inputStream = new MemoryStream(input);

        if (IsGZipStream(inputStream))
        {
            using var outputStream = new MemoryStream();
            using var unzipStream = new GZipStream(inputStream, CompressionMode.Decompress);
            unzipStream.CopyTo(outputStream);
            return outputStream.ToArray();
        }

        // Non-GZip input comes back as the same array, not a copy.
        return input;
    }
    
    public static async Task<byte[]> ToUncompressedBytesAsync(byte[] input)
    {
        using var inputStream = new MemoryStream(input);

        if (IsGZipStream(inputStream))
        {
            using var outputStream = new MemoryStream();
            using var unzipStream = new GZipStream(inputStream, CompressionMode.Decompress);
            await unzipStream.CopyToAsync(outputStream);
            return outputStream.ToArray();
        }

        return input;
    }
}
