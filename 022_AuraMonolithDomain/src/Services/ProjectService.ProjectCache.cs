/*
 * Handles profiles and cached material data scoped to projects. GetProfileByMode finds a profile
 * group through the user's material links, copies its first profile into the project's scope and
 * sets the fiber-infill flags by mode before storing it. RemoveProjectCacheAsync goes through the
 * user's temporary projects and deletes each project's cache-derived entities, its project row and
 * its file directory. The Promote helpers turn cache-derived entities into manually created ones,
 * and the MarkTempProjectCache overloads tag entities as cache-derived. A reflection helper copies
 * non-null "…Over" property values onto their base properties, and GetCurrentVersion reads the
 * schema version from the local SQLite file.
 */
using System.Reflection;
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using Aura.Util.Services.Files;
using Microsoft.Data.Sqlite;

namespace Aura.Monolith.Domain.Services;

public partial class ProjectService : IProjectService
{
    /// <summary>
    /// The stored row is looked up with the copy's scoped id. If that row exists, only its two
    /// infill flags are updated; otherwise the copy is added. In both cases the in-memory copy is
    /// returned, not the stored row.
    /// </summary>
    public async Task<RequestResult<Domain.Entities.Profile>> GetProfileByMode(Guid companyId, Guid userId, Guid projectId, int mode, Guid? plasticId, Guid? compositeId)
    {
        var materials = await _profileMaterialRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
        // A null result covers both "no id given" and "no material matches", and either case
        // raises the exception below.
        var profileGroupId = FindFirstProfileGroupId(materials.ToList(), compositeId, plasticId);
        if (profileGroupId == null)
        {
            throw new Exception("Can't match profile group");
        }
        var profiles = await _profileRepository.ReadByProfileGroupIdAsync(profileGroupId.Value);
        // Which profile serves as the template depends on the order in which the repository
        // returns the group's profiles.
        var profileTemplate = profiles.FirstOrDefault();
        if (profileTemplate == null)
        {
            throw new Exception("Can't find profile template");
        }
        
        var profile = profileTemplate.DeepCopy(
            new ScopedId(profileTemplate.Id, companyId, userId, projectId));
        
        // Mode 1 clears both flags, 2 sets infill only and 3 sets both. Any other value keeps the
        // flags copied from the template.
        switch (mode)
        {
            case 1:
                profile.GenerateFiberInfill = false;
                profile.GenerateFiberInfillOver = false;
                break;
            case 2:
                profile.GenerateFiberInfill = true;
                profile.GenerateFiberInfillOver = false;
                break;
            case 3:
                profile.GenerateFiberInfill = true;
                profile.GenerateFiberInfillOver = true;
                break;
        }

        var profileScopedId = new ScopedId(profile.Id, profile.ProfileGroupId!.Value, profile.UserId, profile.ProjectId);
        var profileDb = await _profileRepository.ReadByIdAndGroupIdAsync(profileScopedId);
        if (profileDb != null)
        {
            profileDb.GenerateFiberInfill = profile.GenerateFiberInfill;
            profileDb.GenerateFiberInfillOver = profile.GenerateFiberInfillOver;
            await _profileRepository.UpdateAsync(profileDb);
        }
        else
        {
            await _profileRepository.AddAsync(profile);
        }
        
        return new RequestResult<Domain.Entities.Profile>(DbRequestStatus.Ok, profile);
    }
    
    /// <summary>
    /// With only one id given, this returns the group of the first material in list order that
    /// matches that id. With both ids given, it returns the first group reached by materials on
    /// both sides. Example: [composite C → G1], [plastic P → G2], [plastic P → G1] gives G1 at the
    /// third item.
    /// </summary>
    public Guid? FindFirstProfileGroupId(List<ProfileMaterial> materials, Guid? compositeId, Guid? plasticId)
    {
        if (compositeId == null && plasticId == null)
            return null;

        if (compositeId != null && plasticId == null)
            return materials.FirstOrDefault(m => m.CompositeId == compositeId)?.ProfileGroupId;

        if (compositeId == null)
        {
            return materials.FirstOrDefault(m => m.PlasticId == plasticId)?.ProfileGroupId;
        }
        
        // These sets record the groups seen so far for each side. The loop returns as soon as a
        // group shows up in both sets, so the earliest completed pair in list order wins.
        var compositeSet = new HashSet<Guid>();
        var plasticSet = new HashSet<Guid>();
        
        foreach (var material in materials)
        {
            // A single material that matches both ids is added here first, and the plastic check
            // below then finds its group in compositeSet and returns it.
            if (compositeId != null && material.CompositeId == compositeId)
            {
                compositeSet.Add(material.ProfileGroupId);
                if (plasticSet.Contains(material.ProfileGroupId))
                    return material.ProfileGroupId;
            }
            
            if (plasticId != null && material.PlasticId == plasticId)
            {
                plasticSet.Add(material.ProfileGroupId);
                if (compositeSet.Contains(material.ProfileGroupId))
                    return material.ProfileGroupId;
            }
        }
        return null;
    }

