/*
 * Moves a user's legacy profiles into the typed profile store once, using a per-user JSON marker
 * file. Handle first resolves the marker path from ELECTRON_USER_DATA or the app base directory,
 * the user's CloudUserId (or "Default") and a Presets folder. If the marker says the migration
 * already ran, it returns zero counts. Otherwise it reads the company/user profiles and drops
 * those with IsBelmetoApproved set. It maps the rest, splits them by concrete type into speedy,
 * reinforced and fortified lists, adds each list and writes the marker with the counts. Any
 * exception becomes a failed response with its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Models.Entities.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Printing.Domain.Repositories;
using MediatR;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Aura.Monolith.Domain.Handlers.Project;

public class MigrateLegacyProfilesHandler(
    IProfileRepository profileRepository,
    ITypedProfileRepository typedProfileRepository,
    IMonolithUserRepository monolithUserRepository)
    : IRequestHandler<MigrateLegacyProfilesRequest, BaseResponse<MigrateLegacyProfilesResponse>>
{
    /// <summary>
    /// Folder name used when the user has no CloudUserId or the user cannot be read.
    /// </summary>
    private const string DefaultUserDirectory = "Default";
    private const string MigrationStateFileName = ".legacy-profile-migration-state.json";

    private readonly LegacyProfileToTypedProfileMapper _mapper = new();

    public async Task<BaseResponse<MigrateLegacyProfilesResponse>> Handle(MigrateLegacyProfilesRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            var migrationStatePath = await ResolveMigrationStatePathAsync(request.UserId, cancellationToken);

            // A completed marker short-circuits with counts 0, 0, 0, so a repeat call adds
            // nothing.
            if (IsMigrationCompleted(migrationStatePath))
            {
                return new BaseResponse<MigrateLegacyProfilesResponse>(true,
                    new MigrateLegacyProfilesResponse(0, 0, 0));
            }

            var legacyProfiles = (await profileRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId))
                .Where(profile => !profile.IsBelmetoApproved)
                .ToList();

            var mapped = _mapper.Map(legacyProfiles);

            // OfType keeps only exact matches for each entity type, so a mapped entry of any other
            // type lands in no list and no count.
            var speedyProfiles = mapped.OfType<SpeedyProfileEntity>().ToList();
            var reinForcedProfiles = mapped.OfType<ReinForcedProfileEntity>().ToList();
            var fortifiedProfiles = mapped.OfType<FortifiedProfileEntity>().ToList();

            await typedProfileRepository.AddSpeedyAsync(speedyProfiles);
            await typedProfileRepository.AddReinForcedAsync(reinForcedProfiles);
            await typedProfileRepository.AddFortifiedAsync(fortifiedProfiles);

            var response = new MigrateLegacyProfilesResponse(
                speedyProfiles.Count,
                reinForcedProfiles.Count,
                fortifiedProfiles.Count);

            // The marker is written only after all three adds return, so an exception in any add
            // leaves no marker and the next call migrates again.
            await WriteMigrationStateAsync(migrationStatePath, request, response, cancellationToken);

            return new BaseResponse<MigrateLegacyProfilesResponse>(true, response);
        }
        catch (System.Exception e)
        {
            return new BaseResponse<MigrateLegacyProfilesResponse>(false, null, e.Message);
        }
    }

    /// <summary>
    /// With ELECTRON_USER_DATA "/data" and CloudUserId "c1", this gives
    /// "/data/UserData/c1/Presets/.legacy-profile-migration-state.json". The Presets folder is
    /// created if it is missing.
    /// </summary>
    private async Task<string> ResolveMigrationStatePathAsync(System.Guid userId, CancellationToken cancellationToken)
    {
        var basePath = ResolveUserDataBasePath();
        var userDirectory = await ResolveUserDirectoryAsync(userId, cancellationToken);
        var presetsDirectory = Path.Combine(basePath, "UserData", userDirectory, "Presets");
        Directory.CreateDirectory(presetsDirectory);
        return Path.Combine(presetsDirectory, MigrationStateFileName);
    }

    private async Task<string> ResolveUserDirectoryAsync(System.Guid userId, CancellationToken cancellationToken)
    {
        var userResult = await monolithUserRepository.ReadByIdAsync(userId, cancellationToken, true);
        var user = userResult.Payload;
        // A null user or a blank CloudUserId falls back to "Default".
        return string.IsNullOrWhiteSpace(user?.CloudUserId) ? DefaultUserDirectory : user.CloudUserId;
    }

    private static string ResolveUserDataBasePath()
    {
        var electronDataPath = System.Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
        if (!string.IsNullOrWhiteSpace(electronDataPath))
        {
            return electronDataPath;
        }

        // Combining with an empty segment returns the base directory unchanged.
        return Path.Combine(System.AppContext.BaseDirectory, "");
    }

    /// <summary>
    /// A missing file, unreadable text or invalid JSON all return false, so the migration runs
    /// again instead of failing. Property names are matched case-insensitively.
    /// </summary>
    private static bool IsMigrationCompleted(string statePath)
    {
        if (!File.Exists(statePath))
        {
            return false;
        }

        try
        {
            var json = File.ReadAllText(statePath);
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
            var state = JsonSerializer.Deserialize<LegacyProfileMigrationState>(json, options);
            // A file holding JSON null deserializes to null and counts as not migrated.
            return state?.Migrated == true;
        }
        catch
        {
            return false;
        }
    }

    private static async Task WriteMigrationStateAsync(
        string statePath,
        MigrateLegacyProfilesRequest request,
        MigrateLegacyProfilesResponse response,
        CancellationToken cancellationToken)
    {
        var state = new LegacyProfileMigrationState
        {
            Migrated = true,
            MigratedAt = System.DateTimeOffset.UtcNow,
            UserId = request.UserId,
            CompanyId = request.CompanyId,
            SpeedyProfiles = response.SpeedyProfiles,
            ReinForcedProfiles = response.ReinForcedProfiles,
            FortifiedProfiles = response.FortifiedProfiles
        };

        var directory = Path.GetDirectoryName(statePath);
        if (!string.IsNullOrWhiteSpace(directory))
        {
            Directory.CreateDirectory(directory);
        }

        // Writes to a uniquely named temp file and then moves it over the marker with overwrite. A
        // partial write can only ever leave the temp file, never a half-written marker.
        var tempPath = $"{statePath}.{System.Guid.NewGuid():N}.tmp";
        var options = new JsonSerializerOptions
        {
            WriteIndented = false
        };
        var json = JsonSerializer.Serialize(state, options);
        await File.WriteAllTextAsync(tempPath, json, Encoding.UTF8, cancellationToken);
        File.Move(tempPath, statePath, true);
    }

    /// <summary>
    /// Shape of the marker file. Properties are serialized under these exact names, and Migrated is
    /// the only field read back.
    /// </summary>
    private sealed class LegacyProfileMigrationState
    {
        public bool Migrated { get; set; }
        public System.DateTimeOffset MigratedAt { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid CompanyId { get; set; }
        public int SpeedyProfiles { get; set; }
        public int ReinForcedProfiles { get; set; }
        public int FortifiedProfiles { get; set; }
    }
}
