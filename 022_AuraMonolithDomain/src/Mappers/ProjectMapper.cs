/*
 * Converts between the stored project entity and the project responses sent to clients, in both
 * directions. Each outbound method rebuilds a ProjectSettingsDTO by running every entity
 * collection through its injected element mapper. The methods differ in whether timestamps are
 * shifted to local time, which collections are left out, and where the project data comes from.
 * MaptoEntity goes the other way: it scopes each item to the given company, user and project,
 * drops hardware that points at printers not in the request, wires per-printer lists, and derives
 * typed profiles from legacy ones when none arrive. MapAsync builds only a shell project with
 * optional project data.
 */
using Aura.API.Contract;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Mappers;
using Aura.Models.Entities.Project;
using Aura.Models.Entities.TypedProfiles;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;

namespace Aura.Monolith.Domain.Mappers;

/// <summary>
/// The outbound methods each repeat the same per-collection mapping of the settings, so a new
/// settings collection has to be added to every ProjectSettingsDTO construction and to MaptoEntity
/// separately.
/// </summary>
public class ProjectMapper : IProjectMapper
{
    /// <summary>
    /// The only virtual mapper property, so a subclass built through the protected constructor can
    /// supply a project data mapper by overriding it; the other injected mappers have no such hook.
    /// </summary>
    protected virtual Aura.Models.Mappers.ProjectDataMapper _projectDataMapper { get; }
    protected PlasticMapper _plasticMapper { get; }
    protected CompositeMapper _compositeMapper { get; }
    protected ExtruderPMapper _extruderPMapper { get; }
    protected ExtruderCMapper _extruderCMapper { get; }
    protected SlotMapper _slotMapper { get; }
    protected PrinterPropertiesMapper _printerMapper { get; }
    protected ProfileMapper _profileMapper { get; }
    protected ProfileMaterialMapper _profileMaterialMapper { get; }
    protected ProfileGroupMapper _profileGroupMapper { get; }
    protected SettingSetMapper _settingSetMapper { get; }
    protected SlotExtruderMaterialMapper _slotExtruderMaterialMapper { get; }
    /// <summary>
    /// Created inline rather than injected, so they exist even when the protected constructor is
    /// used; this one maps the three typed profile lists on every outbound path.
    /// </summary>
    private readonly TypedProfileEntityToDtoMapper _typedProfileEntityToDtoMapper = new TypedProfileEntityToDtoMapper();
    /// <summary>
    /// Used only by MaptoEntity, to turn the request's typed profile DTOs back into entities.
    /// </summary>
    private readonly TypedProfileDtoToEntityMapper _typedProfileDtoToEntityMapper = new TypedProfileDtoToEntityMapper();
    /// <summary>
    /// Used only by the fallback in MaptoEntity that derives typed profiles from legacy profiles
    /// when the request carries no typed ones.
    /// </summary>
    private readonly LegacyProfileToTypedProfileMapper _legacyProfileToTypedProfileMapper = new LegacyProfileToTypedProfileMapper();

    /// <summary>
    /// Leaves every injected mapper property null, because get-only auto-properties can be assigned
    /// only in a constructor of this class; a subclass using it can replace only
    /// _projectDataMapper, through its override.
    /// </summary>
    protected ProjectMapper()
    {

    }
    public ProjectMapper(
        Aura.Models.Mappers.ProjectDataMapper projectDataMapper,
        PlasticMapper plasticMapper,
        CompositeMapper compositeMapper,
        ExtruderPMapper extruderPMapper,
        ExtruderCMapper extruderCMapper,
        SlotMapper slotMapper,
        PrinterPropertiesMapper printerMapper,
        ProfileMapper profileMapper,
        ProfileMaterialMapper profileMaterialMapper,
        ProfileGroupMapper profileGroupMapper,
        SettingSetMapper settingSetMapper,
        SlotExtruderMaterialMapper slotExtruderMaterialMapper)
    {
        // Arguments are stored without null checks, so a null mapper surfaces as a
        // NullReferenceException only when a non-empty collection of its kind is first mapped.
        _projectDataMapper = projectDataMapper;
        _plasticMapper = plasticMapper;
        _compositeMapper = compositeMapper;
        _extruderPMapper = extruderPMapper;
        _extruderCMapper = extruderCMapper;
        _slotMapper = slotMapper;
        _printerMapper = printerMapper;
        _profileMapper = profileMapper;
        _profileMaterialMapper = profileMaterialMapper;
        _profileGroupMapper = profileGroupMapper;
        _settingSetMapper = settingSetMapper;
        _slotExtruderMaterialMapper = slotExtruderMaterialMapper;
    }

