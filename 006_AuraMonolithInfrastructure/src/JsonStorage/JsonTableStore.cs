/*
 * Stores a list of rows of one type in a single JSON file and always reads, replaces or filters it
 * as a whole. Each public operation locks on an object keyed by the file path, so stores for the
 * same table and row type take turns within one process. Reads run the text through two
 * compatibility normalizers before deserializing. Writes serialize into a uniquely named temp
 * file, flush it to disk and swap it over the table. A missing table is first created as an empty
 * array, and temp files older than ten minutes are removed along the way.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Text.Json;
using Aura.Models.Serialization;

namespace Aura.Monolith.Infrastructure.JsonStorage;

public class JsonTableStore<T> where T : class
{
    private readonly string _filePath;
    private readonly JsonSerializerOptions _serializerOptions;
    /// <summary>
    /// Being static in a generic class, this dictionary exists once per row type T and is keyed by
    /// the full table path.
    /// </summary>
    private static readonly ConcurrentDictionary<string, object> FileLocks = new();

    public JsonTableStore(JsonStoragePathResolver pathResolver, string tableName)
    {
        _filePath = pathResolver.GetTablePath(tableName);
        _serializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            WriteIndented = false
        };
    }

    public List<T> ReadAll()
    {
        lock (GetLock())
        {
            EnsureFileExists();
            var json = File.ReadAllText(_filePath);

            try
            {
                json = SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(
                    SupportProfileJsonCompatibility.NormalizeReadJson(json));
                // A file containing the literal null deserializes to null and is treated as an
                // empty table.
                return JsonSerializer.Deserialize<List<T>>(json, _serializerOptions)
                       ?? new List<T>();
            }
            catch (JsonException ex)
            {
                // Rethrows with the table path in the message and keeps the parser error as the
                // inner exception.
                throw new JsonException($"Invalid JSON table '{_filePath}': {ex.Message}", ex);
            }
        }
    }

    public void WriteAll(IEnumerable<T> rows)
    {
        lock (GetLock())
        {
            EnsureFileExists();
            // Serializing before touching any file means a failing row leaves the existing table
            // unchanged.
            var json = JsonSerializer.Serialize(rows.ToList(), _serializerOptions);

            Directory.CreateDirectory(Path.GetDirectoryName(_filePath) ?? AppContext.BaseDirectory);

            // A fresh GUID per write keeps concurrent writers from sharing a name, and CreateNew
            // throws rather than overwrite an existing file.
            var tmpPath = $"{_filePath}.{Guid.NewGuid():N}.tmp";
            try
            {
                using (var stream = new FileStream(tmpPath, FileMode.CreateNew,
                           FileAccess.Write, FileShare.None))
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(json);
                    writer.Flush();
                    // Flush(true) pushes the data through to disk before the swap, so the
                    // committed file is complete.
                    stream.Flush(true);
                }

                CommitTempFile(tmpPath);
            }
            finally
            {
                // After a successful commit the temp file is gone and this does nothing. After a
                // failure it removes the partial file.
                TryDelete(tmpPath);
            }
        }
    }

    public void RemoveWhere(Func<T, bool> predicate, bool deleteFileIfEmpty = false)
    {
        lock (GetLock())
        {
            EnsureFileExists();
            var rows = JsonSerializer.Deserialize<List<T>>(
                           SupportProfileJsonCompatibility.NormalizeLegacyInterfaceUnitsReadJson(
                               SupportProfileJsonCompatibility.NormalizeReadJson(File.ReadAllText(_filePath))),
                           _serializerOptions)
                       ?? new List<T>();

            rows.RemoveAll(row => predicate(row));

            // With deleteFileIfEmpty set, an emptied table is deleted instead of written as [].
            // The next call recreates it as [].
            if (deleteFileIfEmpty && rows.Count == 0)
            {
                DeleteFile();
                return;
            }

            // WriteAll takes the same lock again, and Monitor locks are reentrant on one thread,
            // so this does not deadlock.
            WriteAll(rows);
        }
    }

    public void RemoveWhere(IEnumerable<Func<T, bool>> predicates, bool deleteFileIfEmpty = false)
    {
        var filters = predicates.ToList();
        // An empty predicate list removes nothing, so the file is neither read nor rewritten.
        if (filters.Count == 0)
        {
            return;
        }

        // A row is dropped when any one filter matches it. For example, filters "id is 1" and "id
        // is 2" over ids 1, 2 and 3 leave only row 3.
        RemoveWhere(row => filters.Any(filter => filter(row)), deleteFileIfEmpty);
    }

    public void DeleteFile()
    {
        lock (GetLock())
        {
            TryDelete(_filePath);
        }
    }

    private object GetLock()
    {
        return FileLocks.GetOrAdd(_filePath, _ => new object());
    }

    private void EnsureFileExists()
    {
        var directory = Path.GetDirectoryName(_filePath);
        if (!string.IsNullOrWhiteSpace(directory))
        {
            Directory.CreateDirectory(directory);
            // Runs on every access, so stale temp files are cleaned without any separate job.
            CleanupStaleTempFiles(directory);
        }

        if (!File.Exists(_filePath))
        {
            WriteEmptyTable();
        }
    }

    private void CommitTempFile(string tmpPath)
    {
        if (File.Exists(_filePath))
        {
            // Replace swaps the temp file in for the existing table, and the null backup path
            // means no copy is kept.
            File.Replace(tmpPath, _filePath, null);
            return;
        }

        // Move covers a table file that is absent at commit time.
        File.Move(tmpPath, _filePath);
    }

    private void CleanupStaleTempFiles(string directory)
    {
        var tablePrefix = Path.GetFileName(_filePath);
        // Younger temp files are left alone, since they may belong to a write still in progress in
        // another process.
        var staleBefore = DateTime.UtcNow.AddMinutes(-10);
        foreach (var tempFile in Directory.GetFiles(directory, tablePrefix + "*.tmp"))
        {
            if (File.GetLastWriteTimeUtc(tempFile) < staleBefore)
            {
                TryDelete(tempFile);
            }
        }
    }

    private void WriteEmptyTable()
    {
        File.WriteAllText(_filePath, "[]");
    }

    private static void TryDelete(string path)
    {
        // Makes up to three attempts, sleeping 100 ms after an IO or access error. If every
        // attempt fails, the error is swallowed and the file stays.
        for (var attempt = 0; attempt < 3; attempt++)
        {
            try
            {
                if (File.Exists(path))
                {
                    // Clears a read-only attribute that would otherwise make Delete throw.
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }

                break;
            }
            catch (IOException)
            {
                Thread.Sleep(100);
            }
            catch (UnauthorizedAccessException)
            {
                Thread.Sleep(100);
            }
        }
    }
}
