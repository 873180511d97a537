/*
 * Builds the file path of a JSON table for the current user. The base directory is fixed at
 * construction. Each GetTablePath call then picks the user folder by reading the request's user
 * claim and querying PrintingDbContext, so every call may hit the database. A cloud user id names
 * the folder. When none is found, the table goes under the shared Default folder.
 */
using Aura.Printing.Infrastructure.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Security.Claims;

namespace Aura.Monolith.Infrastructure.JsonStorage;

public class JsonStoragePathResolver
{
    /// <summary>
    /// Folder used when no cloud user id can be resolved; its Presets directory is created up
    /// front.
    /// </summary>
    private const string DefaultUserDirectory = "Default";

    private readonly string _basePath;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly PrintingDbContext _printingDbContext;

    public JsonStoragePathResolver(
        IOptions<JsonStorageSettings> settings,
        IHttpContextAccessor httpContextAccessor,
        PrintingDbContext printingDbContext)
    {
        _httpContextAccessor = httpContextAccessor;
        _printingDbContext = printingDbContext;

        var configuredBasePath = settings.Value.BasePath;

        if (!string.IsNullOrWhiteSpace(configuredBasePath))
        {
            _basePath = configuredBasePath;
        }
        else
        {
            var userDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");

            // Path.Combine with a single argument returns it unchanged, so the environment value
            // becomes the base path as it is.
            _basePath = string.IsNullOrWhiteSpace(userDataPath)
                ? Path.Combine(AppContext.BaseDirectory, "json-storage")
                : Path.Combine(userDataPath);
        }

        Directory.CreateDirectory(_basePath);
        Directory.CreateDirectory(Path.Combine(_basePath, "UserData", DefaultUserDirectory, "Presets"));
    }

    public string GetTablePath(string tableName)
    {
        if (string.IsNullOrWhiteSpace(tableName))
        {
            throw new ArgumentException("Table name must be set", nameof(tableName));
        }

        var userDirectory = this.ResolveUserDirectoryName();

        // Example: base "/data", cloud user "u1" and table "Materials" give
        // /data/UserData/u1/Presets/Materials.json. Only the path is built here; no directory is
        // created.
        return Path.Combine(_basePath, "UserData", userDirectory, "Presets", tableName + ".json");
    }

    private string ResolveUserDirectoryName()
    {
        var cloudUserId = this.ResolveCurrentCloudUserId();
        if (!string.IsNullOrWhiteSpace(cloudUserId))
        {
            return cloudUserId;
        }

        return DefaultUserDirectory;
    }

    private string? ResolveCurrentCloudUserId()
    {
        var currentUserId = this.ResolveAuthenticatedUserId();
        if (currentUserId != null)
        {
            var cloudUser = _printingDbContext.MonolithUsers
                .AsNoTracking()
                .Where(a => a.Id == currentUserId.Value)
                .Select(a => new { a.Id, a.CloudUserId })
                .SingleOrDefault();

            // A matching row ends the lookup even when its cloud id is blank. In that case it
            // returns null, so the caller uses Default rather than the fallback below.
            if (cloudUser != null)
            {
                return string.IsNullOrWhiteSpace(cloudUser.CloudUserId)
                    ? null
                    : cloudUser.CloudUserId;
            }
        }

        // Reached when there is no usable claim or no matching user row. Picks the user holding
        // both tokens that was refreshed most recently, breaking ties by the later token
        // expiration.
        var fallbackCloudUserId = _printingDbContext.MonolithUsers
            .AsNoTracking()
            .Where(a => !string.IsNullOrWhiteSpace(a.Token))
            .Where(a => !string.IsNullOrWhiteSpace(a.RefreshToken))
            .OrderByDescending(a => a.RefreshedDate)
            .ThenByDescending(a => a.TokenExpirationDateTime)
            .Select(a => a.CloudUserId)
            .FirstOrDefault();

        if (!string.IsNullOrWhiteSpace(fallbackCloudUserId))
        {
            return fallbackCloudUserId;
        }

        return null;
    }

    private Guid? ResolveAuthenticatedUserId()
    {
        // HttpContext is null outside a request; a missing or non-Guid claim also yields null.
        var userClaims = _httpContextAccessor.HttpContext?.User;
        var userIdClaim = userClaims?.FindFirst(ClaimTypes.NameIdentifier)?.Value;

        return Guid.TryParse(userIdClaim, out var parsedUserId)
            ? parsedUserId
            : null;
    }
}
