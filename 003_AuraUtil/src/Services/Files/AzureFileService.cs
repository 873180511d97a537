/*
 * Stores, reads and deletes files as blobs in one Azure Blob Storage container. The connection
 * string and container name are fixed at construction, and each call builds its own container
 * client from them. Failures of writes, access links and byte reads are logged to the console and
 * reported as null. ReadToStreamAsync rethrows, while delete failures are logged and swallowed.
 * Atomic writes go to a local temporary file and are uploaded only on commit, so an abandoned
 * atomic write never reaches the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using Azure.Storage.Blobs;
using Azure.Storage.Sas;

namespace Aura.Util.Services.Files;

public class AzureFileService : FileService
{
	private readonly string _connectionString;
	private readonly string _containerName;

	public AzureFileService(IOptions<AzureFileServiceSettings> options,IBaseFileService baseFileService) : base(baseFileService)
	{
		var settings = options.Value;
		var connectionStringFile = settings.AzureStorageConnectionStringFile;
		// A readable connection-string file wins over the inline setting. Its text is trimmed so a
		// trailing newline in the file does not become part of the connection string.
		if (!string.IsNullOrEmpty(connectionStringFile) && File.Exists(connectionStringFile))
		{
			_connectionString = File.ReadAllText(connectionStringFile).Trim();
		}
		else
		{
			_connectionString =  settings.AzureStorageConnectionString;
		}
		_containerName = settings.AzureContainerName;
	}




    /// <summary>
    /// The blob name is the caller's path as given, so "a/b.png" becomes the blob "a/b.png".
    /// Writes, atomic writes and access links resolve names here, while reads and deletes pass the
    /// path straight to the client; both give the same name.
    /// </summary>
    public override string GetDestinationName(string path)
    {
        var dest=path;
        return dest;
    }

    public override Task<IAtomicFileWrite> CreateAtomicWriteAsync(string path, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // The temporary file goes under the system temp folder with a random name. CreateNew fails
        // rather than reusing an existing file.
        var temporaryPath = Path.Combine(Path.GetTempPath(), $"aura-{Guid.NewGuid():N}.upload");
        // ReadWrite access is needed because CommitAsync rewinds this same stream and reads it
        // back for the upload.
        var stream = new FileStream(temporaryPath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, 65536, FileOptions.SequentialScan | FileOptions.Asynchronous);
        return Task.FromResult<IAtomicFileWrite>(new AzureAtomicFileWrite(
            stream,
            temporaryPath,
            GetDestinationName(path),
            _connectionString,
            _containerName));
    }

    /// <summary>
    /// Returns a SAS URL for the blob, valid from now for one day, with read or read-write
    /// permission. GenerateSasUri can only sign when the client was built from a connection string
    /// holding an account key. Otherwise it throws, and this method returns null.
    /// </summary>
    public override async Task<string?> GetAccessPathAsync(string path, bool readOnly, CancellationToken cancellationToken)
	{
		BlobSasBuilder sasBuilder = new()
		{
			BlobContainerName = _containerName,
			BlobName = GetDestinationName(path),
			ContentType = MimeTypes.GetMimeType(path),
			Resource = "b",
			StartsOn = DateTimeOffset.UtcNow,
			ExpiresOn = DateTimeOffset.UtcNow.AddDays(1)
		};
		BlobSasPermissions permissions = BlobSasPermissions.Read;
		if (!readOnly)
		{
			permissions |= BlobSasPermissions.Write;
		}
		sasBuilder.SetPermissions(permissions);
		// Use the key to get the SAS token.
		BlobContainerClient blobContainerClient=new BlobContainerClient(_connectionString, _containerName);
		Uri? sasUri=null;
		try
		{
			var dest= GetDestinationName(sasBuilder.BlobName);
			sasUri = blobContainerClient.GetBlobClient(dest).GenerateSasUri(sasBuilder);
		}
		catch (Exception e)
		{
			Console.WriteLine($"GenerateSasUri('{path}') exception: {e}");
			return null;
		}
		return sasUri.ToString();
	}


	/// <summary>
	/// Uploads under a fresh name made of a GUID followed by the extension. The extension therefore
	/// needs its own leading dot: ".png" gives "&lt;guid&gt;.png".
	/// </summary>
	public override async Task<string?> WriteToAsync(IFormFile content, string extension, CancellationToken cancellationToken, IProgress<long>? progressHandler = null)
	{
		using var stream = content.OpenReadStream();
		return await WriteToAsync($"{Guid.NewGuid()}{extension}", stream, cancellationToken, progressHandler);
	}

	public override async Task<string?> WriteToAsync(string path, byte[] content, CancellationToken cancellationToken, IProgress<long>? progressHandler = null)
	{
		using var stream = new MemoryStream(content);
		return await WriteToAsync(path, stream, cancellationToken, progressHandler);
	}

	/// <summary>
	/// Uploads the stream from its current position and returns the blob name on success. Any
	/// failure, including cancellation, is logged and turned into null, so callers must check the
	/// result.
	/// </summary>
	public override async Task<string?> WriteToAsync(string path, Stream content, CancellationToken cancellationToken, IProgress<long>? progressHandler = null)
	{
		var options = new Azure.Storage.Blobs.Models.BlobUploadOptions();
		if (progressHandler != null)
		{
			options.ProgressHandler = progressHandler;
		}
		BlobContainerClient blobContainerClient = new BlobContainerClient(_connectionString, _containerName);
		string? destination=null;
		try
		{
			destination = GetDestinationName(path);
			BlobClient blobClient = blobContainerClient.GetBlobClient(destination);
			await blobClient.UploadAsync(content, options, cancellationToken);
		}
		catch (Exception e)
		{

			Console.WriteLine($"WriteToAsync exception: {e}");
			return null;
		}

		return destination;
	}

	/// <summary>
	/// Failures are logged and rethrown, so the caller never takes an empty or partly written
	/// destination for the blob's content.
	/// </summary>
	public override async Task ReadToStreamAsync(Stream destination, string path, CancellationToken cancellationToken)
	{
		BlobContainerClient blobContainerClient = new BlobContainerClient(_connectionString, _containerName);
		try
		{
			BlobClient blobClient = blobContainerClient.GetBlobClient(path);
			await blobClient.DownloadToAsync(destination, cancellationToken);
		}
		catch (Exception e)
		{
			Console.WriteLine($"ReadToStreamAsync exception: {e}");
			throw;
		}
	}

	public override async Task<byte[]> ReadAsBytesAsync(string path, CancellationToken cancellationToken)
	{
		BlobContainerClient blobContainerClient = new BlobContainerClient(_connectionString, _containerName);
		try
		{
			BlobClient blobClient = blobContainerClient.GetBlobClient(path);
			var response = await blobClient.DownloadAsync(cancellationToken);
			var content = response.Value.Content;
			// A download with no content stream yields null. ReadFully copies the whole downloaded
			// stream into memory.
			return content == null ? null! : ReadFully(content);
		}
		catch (Exception e)
		{
			Console.WriteLine($"ReadAsBytesAsync exception: {e}");
			// Any failure, such as a missing blob, is logged and also yields null despite the
			// non-nullable return type.
			return null!;
		}
	}



	/// <summary>
	/// Deletes synchronously. A missing blob makes Delete throw, which is logged like any other
	/// failure and not rethrown.
	/// </summary>
	public override void DeleteFile(string path) 
    {
        BlobContainerClient blobContainerClient = new BlobContainerClient(_connectionString, _containerName);
        try
        {
            BlobClient blobClient = blobContainerClient.GetBlobClient(path);
            blobClient.Delete();
        }
        catch (Exception e)
        {
            Console.WriteLine("DeleteFile exception: " + e.Message);
        }
    }

    public override async Task DeleteFilesAsync(IEnumerable<string> paths) 
    {
        BlobContainerClient blobContainerClient = new BlobContainerClient(_connectionString, _containerName);
        List<Task> tasks = [];
        // All deletes start at once and run concurrently, and DeleteBlobIfExists skips missing
        // blobs.
        foreach (var path in paths)
        {
            tasks.Add(blobContainerClient.DeleteBlobIfExistsAsync(path));
        }
        try
        {
	        // Awaiting WhenAll rethrows only one of the failures. That one is logged and the
	        // others go unreported.
	        await Task.WhenAll(tasks.ToArray());
        }
        catch (Exception e)
        {
	        Console.WriteLine("DeleteFilesAsync exception: " + e.Message);
        }
	}

    public override async Task DeleteDirectoryAsync(string dirPath) 
	{
		// An empty prefix would list every blob in the container, so it is treated as nothing to
		// delete.
		if (string.IsNullOrEmpty(dirPath))
		{
			return;
		}
		BlobContainerClient blobContainerClient = new BlobContainerClient(_connectionString, _containerName);
        try
        {
	        List<Task> tasks = [];
	        // Lists every blob whose name starts with dirPath, so "docs/" matches "docs/a.txt" and
	        // "docs/sub/b.txt". A delete is started for each and all are awaited together.
	        var blobs = blobContainerClient.GetBlobsAsync(Azure.Storage.Blobs.Models.BlobTraits.None, Azure.Storage.Blobs.Models.BlobStates.None, dirPath, default);
	        await foreach (var item in blobs)
	        {
		        tasks.Add(blobContainerClient.DeleteBlobIfExistsAsync(item.Name));
	        }
	        await Task.WhenAll(tasks.ToArray());
        }
        catch (Exception e)
        {
	        Console.WriteLine("DeleteDirectoryAsync exception: " + e.Message);
        }
	}

    /// <summary>
    /// Buffers one atomic write in a local temporary file. CommitAsync uploads it to the
    /// destination blob, and DisposeAsync closes and deletes the temporary file whether or not the
    /// upload happened.
    /// </summary>
    private sealed class AzureAtomicFileWrite : IAtomicFileWrite
    {
        private readonly FileStream _stream;
        private readonly string _temporaryPath;
        private readonly string _destination;
        private readonly string _connectionString;
        private readonly string _containerName;
        private bool _committed;
        private bool _disposed;

        public AzureAtomicFileWrite(FileStream stream, string temporaryPath, string destination, string connectionString, string containerName)
        {
            _stream = stream;
            _temporaryPath = temporaryPath;
            _destination = destination;
            _connectionString = connectionString;
            _containerName = containerName;
        }

        /// <summary>
        /// Throws once disposed, so writes after DisposeAsync fail instead of reaching a closed
        /// file.
        /// </summary>
        public Stream Stream { get => _disposed ? throw new ObjectDisposedException(nameof(AzureAtomicFileWrite)) : _stream; }

        public long Length => _stream.Length;

        public async Task<string> CommitAsync(CancellationToken cancellationToken = default)
        {
            // A repeated commit returns the same name without uploading again. This check comes
            // before the disposed check, so a commit followed by disposal still reports the
            // destination.
            if (_committed)
            {
                return _destination;
            }
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(AzureAtomicFileWrite));
            }

            // The stream is flushed and rewound to 0 so the upload sends everything written from
            // the first byte. overwrite replaces an existing blob of that name.
            await _stream.FlushAsync(cancellationToken);
            _stream.Position = 0;
            var blobContainerClient = new BlobContainerClient(_connectionString, _containerName);
            var blobClient = blobContainerClient.GetBlobClient(_destination);
            await blobClient.UploadAsync(_stream, overwrite: true, cancellationToken);
            _committed = true;
            return _destination;
        }

        public async ValueTask DisposeAsync()
        {
            if (_disposed)
            {
                return;
            }
            // The temporary file is removed even after a successful commit, because the content
            // then lives in the blob. IO and access errors on that delete are ignored.
            _disposed = true;
            await _stream.DisposeAsync();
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