    /// <inheritdoc />
    public virtual OpenProjectResponse Map(Aura.Monolith.Domain.Entities.Project project)
    {
        // Includes legacy profiles, so this overload gives the same settings shape as MapSync and
        // MapUploadSync.
        return Map(project, true);
    }

    /// <inheritdoc />
    public virtual OpenProjectResponse Map(Aura.Monolith.Domain.Entities.Project project, bool includeLegacyProfiles)
    {
        // Creation and last-update times go through ToLocalTime, unlike MapSync and MapUploadSync,
        // and a null last-update time stays null. With includeLegacyProfiles false the legacy
        // profile list is null rather than empty, while the typed profile lists are still filled.
        // ProfileGroups is the only collection here with a null fallback, mapped as an empty list.
        return new OpenProjectResponse(
            project.Id,
            project.UserId,
            project.CompanyId,
            project.Name,
            project.CreationDateTime.ToLocalTime(),
            project.LastUpdateDateTime.HasValue
                ? project.LastUpdateDateTime.Value.ToLocalTime()
                : project.LastUpdateDateTime,
            new ProjectSettingsDTO(
                project.Plastics
                    .Select(a => _plasticMapper.Map(a))
                    .ToList(),
                project.Composites
                    .Select(a => _compositeMapper.Map(a))
                    .ToList(),
                project.ExtruderPs
                    .Select(a => _extruderPMapper.Map(a))
                    .ToList(),
                project.ExtruderCs
                    .Select(a => _extruderCMapper.Map(a))
                    .ToList(),
                project.Slots
                    .Select(a => _slotMapper.Map(a))
                    .ToList(),
                project.Printers
                    .Select(a => _printerMapper.Map(a))
                    .ToList(),
                includeLegacyProfiles ? project.Profiles
                    .Select(a => _profileMapper.Map(a))
                    .ToList() : null,
                project.ProfileMaterials
                    .Select(a => _profileMaterialMapper.Map(a))
                    .ToList(),
                (project.ProfileGroups ?? new List<Aura.Monolith.Domain.Entities.ProfileGroup>())
                    .Select(a => _profileGroupMapper.Map(a))
                    .ToList(),
                project.SettingSets
                    .Select(a => _settingSetMapper.Map(a))
                    .ToList(),
                project.SlotExtruderMaterials
                    .Select(a => _slotExtruderMaterialMapper.Map(a))
                    .ToList(),
                project.SpeedyProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.ReinForcedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.FortifiedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList()
                ),
            project.ProjectData != null
                ? _projectDataMapper.Map(project.ProjectData)
                : null,
            project.SlicingResultPath,
            project.Thumbnail56,
            project.Thumbnail80,
            project.Thumbnail256,
            project.PrintMode,
            project.Version)
        {
            // Set through the object initializer after the constructor has run; all four methods
            // that build full project responses copy these three values the same way.
            UnionMD5 = project.UnionMD5,
            IsSynced = project.IsSynced,
            ThumbnailPath = project.ThumbnailPath
        };
    }

