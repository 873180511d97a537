using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

// One host at a time: the data folder is named by a process-wide variable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Aura.Tests;

/// <summary>
/// Starts the real host once on a fresh copy of the shipped data folder
/// (015_AuraMonolithAPI/UserData) named by ELECTRON_USER_DATA, as the desktop front end does.
/// </summary>
public class HostFixture : WebApplicationFactory<Program>
{
    public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "aura-tests-" + Guid.NewGuid().ToString("N"));

    public HostFixture()
    {
        CopyFolder(Path.Combine(AppContext.BaseDirectory, "UserData"), DataFolder);
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // The parts read the variable directly, so it is set as the host is built.
        Environment.SetEnvironmentVariable("ELECTRON_USER_DATA", DataFolder);
        builder.UseEnvironment("Development");
    }

    private static void CopyFolder(string from, string to)
    {
        Directory.CreateDirectory(to);
        if (!Directory.Exists(from)) return;
        foreach (var dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to), true);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}

[CollectionDefinition("host")]
public class HostCollection : ICollectionFixture<HostFixture>;
