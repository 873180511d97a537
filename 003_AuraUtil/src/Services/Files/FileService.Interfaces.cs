using Microsoft.AspNetCore.Http;

namespace Aura.Util.Services.Files;

/// <summary>
/// Write that becomes visible only on CommitAsync; disposing without committing presumably discards
/// it.
/// </summary>
public interface IAtomicFileWrite : IAsyncDisposable
{
    Stream Stream { get; }
    long Length { get; }
    /// <summary>
    /// Returns the final stored path once the write is committed.
    /// </summary>
    Task<string> CommitAsync(CancellationToken cancellationToken = default);
}

/// <summary>
/// Storage abstraction over virtual paths; write methods return the path the content was stored
/// under.
/// </summary>
public interface IFileService
{
    /// <summary>
    /// Sanitizes the file name a path.
    /// </summary>
    /// <param name="path">A path containing a file name that should be sanitized.</param>
    string GetDestinationName(string path);

    Task<IAtomicFileWrite> CreateAtomicWriteAsync(string path,
        CancellationToken cancellationToken = default);


    /// <summary>
    /// Guarantees a path that can be used to access the file read-only.
    /// Caller is responsible for disposing (or not) the returned value.
    /// </summary>
    /// <param name="path">Virtual access path</param>
    /// <param name="readOnly">True if file will be accessed read-only.</param>
    Task<string> GetAccessPathAsync(string path, bool readOnly, CancellationToken cancellationToken = default);

    /// <summary>
    /// Stores an uploaded form file under a generated name with the given extension.
    /// </summary>
    Task<string> WriteToAsync(IFormFile content,
        string extension,
        CancellationToken cancellationToken = default,
        IProgress<long> progressHandler = null);

    Task<string> WriteToAsync(string path,
        byte[] content,
        CancellationToken cancellationToken = default,
        IProgress<long> progressHandler = null);

    Task<string> WriteToAsync(string path,
        Stream content,
        CancellationToken cancellationToken = default,
        IProgress<long> progressHandler = null);

    Task ReadToStreamAsync(Stream destination,
        string path,
        CancellationToken cancellationToken = default);

    Task<byte[]> ReadAsBytesAsync(string path,
        CancellationToken cancellationToken = default);

    void DeleteFile(string path);

    /// <summary>
    /// Deletes several files in one call; DeleteFile handles a single path synchronously.
    /// </summary>
    Task DeleteFilesAsync(IEnumerable<string> paths);

    Task DeleteDirectoryAsync(string dirPath);
}
