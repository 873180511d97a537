/*
 * Stores files on local disk under a root built from the ELECTRON_USER_DATA environment variable
 * and the configured folder. Every caller path goes through GetDestinationName, which joins it to
 * the root and throws UnauthorizedAccessException if the result leaves the root. Access paths are
 * returned without the user-data part. Atomic writes go to a hidden temporary file beside the
 * destination and are renamed over it on commit, while plain writes create or truncate the
 * destination directly. Missing files read as null, and deleting a missing file does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;

namespace Aura.Util.Services.Files;

public class LocalFileService : FileService
{
	private readonly string? _localFileStoragePath;
	private readonly string _subLocalFileStoragePath;

	public LocalFileService(IOptions<LocalFileServiceSettings> options,IBaseFileService baseFileService) : base(baseFileService)
	{
		var settings = options.Value;
		var electronUserData = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
		// ELECTRON_USER_DATA must be set, since Path.Combine throws ArgumentNullException on a
		// null part. If the configured folder is rooted, Path.Combine returns it alone and the
		// variable has no effect.
		_localFileStoragePath = Path.Combine(electronUserData, settings.LocalFileStoragePath);
		// Path.Combine with one argument returns it unchanged, so this is the configured folder
		// exactly as given, such as "files".
		_subLocalFileStoragePath = Path.Combine(settings.LocalFileStoragePath);
	}

    public override string GetDestinationName(string path)
	{
		var destination = Path.Combine(_localFileStoragePath, path);
		// The check runs after combining because Path.Combine returns path alone when it is
		// rooted. The ".." segments are only resolved by GetFullPath inside the check.
		EnsureWithinBase(_localFileStoragePath ?? string.Empty, destination, path);
		Console.WriteLine("Uploading files destination: " + destination);
		return destination;
	}

	private static void EnsureWithinBase(string basePath, string destination, string path)
	{
		// Both paths are made absolute, a relative one against the current directory, before they
		// are compared. With base "/u/files", the destination "/u/files/../x" gives the relative
		// path "../x" and throws, while "/u/files/a/b.png" gives "a/b.png" and passes. A
		// destination on another drive makes GetRelativePath return a rooted path, which the last
		// test catches.
		var baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
		var destinationFull = Path.GetFullPath(string.IsNullOrEmpty(destination) ? "." : destination);
		var relative = Path.GetRelativePath(baseFull, destinationFull);
		if (relative == ".."
			|| relative.StartsWith(".." + Path.DirectorySeparatorChar, StringComparison.Ordinal)
			|| relative.StartsWith(".." + Path.AltDirectorySeparatorChar, StringComparison.Ordinal)
			|| Path.IsPathRooted(relative))
		{
			throw new UnauthorizedAccessException($"The path '{path}' is outside the file storage folder.");
		}
	}

    public override Task<IAtomicFileWrite> CreateAtomicWriteAsync(string path, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var destination = GetDestinationName(path);
        var directory = Path.GetDirectoryName(destination);
        if (directory is null)
        {
            throw new InvalidOperationException($"Unable to resolve the destination directory for '{path}'.");
        }

        // The directory is created first because both the temporary file and the final file live
        // in it.
        Directory.CreateDirectory(directory);
        // The temporary file sits beside the destination, so "img/a.png" uses
        // "img/.a.png.<guid>.tmp". This keeps the later File.Move a rename on the same volume.
        // CreateNew makes a name clash fail instead of sharing a file.
        var temporaryPath = Path.Combine(directory, $".{Path.GetFileName(destination)}.{Guid.NewGuid():N}.tmp");
        var stream = new FileStream(temporaryPath, FileMode.CreateNew, FileAccess.Write, FileShare.None, 65536, FileOptions.SequentialScan | FileOptions.Asynchronous);

        return Task.FromResult<IAtomicFileWrite>(new LocalAtomicFileWrite(stream, temporaryPath, destination));
    }

    /// <summary>
    /// Runs the same bounds check against the bare configured folder. The result is therefore
    /// relative to the process's current directory rather than to the user-data root.
    /// </summary>
    public string GetSubDestinationName(string path)
    {
        var destination = Path.Combine(_subLocalFileStoragePath,path); // without root global path
        EnsureWithinBase(_subLocalFileStoragePath ?? string.Empty, destination, path);
        Console.WriteLine("Uploading files destination: " + destination);
        return destination;
    }

    public override async Task<string?> GetAccessPathAsync(string path, bool readOnly, CancellationToken cancellationToken)
	{
		// Returns the relative path from GetSubDestinationName without touching any file.
		return GetSubDestinationName(path);
	}

	/// <summary>
	/// Saves under a GUID name plus the extension in the storage root, so ".pdf" gives
	/// "&lt;guid&gt;.pdf". It returns the full destination path.
	/// </summary>
	public override async Task<string?> WriteToAsync(IFormFile content, string extension, CancellationToken cancellationToken, IProgress<long>? progressHandler = null)
	{
		await using var stream = content.OpenReadStream();
		return await WriteToAsync(Guid.NewGuid().ToString() + extension, stream, cancellationToken, progressHandler);
	}

	public override async Task<string?> WriteToAsync(string path, byte[] content, CancellationToken cancellationToken, IProgress<long>? progressHandler = null)
	{
		await using var stream = new MemoryStream(content);
		return await WriteToAsync(path, stream, cancellationToken, progressHandler);
	}

	public override async Task<string?> WriteToAsync(string path, Stream content, CancellationToken cancellationToken, IProgress<long>? progressHandler = null)
    {
		var destination = GetDestinationName(path);
        Console.WriteLine("Uploading files destination: " + destination);
        var dir = Path.GetDirectoryName(destination);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        Console.WriteLine("Uploading files dir: " + dir);
        // File.Create replaces any existing content, and the copy starts at the source stream's
        // current position. A failure partway through leaves a partial file at the destination.
        await using var stream = File.Create(destination);
        await content.CopyToAsync(stream, cancellationToken);
        return destination;
    }

	public override async Task ReadToStreamAsync(Stream destination, string path, CancellationToken cancellationToken)
    {
        // Reads the whole file into memory. A missing file gives a null array, which WriteAsync
        // takes as empty memory, so nothing is written.
        var bytes = await ReadAsBytesAsync(path, cancellationToken);
        await destination.WriteAsync(bytes);
    }

	public override async Task<byte[]> ReadAsBytesAsync(string path, CancellationToken cancellationToken)
    {
        // Returns null when the file is missing. Otherwise it reads all bytes of the resolved
        // path.
        return !FileExists(GetDestinationName(path)) ? null! : await File.ReadAllBytesAsync(GetDestinationName(path), cancellationToken);
    }

	public override void DeleteFile(string path)
    {
        // An empty path or a missing file returns without error. A path outside the root still
        // throws from GetDestinationName.
        if(string.IsNullOrEmpty(path) || !File.Exists(GetDestinationName(path)))
        {
            return;
        }

        File.Delete(GetDestinationName(path));
    }

	public override Task DeleteFilesAsync(IEnumerable<string> paths) 
	{
		foreach (var path in paths)
		{
			// DeleteFile resolves the name again. When the resolved path is rooted, Path.Combine
			// keeps it unchanged and the bounds check passes, so the same file is deleted.
			DeleteFile(GetDestinationName(path));
		}
		return Task.CompletedTask;
	}

	/// <summary>
	/// Deletes the folder and everything in it; an empty path or one that resolves to the storage
	/// root returns so the storage root itself is never removed.
	/// </summary>
	public override Task DeleteDirectoryAsync(string dirPath) 
	{
		if (string.IsNullOrEmpty(dirPath))
		{
			return Task.CompletedTask;
		}

		// If the root is "/u/files", the dirPath values "." and "sub/.." both resolve to the root
		// itself and give the relative path ".". In that case nothing is deleted.
		if (Path.GetRelativePath(Path.GetFullPath(string.IsNullOrEmpty(_localFileStoragePath) ? "." : _localFileStoragePath), Path.GetFullPath(GetDestinationName(dirPath))) == ".")
		{
			return Task.CompletedTask;
		}

		if (Directory.Exists(GetDestinationName(dirPath)))
		{
			// The recursive flag removes all files and subfolders. A folder that does not exist is
			// skipped by the check above.
			Directory.Delete(GetDestinationName(dirPath), true);
		}
		return Task.CompletedTask;
	}

	public bool FileExists(string filePath)
    {
        return File.Exists(filePath);
    }

    /// <summary>
    /// Buffers one atomic write in a temporary file beside the destination. CommitAsync renames it
    /// into place, and DisposeAsync deletes it if no commit happened.
    /// </summary>
    private sealed class LocalAtomicFileWrite : IAtomicFileWrite
    {
        private readonly FileStream _stream;
        private readonly string _temporaryPath;
        private readonly string _destination;
        private bool _committed;
        private bool _disposed;

        public LocalAtomicFileWrite(FileStream stream, string temporaryPath, string destination)
        {
            _stream = stream;
            _temporaryPath = temporaryPath;
            _destination = destination;
        }

        /// <summary>
        /// Throws once disposed or committed, so writes after either fail instead of reaching a
        /// closed file.
        /// </summary>
        public Stream Stream { get => _disposed ? throw new ObjectDisposedException(nameof(LocalAtomicFileWrite)) : _stream; }

        public long Length => _stream.Length;

        public async Task<string> CommitAsync(CancellationToken cancellationToken = default)
        {
            // A repeated commit returns the same path without moving anything again.
            if (_committed)
            {
                return _destination;
            }
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(LocalAtomicFileWrite));
            }

            await _stream.FlushAsync(cancellationToken);
            // Flush(true) also asks the operating system to write its buffers to the device, so
            // the content is on disk before the rename.
            _stream.Flush(true);
            // The handle is closed before the move so the file is no longer held open.
            // Cancellation is checked only after closing. If it fires, _disposed stays false, and
            // DisposeAsync still deletes the temporary file.
            await _stream.DisposeAsync();
            cancellationToken.ThrowIfCancellationRequested();
            // overwrite: true replaces an existing destination in a single rename.
            File.Move(_temporaryPath, _destination, overwrite: true);
            _committed = true;
            // Marked disposed because the stream is already closed, so a later DisposeAsync
            // returns at once and leaves the moved file alone.
            _disposed = true;
            return _destination;
        }

        public async ValueTask DisposeAsync()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            await _stream.DisposeAsync();
            // Only an uncommitted temporary file is deleted. IO and access errors on that delete
            // are ignored.
            if (!_committed)
            {
                try
                {
                    File.Delete(_temporaryPath);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }

}