    public async Task<RequestResult> RemoveProjectCacheAsync(Guid companyId, Guid userId)
    {
        // Only the user's temporary projects are read here. Each cleanup call uses the project's
        // own company and user ids.
        var r = await _projectRepository.ReadTempByUserIdAsync(userId, CancellationToken);
        if (r.IsOk() && r.Payload != null)
        {
            foreach (var project in r.Payload)
            {
                // The cache-derived entities are deleted before the project row. Entities whose
                // IsBelmetoApproved flag is set are kept by each helper.
                await DeleteCacheDerivedProfileGroupsAsync(project.CompanyId, project.UserId, project.Id);
                await DeleteCacheDerivedPlasticsAsync(project.CompanyId, project.UserId, project.Id);
                await DeleteCacheDerivedCompositesAsync(project.CompanyId, project.UserId, project.Id);
                await DeleteCacheDerivedPrintersAsync(project.CompanyId, project.UserId, project.Id);
                await _projectRepository.DeleteAsync(project, CancellationToken);
                // This relative prefix, company/user/project, is the directory passed to the file
                // service for removal.
                var pref = $"{project.CompanyId}/{project.UserId}/{project.Id}";
                _hubService.OnDeleteProjectAsync(project.Id, project.CompanyId, project.UserId);
                await Task.Run(() => _fileService.DeleteDirectoryAsync(pref));
            }
        }

        // Ok is returned even when the read failed or found no temporary projects.
        return new RequestResult(DbRequestStatus.Ok);
    }

    public Task<RequestResult<int>> CurrentDbVersion()
        => _projectRepository.CurrentVersion();
    

