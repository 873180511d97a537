/*
 * Declares the operations each file store implements and gives them a shared helper that reads a
 * stream fully into a byte array. Subclasses map caller paths to storage names through
 * GetDestinationName. They pass an IBaseFileService to the constructor, which the base keeps in a
 * private field.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Aura.Util.Services.Files;

public abstract class FileService : IFileService
{
	private readonly IBaseFileService _baseFileService;

	/// <summary>
	/// Copies in 16 KiB chunks from the stream's current position until Read returns 0, so the
	/// stream is consumed to its end. An already exhausted stream gives an empty array. The reads
	/// are synchronous, so the calling thread blocks while they run.
	/// </summary>
	public static byte[] ReadFully(Stream input)
	{
		byte[] buffer = new byte[16 * 1024];
		using (MemoryStream ms = new MemoryStream())
		{
			int read;
			while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
			{
				ms.Write(buffer, 0, read);
			}
			return ms.ToArray();
		}
	}

	public abstract string GetDestinationName(string path);

    public abstract Task<IAtomicFileWrite> CreateAtomicWriteAsync(string path, CancellationToken cancellationToken = default);

    public abstract Task<string?> GetAccessPathAsync(string path, bool readOnly, CancellationToken cancellationToken = default);
	public abstract Task<string?> WriteToAsync(IFormFile content, string extension, CancellationToken cancellationToken = default, IProgress<long>? progressHandler = null);
	public abstract Task<string?> WriteToAsync(string path, byte[] content, CancellationToken cancellationToken = default, IProgress<long>? progressHandler = null);
	public abstract Task<string?> WriteToAsync(string path, Stream content, CancellationToken cancellationToken = default, IProgress<long>? progressHandler = null);
	public abstract Task ReadToStreamAsync(Stream destination, string path, CancellationToken cancellationToken = default);
	public abstract Task<byte[]> ReadAsBytesAsync(string path, CancellationToken cancellationToken = default);
	public abstract void DeleteFile(string path);
	public abstract Task DeleteFilesAsync(IEnumerable<string> paths);
	public abstract Task DeleteDirectoryAsync(string dirPath);

	/// <summary>
	/// Subclasses must supply the IBaseFileService, which is stored here and not exposed to them.
	/// </summary>
	protected FileService(IBaseFileService baseFileService)
	{
		_baseFileService = baseFileService;
	}
}
