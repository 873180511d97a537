using System.Net;
using System.Net.Sockets;
using System.Text;
using Aura.Util.Services;
using Aura.Util.Services.Files;
using Microsoft.Extensions.Options;

namespace Aura.Tests.Contracts;

/// <summary>
/// LocalFileService: files live under ELECTRON_USER_DATA/LocalFileStoragePath and nowhere else.
/// </summary>
public class LocalFileServiceTests : IDisposable
{
    private readonly string _userData = Path.Combine(Path.GetTempPath(), "aura-files-" + Guid.NewGuid().ToString("N"));
    private readonly LocalFileService _files;

    public LocalFileServiceTests()
    {
        // The service reads the variable once, as it is built; the host's value is put back at once.
        var previous = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
        Environment.SetEnvironmentVariable("ELECTRON_USER_DATA", _userData);
        _files = new LocalFileService(Options.Create(new LocalFileServiceSettings { LocalFileStoragePath = "files" }),
            new BaseFileService());
        Environment.SetEnvironmentVariable("ELECTRON_USER_DATA", previous);
    }

    public void Dispose()
    {
        if (Directory.Exists(_userData)) Directory.Delete(_userData, true);
    }

    [Fact]
    public async Task A_written_file_is_read_back_from_the_storage_folder_and_its_access_path_is_relative()
    {
        var stored = await _files.WriteToAsync("a/b.txt", Encoding.UTF8.GetBytes("hello"), CancellationToken.None);

        Assert.Equal(Path.Combine(_userData, "files", "a", "b.txt"), stored);
        Assert.Equal("hello", Encoding.UTF8.GetString(await _files.ReadAsBytesAsync("a/b.txt", CancellationToken.None)));
        Assert.Equal(Path.Combine("files", "a", "b.txt"), await _files.GetAccessPathAsync("a/b.txt", true, CancellationToken.None));
    }

    [Fact]
    public async Task A_missing_file_reads_as_null()
    {
        Assert.Null(await _files.ReadAsBytesAsync("none.txt", CancellationToken.None));
    }

    [Fact]
    public async Task A_path_that_leaves_the_storage_folder_is_refused()
    {
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() =>
            _files.WriteToAsync("../outside.txt", new byte[] { 1 }, CancellationToken.None));
        Assert.False(File.Exists(Path.Combine(_userData, "outside.txt")));
    }

    [Fact]
    public async Task An_atomic_write_shows_the_file_only_once_committed()
    {
        await using (var write = await _files.CreateAtomicWriteAsync("p/part.bin"))
        {
            await write.Stream.WriteAsync(new byte[] { 1, 2, 3 });
            Assert.False(File.Exists(_files.GetDestinationName("p/part.bin")));
            await write.CommitAsync();
        }
        Assert.Equal(new byte[] { 1, 2, 3 }, await _files.ReadAsBytesAsync("p/part.bin", CancellationToken.None));
        Assert.Single(Directory.GetFiles(Path.Combine(_userData, "files", "p")));
    }

    [Fact]
    public async Task An_atomic_write_left_uncommitted_leaves_nothing_behind()
    {
        await using (var write = await _files.CreateAtomicWriteAsync("q/part.bin"))
        {
            await write.Stream.WriteAsync(new byte[] { 1 });
        }
        Assert.Empty(Directory.GetFiles(Path.Combine(_userData, "files", "q")));
    }

    [Fact]
    public async Task Deleting_a_folder_removes_it_but_an_empty_path_or_the_root_itself_keeps_the_storage_root()
    {
        await _files.WriteToAsync("d/x.txt", new byte[] { 1 }, CancellationToken.None);

        await _files.DeleteDirectoryAsync("");
        await _files.DeleteDirectoryAsync(".");
        Assert.True(File.Exists(Path.Combine(_userData, "files", "d", "x.txt")));

        await _files.DeleteDirectoryAsync("d");
        Assert.False(Directory.Exists(Path.Combine(_userData, "files", "d")));
    }

    [Fact]
    public async Task A_blob_download_that_fails_throws_instead_of_leaving_the_stream_empty()
    {
        // Blob storage on this machine that holds no blob: every request gets 404.
        var storage = new TcpListener(IPAddress.Loopback, 0);
        storage.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                using var client = await storage.AcceptTcpClientAsync();
                var stream = client.GetStream();
                await stream.ReadAsync(new byte[65536]);
                await stream.WriteAsync("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n\r\n"u8.ToArray());
            }
        });
        var azure = new AzureFileService(Options.Create(new AzureFileServiceSettings
        {
            AzureStorageConnectionString = $"BlobEndpoint=http://127.0.0.1:{((IPEndPoint)storage.LocalEndpoint).Port}/;SharedAccessSignature=sv=2020-08-04&sig=x",
            AzureContainerName = "files"
        }), new BaseFileService());

        await Assert.ThrowsAsync<Azure.RequestFailedException>(() => azure.ReadToStreamAsync(new MemoryStream(), "p/part.STL", CancellationToken.None));
        storage.Stop();
    }
}