    /// <inheritdoc />
    public virtual OpenProjectResponse Map(Aura.Monolith.Domain.Entities.Project project, Aura.Models.DTO.Project.ProjectDataDTO projectDataDTO)
    {
        // Same as the two-argument overload with legacy profiles included, except that
        // projectDataDTO goes into the response as given, so project.ProjectData is never read;
        // passing null gives a response without project data.
        return new OpenProjectResponse(
            project.Id,
            project.UserId,
            project.CompanyId,
            project.Name,
            project.CreationDateTime.ToLocalTime(),
            project.LastUpdateDateTime.HasValue
                ? project.LastUpdateDateTime.Value.ToLocalTime()
                : project.LastUpdateDateTime,
            new ProjectSettingsDTO(
                project.Plastics
                    .Select(a => _plasticMapper.Map(a))
                    .ToList(),
                project.Composites
                    .Select(a => _compositeMapper.Map(a))
                    .ToList(),
                project.ExtruderPs
                    .Select(a => _extruderPMapper.Map(a))
                    .ToList(),
                project.ExtruderCs
                    .Select(a => _extruderCMapper.Map(a))
                    .ToList(),
                project.Slots
                    .Select(a => _slotMapper.Map(a))
                    .ToList(),
                project.Printers
                    .Select(a => _printerMapper.Map(a))
                    .ToList(),
                project.Profiles
                    .Select(a => _profileMapper.Map(a))
                    .ToList(),
                project.ProfileMaterials
                    .Select(a => _profileMaterialMapper.Map(a))
                    .ToList(),
                (project.ProfileGroups ?? new List<Aura.Monolith.Domain.Entities.ProfileGroup>())
                    .Select(a => _profileGroupMapper.Map(a))
                    .ToList(),
                project.SettingSets
                    .Select(a => _settingSetMapper.Map(a))
                    .ToList(),
                project.SlotExtruderMaterials
                    .Select(a => _slotExtruderMaterialMapper.Map(a))
                    .ToList(),
                project.SpeedyProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.ReinForcedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.FortifiedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList()),
            projectDataDTO,
            project.SlicingResultPath,
            project.Thumbnail56,
            project.Thumbnail80,
            project.Thumbnail256,
            project.PrintMode,
            project.Version)
        {
            // These come straight from the entity whatever project data the caller supplied.
            UnionMD5 = project.UnionMD5,
            IsSynced = project.IsSynced,
            ThumbnailPath = project.ThumbnailPath
        };
    }

    /// <inheritdoc />
    public virtual OpenProjectMD5Response MapMd5(Aura.Monolith.Domain.Entities.Project project)
    {
        // Profile groups, setting sets and slot-extruder materials are passed as null instead of
        // being mapped, so this response carries only the hardware, material, legacy profile and
        // typed profile collections.
        var projectSettingsDto = new ProjectSettingsDTO(
            project.Plastics.Select(a => _plasticMapper.Map(a)).ToList(),
            project.Composites.Select(a => _compositeMapper.Map(a)).ToList(),
            project.ExtruderPs.Select(a => _extruderPMapper.Map(a)).ToList(),
            project.ExtruderCs.Select(a => _extruderCMapper.Map(a)).ToList(),
            project.Slots.Select(a => _slotMapper.Map(a)).ToList(),
            project.Printers.Select(a => _printerMapper.Map(a)).ToList(),
            project.Profiles.Select(a => _profileMapper.Map(a)).ToList(),
            project.ProfileMaterials.Select(a => _profileMaterialMapper.Map(a)).ToList(),
            null,
            null,
            null,
            project.SpeedyProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
            project.ReinForcedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
            project.FortifiedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList()
        );

        // Mapped the same way as in Map; timestamps, thumbnails and sync fields have no place in
        // this response.
        var projectDataDto = project.ProjectData == null
            ? null
            : _projectDataMapper.Map(project.ProjectData);

        // Carries only identity, name, settings and project data.
        return new OpenProjectMD5Response(
            project.Id,
            project.Name,
            projectSettingsDto,
            projectDataDto
            );
    }

    /// <inheritdoc />
    public virtual OpenProjectMD5Response MapMd5(OpenProjectResponse project)
    {
        // Reuses the settings and project data objects already in the response instead of
        // remapping, so this overload keeps the profile groups, setting sets and slot-extruder
        // materials that the entity overload sets to null; the two overloads can therefore produce
        // different settings for the same project.
        return new OpenProjectMD5Response(
            project.ProjectId,
            project.ProjectName,
            project.ProjectSettings,
            project.ProjectData
            );
    }

