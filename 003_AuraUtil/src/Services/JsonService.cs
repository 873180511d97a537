/*
 * Reads JSON files with Newtonsoft.Json, and serializes objects with System.Text.Json straight
 * into GZip compression through an in-memory pipe.
 */
using System;
using System.IO;
using System.IO.Pipelines;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Aura.Util.Services;

public class JsonService
{
    public static T DeserializeObject<T>(string filepath)
    {
        // A missing file yields default(T); any deserialization error becomes a generic Exception
        // with a fixed message.
        if (!File.Exists(filepath))
            return default;

        var json = File.ReadAllText(filepath);
        T value;
        try
        {
            value = JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings());
        }
        catch (Exception)
        {
            throw new Exception("File reading exception");
        }

        return value;
    }

    public static async Task<byte[]> SerializeAndCompressAsync<T>(
        T value,
        JsonSerializerOptions opts = default,
        CancellationToken ct = default)
    {
        var pipe = new Pipe();

        var writerStream = pipe.Writer.AsStream();
        var readerStream = pipe.Reader.AsStream();

        // Сжимаем данные из Pipe в отдельной задаче
        var compressTask = GZipService.ToGZipBytesAsync(readerStream);

        try
        {
            await System.Text.Json.JsonSerializer.SerializeAsync(writerStream, value, opts, ct);

            // The compression task reads the pipe while serialization writes to it, and completing
            // the writer ends the reader's stream so the compressor can finish and return its
            // bytes.
            await pipe.Writer.CompleteAsync();

            byte[] result = await compressTask;
            return result;
        }
        catch
        {
            // Completing the writer on failure lets the compression task's read reach the end
            // instead of waiting for more data.
            await pipe.Writer.CompleteAsync();
            throw;
        }
    }
}
