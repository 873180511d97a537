/*
 * Base project summary shared by the open, sync and upload responses: ids, name, thumbnails,
 * timestamps, print mode, version and sync markers. Most fields are init-only and set by the full
 * constructor, while ThumbnailPath, UnionMD5 and IsSynced have public setters so they can change
 * after construction.
 */
namespace Aura.Monolith.API.Contract.Responses.Project;

public class ResponseProject
{
    public Guid ProjectId { get; init; }
    
    public Guid UserId { get; init; }
    
    public Guid CompanyId { get; init; }
    
    public string ProjectName { get; init; }

    public string? Thumbnail56 { get; init; }
    
    public string? Thumbnail80 { get; init; }
    
    public string? Thumbnail256 { get; init; }
    
    /// <summary>
    /// Neither constructor here sets this, so it stays null until assigned.
    /// </summary>
    public string ThumbnailPath { get; set; }
    
    public DateTime? CreationDateTime { get; init; }
    
    public DateTime? LastUpdateDateTime { get; init; }
    
    public string PrintMode { get; init; }

    public long Version { get; init; }
    
    public string? UnionMD5 { get; set; }

    public bool? IsSynced { get; set; }

    protected ResponseProject()
    {
    }
    
    /// <summary>
    /// Creation time is nullable here, while the derived constructors pass a non-null DateTime that
    /// converts implicitly; the parameterless constructor leaves every field at its default.
    /// </summary>
    public ResponseProject(
        Guid projectId,
        Guid userId,
        Guid companyId,
        string projectName,
        DateTime? creationDateTime,
        DateTime? lastUpdateDateTime,
        string? thumbnail56,
        string? thumbnail80,
        string? thumbnail256,
        string unionMD5,
        string printMode,
        long version = 0)
    {
        ProjectId = projectId;
        UserId = userId;
        CompanyId = companyId;
        ProjectName = projectName;
        CreationDateTime = creationDateTime;
        LastUpdateDateTime = lastUpdateDateTime;
        Thumbnail56 = thumbnail56;
        Thumbnail80 = thumbnail80;
        Thumbnail256 = thumbnail256;
        UnionMD5 = unionMD5;
        PrintMode = printMode;
        Version = version;
    }
}