    /// <inheritdoc />
    public virtual ProjectSyncResponse MapSync(Aura.Monolith.Domain.Entities.Project project)
    {
        // Timestamps are passed as stored, without the ToLocalTime step that Map applies, and
        // legacy profiles are always included.
        return new ProjectSyncResponse(
            project.Id,
            project.UserId,
            project.CompanyId,
            project.Name,
            project.CreationDateTime,
            project.LastUpdateDateTime,
            new ProjectSettingsDTO(
                project.Plastics
                    .Select(a => _plasticMapper.Map(a))
                    .ToList(),
                project.Composites
                    .Select(a => _compositeMapper.Map(a))
                    .ToList(),
                project.ExtruderPs
                    .Select(a => _extruderPMapper.Map(a))
                    .ToList(),
                project.ExtruderCs
                    .Select(a => _extruderCMapper.Map(a))
                    .ToList(),
                project.Slots
                    .Select(a => _slotMapper.Map(a))
                    .ToList(),
                project.Printers
                    .Select(a => _printerMapper.Map(a))
                    .ToList(),
                project.Profiles
                    .Select(a => _profileMapper.Map(a))
                    .ToList(),
                project.ProfileMaterials
                    .Select(a => _profileMaterialMapper.Map(a))
                    .ToList(),
                (project.ProfileGroups ?? new List<ProfileGroup>())
                    .Select(a => _profileGroupMapper.Map(a))
                    .ToList(),
                project.SettingSets
                    .Select(a => _settingSetMapper.Map(a))
                    .ToList(),
                project.SlotExtruderMaterials
                    .Select(a => _slotExtruderMaterialMapper.Map(a))
                    .ToList(),
                project.SpeedyProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.ReinForcedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.FortifiedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList()),
            project.ProjectData != null
                ? _projectDataMapper.Map(project.ProjectData)
                : null,
            project.SlicingResultPath,
            project.Thumbnail56,
            project.Thumbnail80,
            project.Thumbnail256,
            project.PrintMode,
            project.Version)
        {
            UnionMD5 = project.UnionMD5,
            IsSynced = project.IsSynced,
            ThumbnailPath = project.ThumbnailPath
        };
    }

    /// <inheritdoc />
    public virtual ProjectUploadResponse MapUploadSync(Aura.Monolith.Domain.Entities.Project project)
    {
        // Builds the same content as MapSync, wrapped in a ProjectUploadResponse instead.
        return new ProjectUploadResponse(
            project.Id,
            project.UserId,
            project.CompanyId,
            project.Name,
            project.CreationDateTime,
            project.LastUpdateDateTime,
            new ProjectSettingsDTO(
                project.Plastics
                    .Select(a => _plasticMapper.Map(a))
                    .ToList(),
                project.Composites
                    .Select(a => _compositeMapper.Map(a))
                    .ToList(),
                project.ExtruderPs
                    .Select(a => _extruderPMapper.Map(a))
                    .ToList(),
                project.ExtruderCs
                    .Select(a => _extruderCMapper.Map(a))
                    .ToList(),
                project.Slots
                    .Select(a => _slotMapper.Map(a))
                    .ToList(),
                project.Printers
                    .Select(a => _printerMapper.Map(a))
                    .ToList(),
                project.Profiles
                    .Select(a => _profileMapper.Map(a))
                    .ToList(),
                project.ProfileMaterials
                    .Select(a => _profileMaterialMapper.Map(a))
                    .ToList(),
                (project.ProfileGroups ?? new List<ProfileGroup>())
                    .Select(a => _profileGroupMapper.Map(a))
                    .ToList(),
                project.SettingSets
                    .Select(a => _settingSetMapper.Map(a))
                    .ToList(),
                project.SlotExtruderMaterials
                    .Select(a => _slotExtruderMaterialMapper.Map(a))
                    .ToList(),
                project.SpeedyProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.ReinForcedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList(),
                project.FortifiedProfiles.Select(a => _typedProfileEntityToDtoMapper.Map(a)).ToList()),
            project.ProjectData != null
                ? _projectDataMapper.Map(project.ProjectData)
                : null,
            project.SlicingResultPath,
            project.Thumbnail56,
            project.Thumbnail80,
            project.Thumbnail256,
            project.PrintMode,
            project.Version)
        {
            UnionMD5 = project.UnionMD5,
            IsSynced = project.IsSynced,
            ThumbnailPath = project.ThumbnailPath
        };
    }

