using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using Aura.Models.Entities.Project;
using Aura.Models.Entities.TypedProfiles;
using Aura.Monolith.Domain.Entitites;

namespace Aura.Monolith.Domain.Entities;

/// <summary>
/// A stored project: its row in the Projects table (identity, name, times, thumbnails, print mode,
/// the temp flag), the project data kept as a JSON document, and the project-scoped settings the
/// repositories attach when a project is read deep. Written from its callers: the repositories,
/// ProjectService, ProjectMapper and the project handlers.
/// </summary>
public class Project
{
    public Guid Id { get; init; }
    public Guid UserId { get; init; }
    public Guid CompanyId { get; init; }
    public string Name { get; set; }
    public DateTime CreationDateTime { get; init; }
    public DateTime? LastUpdateDateTime { get; set; }
    public DateTime? LastSlicingDateTime { get; protected set; }
    public string? Thumbnail56 { get; set; }
    public string? Thumbnail80 { get; set; }
    public string? Thumbnail256 { get; set; }
    public string? PrintMode { get; set; }

    /// <summary>
    /// 1 for a temporary project (made by create, not yet saved by the user), 0 otherwise.
    /// </summary>
    public int IsTemp { get; set; }

    /// <summary>
    /// The project data as a JSON document; not a column (the mapping ignores it).
    /// </summary>
    public JsonDocument? Data { get; set; }

    [NotMapped] public ProjectData? ProjectData { get; protected set; }
    [NotMapped] public string? SlicingResultPath { get; set; }
    [NotMapped] public long Version { get; set; }
    [NotMapped] public string? UnionMD5 { get; set; }
    [NotMapped] public bool IsSynced { get; set; }
    [NotMapped] public string? ThumbnailPath { get; set; }

    public IEnumerable<Plastic> Plastics { get; set; } = new List<Plastic>();
    public IEnumerable<Composite> Composites { get; set; } = new List<Composite>();
    public IEnumerable<ExtruderP> ExtruderPs { get; set; } = new List<ExtruderP>();
    public IEnumerable<ExtruderC> ExtruderCs { get; set; } = new List<ExtruderC>();
    public IEnumerable<Slot> Slots { get; set; } = new List<Slot>();
    public IEnumerable<PrinterProperties> Printers { get; set; } = new List<PrinterProperties>();
    public IEnumerable<Profile> Profiles { get; set; } = new List<Profile>();
    public IEnumerable<ProfileMaterial> ProfileMaterials { get; set; } = new List<ProfileMaterial>();
    public IEnumerable<ProfileGroup>? ProfileGroups { get; set; } = new List<ProfileGroup>();
    public IEnumerable<SettingSet> SettingSets { get; set; } = new List<SettingSet>();
    public IEnumerable<SlotExtruderMaterialEntity> SlotExtruderMaterials { get; set; } = new List<SlotExtruderMaterialEntity>();
    [NotMapped] public IEnumerable<SpeedyProfileEntity> SpeedyProfiles { get; set; } = new List<SpeedyProfileEntity>();
    [NotMapped] public IEnumerable<ReinForcedProfileEntity> ReinForcedProfiles { get; set; } = new List<ReinForcedProfileEntity>();
    [NotMapped] public IEnumerable<FortifiedProfileEntity> FortifiedProfiles { get; set; } = new List<FortifiedProfileEntity>();

    public Project() { }

    public Project(Guid id, Guid userId, Guid companyId, string name)
    {
        Id = id;
        UserId = userId;
        CompanyId = companyId;
        Name = name;
        CreationDateTime = DateTime.UtcNow;
    }

    public static ProjectMeta ToAuraModel(Project project) =>
        new(project.Id, project.Name, project.Thumbnail56 ?? "", project.Thumbnail80 ?? "", project.Thumbnail256 ?? "", false);

    public void SetLastSlicingDateTime(DateTime dateTime)
    {
        LastSlicingDateTime = dateTime;
    }

    public void SetProjectData(ProjectData projectData)
    {
        ProjectData = projectData;
        Data = JsonSerializer.SerializeToDocument(projectData);
    }

    public void SetProjectDataFromAuraModels(
        IEnumerable<Part> aura2Parts,
        IEnumerable<LayupRule> aura2LayupRules,
        IEnumerable<MaskPart> aura2MaskParts,
        IEnumerable<SlotExtruderMaterial> aura2SlotExtruderMaterials,
        SettingsSet aura2SettingsSet)
    {
        SetProjectData(new ProjectData(aura2Parts, aura2MaskParts, aura2LayupRules, aura2SlotExtruderMaterials, aura2SettingsSet));
    }

    /// <summary>
    /// Reads ProjectData from the Data document, then disposes and drops the document; returns the project.
    /// The part and mask models are not in the document: each gets the storage path its model is
    /// written to ("{companyId}/{userId}/{projectId}/{partId}/part.STL", ".../mask.STL").
    /// </summary>
    public Project DeserializeAndDisposeData()
    {
        if (Data == null) return this;
        ProjectData = Data.Deserialize<ProjectData>();
        Data.Dispose();
        Data = null;
        var prefix = $"{CompanyId}/{UserId}/{Id}";
        foreach (var part in ProjectData?.Parts ?? []) part.Model ??= $"{prefix}/{part.Id}/part.STL";
        foreach (var mask in ProjectData?.MaskParts ?? []) mask.Model ??= $"{prefix}/{mask.Id}/mask.STL";
        return this;
    }
}