    /// <summary>
    /// Promotion sets the source to ManualCreate and clears the source project id. The Delete
    /// helpers select entities by TempProjectCache and source project, so promoted entities are no
    /// longer found by them.
    /// </summary>
    private async Task PromoteCacheDerivedProfileGroupsAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var groups = await _profileGroupRepository.ReadBySourceProjectIdAsync(
            companyId, userId, sourceProjectId, ProfileGroupSourceType.TempProjectCache);
        foreach (var group in groups)
        {
            await _profileGroupRepository.UpdateSourceAsync(group, ProfileGroupSourceType.ManualCreate, null);
        }
    }

    /// <summary>
    /// Unlike the repository-query variant above, this one takes its groups from the project's own
    /// ProfileGroups list. It returns silently when the read fails or that list is null.
    /// </summary>
    private async Task PromoteCacheDerivedProjectProfileGroupsAsync(
        Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var r = await _projectRepository.ReadAsync(sourceProjectId, CancellationToken);
        if (!r.IsOk() || r.Payload?.ProfileGroups == null)
        {
            return;
        }
        
        var groups = r.Payload.ProfileGroups.Where(a =>
            a.SourceType == ProfileGroupSourceType.TempProjectCache && a.SourceProjectId == sourceProjectId);
        foreach (var group in groups)
        {
            await _profileGroupRepository.UpdateSourceAsync(group, ProfileGroupSourceType.ManualCreate, null);
        }
    }
    
    private async Task PromoteCacheDerivedPlasticsAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var plastics = await _plasticRepository.ReadBySourceProjectIdAsync(
            companyId, userId, sourceProjectId, Plastic.PlasticSourceType.TempProjectCache);
        foreach (var plastic in plastics)
        {
            await _plasticRepository.UpdateSourceAsync(plastic, Plastic.PlasticSourceType.ManualCreate, null);
        }
    }
    
    private async Task PromoteCacheDerivedCompositesAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var composites = await _compositeRepository.ReadBySourceProjectIdAsync(
            companyId, userId, sourceProjectId, Composite.CompositeSourceType.TempProjectCache);
        foreach (var composite in composites)
        {
            await _compositeRepository.UpdateSourceAsync(composite, Composite.CompositeSourceType.ManualCreate, null);
        }
    }
    
    private async Task PromoteCacheDerivedPrintersAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var printers = await _printerPropertiesRepository.ReadBySourceProjectIdAsync(
            companyId, userId, sourceProjectId, PrinterProperties.PrinterPropertiesSourceType.TempProjectCache);
        foreach (var printer in printers)
        {
            await _printerPropertiesRepository.UpdateSourceAsync(printer, PrinterProperties.PrinterPropertiesSourceType.ManualCreate, null);
        }
    }

    /// <summary>
    /// For each group that is not approved, its material links and profiles are deleted first and
    /// the group row last. Those children are looked up by group and company/user scope, without a
    /// project id.
    /// </summary>
    private async Task DeleteCacheDerivedProfileGroupsAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var profileGroups = await _profileGroupRepository.ReadBySourceProjectIdAsync(
            companyId, userId, sourceProjectId, ProfileGroupSourceType.TempProjectCache);
        foreach (var profileGroup in profileGroups.Where(a => !a.IsBelmetoApproved))
        {
            var scopedId = new ScopedId(profileGroup.Id, companyId, userId);
            var finalsList = _profileMaterialRepository.ReadByProfileGroupId(scopedId).ToList();
            if (finalsList.Count > 0)
            {
                await _profileMaterialRepository.DeleteAsync(finalsList);
            }

            // The repository delete calls are skipped when a list is empty.
            var profileList = _profileRepository.ReadByProfileGroupId(scopedId).ToList();
            if (profileList.Count > 0)
            {
                await _profileRepository.DeleteAsync(profileList);
            }

            await _profileGroupRepository.DeleteAsync(profileGroup);
        }
    }
    
    /// <summary>
    /// Plastics and composites are removed in a single bulk call, but only when at least one
    /// unapproved item remains after filtering.
    /// </summary>
    private async Task DeleteCacheDerivedPlasticsAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var plastics = (await _plasticRepository.ReadBySourceProjectIdAsync(
                companyId, userId, sourceProjectId, Plastic.PlasticSourceType.TempProjectCache))
            .Where(a => !a.IsBelmetoApproved).ToList();
        if (plastics.Any())
        {
            await _plasticRepository.DeleteAsync(plastics);
        }
    }
    
    private async Task DeleteCacheDerivedCompositesAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var composite = (await _compositeRepository.ReadBySourceProjectIdAsync(
                companyId, userId, sourceProjectId, Composite.CompositeSourceType.TempProjectCache))
            .Where(a => !a.IsBelmetoApproved).ToList();
        if (composite.Any())
        {
            await _compositeRepository.DeleteAsync(composite);
        }
    }
    
    private async Task DeleteCacheDerivedPrintersAsync(Guid companyId, Guid userId, Guid sourceProjectId)
    {
        var printers =await _printerPropertiesRepository.ReadBySourceProjectIdAsync(
            companyId, userId, sourceProjectId, PrinterProperties.PrinterPropertiesSourceType.TempProjectCache);
        // Printers are removed one at a time, each with its own awaited call.
        foreach (var printer in printers.Where(p => !p.IsBelmetoApproved))
        {
            await _printerPropertiesRepository.DeleteAsync(printer);
        }
    }
    
    /// <summary>
    /// Tagging an entity with TempProjectCache and the source project makes it visible to the
    /// matching Delete and Promote helpers.
    /// </summary>
    private static void MarkTempProjectCache(Plastic plastic, Guid sourceProjectId)
    {
        plastic.SourceType = Plastic.PlasticSourceType.TempProjectCache;
        plastic.SourceProjectId = sourceProjectId;
    }

    private static void MarkTempProjectCache(Composite composite, Guid sourceProjectId)
    {
        composite.SourceType = Composite.CompositeSourceType.TempProjectCache;
        composite.SourceProjectId = sourceProjectId;
    }

    private static void MarkTempProjectCache(PrinterProperties printer, Guid sourceProjectId)
    {
        printer.SourceType = PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
        printer.SourceProjectId = sourceProjectId;
    }

    /// <summary>
    /// This maps a runtime type to its (base property, Over property) pairs, so the reflection scan
    /// runs only once per type.
    /// </summary>
    private static readonly Dictionary<Type, IReadOnlyList<(PropertyInfo Target, PropertyInfo Source)>>
        OverPropertyMapCache = new();

    /// <summary>
    /// The lock guards the shared static Dictionary, which is not safe for concurrent writes.
    /// </summary>
    private static readonly object OverPropertyMapCacheLock = new();

    /// <summary>
    /// Pairs are resolved from source.GetType(), the runtime type, rather than T. A null Over value
    /// leaves the base value alone. Example: SpeedOver = 40 (int?) with Speed an int sets Speed to
    /// 40, while SpeedOver = null keeps Speed. A non-nullable Over property is never null, so its
    /// value always overwrites the base.
    /// </summary>
    private static void ApplyOverValueFallback<T>(T source) where T : class
    {
        // The pairs come back as (target, source), and the source is deconstructed as
        // overProperty.
        foreach (var (targetProperty, overProperty) in GetOverPropertyPairs(source.GetType()))
        {
            var overValue = overProperty.GetValue(source);
            if (overValue != null)
            {
                targetProperty.SetValue(source, overValue);
            }
        }
    }

    private static IReadOnlyList<(PropertyInfo Target, PropertyInfo Source)> GetOverPropertyPairs(Type type)
    {
        lock (OverPropertyMapCacheLock)
        {
            if (OverPropertyMapCache.TryGetValue(type, out var cached))
            {
                return cached;
            }

            // Only public instance readable properties whose names end in "Over", matched
            // case-sensitively, are considered as sources.
            var pairs = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.Name.EndsWith("Over", StringComparison.Ordinal))
                .Select(overProperty =>
                {
                    // The slice drops the last four characters, so "GenerateFiberInfillOver"
                    // becomes "GenerateFiberInfill".
                    var baseName = overProperty.Name[..^4];
                    var targetProperty = type.GetProperty(baseName, BindingFlags.Public | BindingFlags.Instance);
                    if (targetProperty == null || !targetProperty.CanWrite)
                    {
                        return ((PropertyInfo, PropertyInfo)?)null;
                    }

                    var underlyingType = Nullable.GetUnderlyingType(overProperty.PropertyType);
                    // The types match when they are equal, or when the Over property is
                    // Nullable<X> and the target is X. Any other combination is dropped.
                    var typeMatches = targetProperty.PropertyType == overProperty.PropertyType ||
                                      (underlyingType != null && targetProperty.PropertyType == underlyingType);
                    return typeMatches ? (targetProperty, overProperty) : ((PropertyInfo, PropertyInfo)?)null;
                })
                .Where(pair => pair.HasValue)
                .Select(pair => pair!.Value)
                .ToList();

            // An empty pair list is cached too, so types without matches are not scanned again.
            OverPropertyMapCache[type] = pairs;
            return pairs;
        }
    }
    
    /// <summary>
    /// The database path is ELECTRON_USER_DATA/Database/Monolith.db. The method returns -1 when the
    /// variable is unset or empty, when the folder or file is missing, or when opening or reading
    /// the database throws. Otherwise it returns the value given by OldDbHelper.GetDbVersion.
    /// </summary>
    private static int GetCurrentVersion()
    {
        var currentVersion = 0;
        string? electronUserData = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
        if (string.IsNullOrEmpty(electronUserData))
        {
            Console.WriteLine("ELECTRON_USER_DATA environment variable is not set");
            return -1;
        }

        Console.WriteLine("ELECTRON_USER_DATA: " + electronUserData);
        
        var dbFolderPath = Path.Combine(electronUserData, "Database");
        if (!Directory.Exists(dbFolderPath))
        {
            Console.WriteLine("Database folder does not exist: " + dbFolderPath);
            return -1;
        }
        
        var dbPath = Path.Combine(dbFolderPath, "Monolith.db");
        if (!File.Exists(dbPath))
        {
            Console.WriteLine("Database file does not exist: " + dbPath);
            return -1;
        }
        
        
        // Cache=Shared turns on SQLite shared-cache mode for this connection.
        string connectionString = $"Data Source={dbPath};Cache=Shared";
        try
        {
            using (var connection = new SqliteConnection(connectionString))
            {
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    currentVersion = Aura.DB.OldMigrations.OldDbHelper.GetDbVersion(command);
                    connection.Close();
                } 
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Error getting database version: " + e.Message);
            return -1;
        }

        return currentVersion;
    }
}