    /// <inheritdoc />
    public virtual async Task<Aura.Monolith.Domain.Entities.Project> MapAsync(SaveProjectRequestInner request)
    {
        // Only a shell: id and name come from the outer request, user and company from the inner
        // one, and no settings collections are copied from the request here.
        var project = new Aura.Monolith.Domain.Entities.Project(
            request.Outer.ProjectId,
            request.UserId,
            request.CompanyId,
            request.Outer.ProjectName);

        // Project data is optional; without it this method sets nothing beyond the four
        // constructor values.
        if (request.Outer.ProjectData != null)
        {
            // The project data mapping is the only awaited step, and the reason this method
            // returns a Task.
            project.SetProjectData(
                await _projectDataMapper.MapAsync(request.Outer.ProjectData));
        }

        return project;
    }

    // ---- Shared helpers for non-nullable collection properties ----

    private static IEnumerable<T> NullToEmpty<T>(IEnumerable<T>? source) => source ?? Array.Empty<T>();

    /// <inheritdoc />
    public virtual Aura.Monolith.Domain.Entities.Project MaptoEntity(OpenProjectResponse request, Guid companyId, Guid userId)
    {
        // map top-level project
        var project = new Aura.Monolith.Domain.Entities.Project(
            request.ProjectId,
            userId,
            companyId,
            request.ProjectName)
        {
            CreationDateTime = request.CreationDateTime.Value,
            LastUpdateDateTime = request.LastUpdateDateTime,
            Thumbnail56 = request.Thumbnail56,
            Thumbnail80 = request.Thumbnail80,
            Thumbnail256 = request.Thumbnail256,
            PrintMode = request.PrintMode,
            Version = request.Version,
            SlicingResultPath = request.SlicingResultPath,
            UnionMD5 = request.UnionMD5,
            IsSynced = request.IsSynced == true,
            ThumbnailPath = request.ThumbnailPath
        };

        // Map printer-level config
        project.Plastics = NullToEmpty(request.ProjectSettings.Plastics)
            .Select(p => Plastic.FromAuraModel(
                new ScopedId(p.Id, companyId, userId, request.ProjectId),
                _plasticMapper.Map(p),
                p.IsBelmetoApproved
            )).ToList()
        ;
        // Printers must be mapped before printerIds is built below, because the extruder, slot and
        // slot-extruder-material filters all depend on it.
        project.Printers = NullToEmpty(request.ProjectSettings.Printers)
            .Select(p => PrinterProperties.FromAuraModel(
                new ScopedId(p.Id, companyId, userId, request.ProjectId),
                _printerMapper.Map(p),
                p.IsBelmetoApproved
            )).ToList()
        ;
        // Composites, like plastics and printers, pass through unfiltered; each is scoped to this
        // company, user and project by its ScopedId.
        project.Composites = NullToEmpty(request.ProjectSettings.Composites)
            .Select(c => Composite.FromAuraModel(
                new ScopedId(c.Id, companyId, userId, request.ProjectId),
                _compositeMapper.Map(c),
                c.IsBelmetoApproved
            )).ToList()
        ;
        // Ids of the mapped printer entities, which the filters below compare against each item's
        // PrinterId.
        var printerIds = project.Printers.Select(p => p.Id).ToHashSet();
        // Items whose PrinterId names no mapped printer are dropped; with printers A and B, an
        // extruder whose PrinterId is C ends up neither in the project nor in any printer's list.
        project.ExtruderPs = NullToEmpty(request.ProjectSettings.ExtruderPs)
            .Select(ep => ExtruderP.FromAuraModel(
                new ScopedId(ep.Id, companyId, userId, request.ProjectId),
                _extruderPMapper.Map(ep),
                0,
                ep.PrinterId
            ))
            .Where(ep => printerIds.Contains(ep.PrinterId))
            .ToList()
        ;
        // Same printer filter as the extruder list above.
        project.ExtruderCs = NullToEmpty(request.ProjectSettings.ExtruderCs)
            .Select(ec => ExtruderC.FromAuraModel(
                new ScopedId(ec.Id, companyId, userId, request.ProjectId),
                _extruderCMapper.Map(ec),
                0,
                ec.PrinterId
            ))
            .Where(ec => printerIds.Contains(ec.PrinterId))
            .ToList()
        ;
        // Same printer filter; a slot dropped here also gets no slot-extruder materials in the
        // wiring loop below.
        project.Slots = NullToEmpty(request.ProjectSettings.Slots)
            .Select(s => Slot.FromAuraModel(
                new ScopedId(s.Id, companyId, userId, request.ProjectId),
                _slotMapper.Map(s),
                0,
                s.PrinterId
            ))
            .Where(s => printerIds.Contains(s.PrinterId))
            .ToList()
        ;

        // PrinterId!.Value throws InvalidOperationException when the entity's PrinterId is null,
        // so each slot-extruder material must carry a printer id; those naming an unknown printer
        // are dropped like the hardware above.
        project.SlotExtruderMaterials = NullToEmpty(request.ProjectSettings.SlotExtruderMaterials)
            .Select(sem => SlotExtruderMaterialEntity.Create(
                new ScopedId(sem.Id, companyId, userId, project.Id),
                sem.PlasticId,
                sem.CompositeId,
                sem.ExtruderCId,
                sem.ExtruderPId,
                sem.SlotId,
                sem.PrinterId,
                0
            ))
            .Where(s => printerIds.Contains(s.PrinterId!.Value))
            .ToList()
        ;

        // Legacy profiles are always mapped, because the fallback below reads them.
        project.Profiles = NullToEmpty(request.ProjectSettings.Profiles)
            .Select(p => Profile.FromAuraModel(
                new ScopedId(p.Id, companyId, userId, request.ProjectId),
                _profileMapper.Map(p),
                p.IsBelmetoApproved
            )).ToList()
        ;
        // The with expression gives each typed profile DTO a copy scoped to the given company,
        // user and project, leaving the request's DTO unchanged.
        project.SpeedyProfiles = NullToEmpty(request.ProjectSettings.SpeedyProfiles)
            .Select(p => _typedProfileDtoToEntityMapper.Map(p with
            {
                CompanyId = companyId,
                UserId = userId,
                ProjectId = request.ProjectId
            })).ToList();
        // Scoped the same way; a null or empty request list yields an empty list here, which is
        // one of the three conditions for the legacy fallback below.
        project.ReinForcedProfiles = NullToEmpty(request.ProjectSettings.ReinForcedProfiles)
            .Select(p => _typedProfileDtoToEntityMapper.Map(p with
            {
                CompanyId = companyId,
                UserId = userId,
                ProjectId = request.ProjectId
            })).ToList();
        project.FortifiedProfiles = NullToEmpty(request.ProjectSettings.FortifiedProfiles)
            .Select(p => _typedProfileDtoToEntityMapper.Map(p with
            {
                CompanyId = companyId,
                UserId = userId,
                ProjectId = request.ProjectId
            })).ToList();

        // Backward compatibility: if typed profile lists are empty but the project
        // has non-empty legacy profiles, convert them on-the-fly.
        if (!project.SpeedyProfiles.Any() &&
            !project.ReinForcedProfiles.Any() &&
            !project.FortifiedProfiles.Any() &&
            project.Profiles.Any())
        {
            // Reached only when all three typed lists came out empty and at least one legacy
            // profile exists, so it has to follow both the typed and legacy mappings.
            var converted = _legacyProfileToTypedProfileMapper.Map(project.Profiles).ToList();
            // The converter's mixed output is split by runtime type: if two legacy profiles become
            // one Speedy and one Fortified entity, the lists hold one, zero and one items, and
            // entities of any other type are discarded.
            project.SpeedyProfiles = converted.OfType<SpeedyProfileEntity>().ToList();
            project.ReinForcedProfiles = converted.OfType<ReinForcedProfileEntity>().ToList();
            project.FortifiedProfiles = converted.OfType<FortifiedProfileEntity>().ToList();
        }
        // Profile groups and the profile materials below are not filtered by printer or checked
        // against each other.
        project.ProfileGroups = NullToEmpty(request.ProjectSettings.ProfileGroups)
            .Select(p => ProfileGroup.FromAuraModel(
                new ScopedId(p.Id, companyId, userId, request.ProjectId),
                _profileGroupMapper.Map(p),
                p.IsBelmetoApproved
            )).ToList()
        ;
        // Group, plastic and composite references pass through as ids without being checked
        // against the lists mapped above.
        project.ProfileMaterials = NullToEmpty(request.ProjectSettings.ProfileMaterials)
            .Select(pm => ProfileMaterial.Create(
                new ScopedId(pm.Id, companyId, userId, request.ProjectId),
                pm.ProfileGroupId,
                pm.PlasticId,
                pm.CompositeId,
                0
            )).ToList()
        ;
        // Setting sets without a PrinterId are skipped, so the PrinterId!.Value below cannot
        // throw; unlike hardware they are not checked against printerIds, so one may name a
        // printer that was not mapped.
        project.SettingSets = NullToEmpty(request.ProjectSettings.SettingSets)
            .Where(ss => ss.PrinterId.HasValue)
            .Select(ss => SettingSet.Create(
                new ScopedId(ss.Id, companyId, userId, project.Id),
                ss.PrinterId!.Value,
                0,
                ss.ProfileId,
                ss.ProfileGroupId,
                ss.Inset0SemId,
                ss.InsetXPSemId,
                ss.InfillPSolidSemId,
                ss.InfillPCellularSemId,
                ss.SupportSemId,
                ss.SupportInterfaceSemId,
                ss.BrimSemId,
                ss.SkirtSemId,
                ss.InsetXFSemId,
                ss.InfillFSemId
            )).ToList()
        ;

        // Builds each printer's lists from the already filtered project lists, so it must run
        // after all of them are assigned; the lists are new, but the entity objects are shared
        // between project and printer, and each list costs a full scan per printer.
        foreach (var printer in project.Printers)
        {
            // Fill 1:n and 1:1
            printer.ExtruderPs = project.ExtruderPs.Where(ep => ep.PrinterId == printer.Id).ToList();
            printer.ExtruderCs = project.ExtruderCs.Where(ec => ec.PrinterId == printer.Id).ToList();
            printer.Slots = project.Slots.Where(s => s.PrinterId == printer.Id).ToList();
            foreach (var slot in printer.Slots)
            {
                // A slot-extruder material whose SlotId matches none of its printer's slots stays
                // only in the project-level list.
                slot.SlotExtruderMaterials = project.SlotExtruderMaterials.Where(sem => sem.SlotId == slot.Id).ToList();
            }
        }

        // Map project data (no 1:1 etc.)

        if (request.ProjectData == null)
        {
            // Without project data, the project goes back with its settings only.
            return project;
        }

        // The converted entity is not stored itself; only its collections and SettingsSet are
        // handed to SetProjectDataFromAuraModels.
        var projectDataEntity = _projectDataMapper.MapToEntity(request.ProjectData);
        var parts = projectDataEntity.Parts != null ? projectDataEntity.Parts.ToList() : new List<Part>();
        var layupRules = projectDataEntity.LayupRules != null ? projectDataEntity.LayupRules.ToList() : new List<LayupRule>();
        var maskParts = projectDataEntity.MaskParts != null ? projectDataEntity.MaskParts.ToList() : new List<MaskPart>();
        // Chosen by whether the request's SlotExtruderMaterials is non-null but read from the
        // converted entity; when the request has none, an empty list is used.
        var slotExtruderMaterials =
            request.ProjectData.SlotExtruderMaterials != null ? projectDataEntity.SlotExtruderMaterials.ToList() : new List<SlotExtruderMaterial>();
        // Parts, layup rules and mask parts fall back to empty lists when absent, so the project
        // data is always set when the response carries any, even if it had none of them.
        project.SetProjectDataFromAuraModels(parts, layupRules, maskParts, slotExtruderMaterials, projectDataEntity.SettingsSet);

        return project;
    }
}
