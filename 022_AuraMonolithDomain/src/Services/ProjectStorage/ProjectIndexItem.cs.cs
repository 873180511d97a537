/*
 * Holds one row of a project index that is stored as JSON with snake_case property names.
 * FromProject builds a row from an OpenProjectResponse plus local file paths chosen by the caller.
 * ToResponseProject turns the row back into the API's ResponseProject shape. Most properties are
 * init-only, so a row is fixed after creation except for its slicing time.
 */
using System.Text.Json.Serialization;
using Aura.Monolith.API.Contract.Responses.Project;

namespace Aura.Monolith.Domain.Services.ProjectStorage;

/// <summary>
/// Per-project metadata row in the project index. Heavy artifacts (thumbnails, project.json,
/// project.3mf) are stored in the project directory; here are only the projections needed to
/// render the project list.
/// </summary>
public class ProjectIndexItem
{
    [JsonPropertyName("project_id")]
    public Guid ProjectId { get; init; }

    [JsonPropertyName("user_id")]
    public Guid UserId { get; init; }

    [JsonPropertyName("company_id")]
    public Guid CompanyId { get; init; }

    [JsonPropertyName("project_name")]
    public string ProjectName { get; init; } = null!;

    [JsonPropertyName("creation_date_time")]
    public DateTime? CreationDateTime { get; init; }

    [JsonPropertyName("last_update_date_time")]
    public DateTime? LastUpdateDateTime { get; init; }

    /// <summary>
    /// The only property with a setter, so this timestamp can change after a row is built;
    /// FromProject always starts it as null.
    /// </summary>
    [JsonPropertyName("last_slicing_date_time")]
    public DateTime? LastSlicingDateTime { get; set; }

    [JsonPropertyName("thumbnail56")]
    public string? Thumbnail56 { get; init; }

    [JsonPropertyName("thumbnail80")]
    public string? Thumbnail80 { get; init; }

    [JsonPropertyName("thumbnail256")]
    public string? Thumbnail256 { get; init; }

    /// <summary>
    /// Path to the PNG thumbnail for the GUI.
    /// </summary>
    [JsonPropertyName("thumbnail_path")]
    public string? ThumbnailPath { get; init; }

    /// <summary>
    /// Path to project.json on disk.
    /// </summary>
    [JsonPropertyName("project_json_path")]
    public string ProjectJsonPath { get; init; } = null!;

    /// <summary>
    /// Path to project.3mf on disk.
    /// </summary>
    [JsonPropertyName("project_3mf_path")]
    public string Project3MfPath { get; init; } = null!;

    [JsonPropertyName("print_mode")]
    public string? PrintMode { get; init; }

    /// <summary>
    /// Copied straight from the project and passed back unchanged in ToResponseProject.
    /// </summary>
    [JsonPropertyName("version")]
    public long Version { get; init; }

    [JsonPropertyName("union_md5")]
    public string? UnionMD5 { get; init; }

    /// <summary>
    /// Never taken from the project; it comes only from the isTemp argument of FromProject.
    /// </summary>
    [JsonPropertyName("is_temp")]
    public bool IsTemp { get; init; }

    [JsonPropertyName("is_synced")]
    public bool? IsSynced { get; init; }

    /// <summary>
    /// Copies the project's own fields one for one and takes the local thumbnail, project.json and
    /// project.3mf paths from the caller.
    /// </summary>
    public static ProjectIndexItem FromProject(
        OpenProjectResponse project,
        bool isTemp,
        string thumbnailPath,
        string projectJsonPath,
        string project3MfPath) =>
        new()
        {
            ProjectId = project.ProjectId,
            UserId = project.UserId,
            CompanyId = project.CompanyId,
            ProjectName = project.ProjectName,
            CreationDateTime = project.CreationDateTime,
            LastUpdateDateTime = project.LastUpdateDateTime,
            LastSlicingDateTime = null,
            Thumbnail56 = project.Thumbnail56,
            Thumbnail80 = project.Thumbnail80,
            Thumbnail256 = project.Thumbnail256,
            ThumbnailPath = thumbnailPath,
            ProjectJsonPath = projectJsonPath,
            Project3MfPath = project3MfPath,
            PrintMode = project.PrintMode,
            Version = project.Version,
            UnionMD5 = project.UnionMD5,
            IsTemp = isTemp,
            IsSynced = project.IsSynced
        };

    /// <summary>
    /// ProjectName may still be null after deserializing despite its declaration, so it falls back
    /// to an empty string; IsTemp, LastSlicingDateTime and the two file paths are not carried into
    /// the response.
    /// </summary>
    public ResponseProject ToResponseProject() =>
        new(ProjectId, UserId, CompanyId, ProjectName ?? string.Empty,
            CreationDateTime, LastUpdateDateTime,
            Thumbnail56, Thumbnail80, Thumbnail256,
            UnionMD5, PrintMode, Version)
        {
            ThumbnailPath = ThumbnailPath,
            IsSynced = IsSynced
        };
}
