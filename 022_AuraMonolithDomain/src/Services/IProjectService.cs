/*
 * Declares the project workflow: opening, importing and exporting against a connection string,
 * creating, saving, deleting, downloading and caching projects, plus part and slicing-time updates
 * and profile lookup. Most methods return a RequestResult, with or without a payload.
 * IsBelmetoApproved returns a bare Task instead.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Util;
using System.Threading.Tasks;
using Aura.Models.Entities.Project;

namespace Aura.Monolith.Domain.Services;

public interface IProjectService
{
    Task<RequestResult<Project>> OpenProjectAsync(Guid projectId, bool uploadFlag = false);
    Task<RequestResult<Project>> ImportProjectAsync(Guid companyId, Guid userId, string projectName, string connectionString);
    Task<RequestResult> ExportProjectAsync(Guid companyId, Guid userId, Guid id, string connectionString);

    //新建工程不依赖于任务路径的id
    Task<RequestResult<Project>> CreateProjectAsync(Guid companyId, Guid userId, string projectName, ScopedId printerId);

    Task<RequestResult<Project>> SaveProjectAsync(Project project);
    /// <summary>
    /// Cache promotion is keyed by company, user and project, while RemoveProjectCacheAsync takes
    /// only company and user.
    /// </summary>
    Task<RequestResult> PromoteProjectCacheAsync(Guid companyId, Guid userId, Guid projectId);
    Task<RequestResult> DeleteProjectAsync(Guid projectId);

    /// <summary>
    /// Parts, mask parts and layup rules for one project are passed together in a single call, with
    /// a bool result.
    /// </summary>
    Task<RequestResult<bool>> UpdateProjectPartsAsync(Guid projectId, IEnumerable<Part> parts, IEnumerable<MaskPart> maskParts,IEnumerable<LayupRule>layupRules);
    /// <summary>
    /// 更新工程的最后切片时间
    /// </summary>
    Task<RequestResult<bool>> UpdateLastSlicingDateTimeAsync(string projectPath, DateTime lastSlicingDateTime);
    /// <summary>
    /// cloudToken is optional and defaults to null.
    /// </summary>
    Task<RequestResult<bool>> DownloadProjectAsync(Project project, Guid companyId, Guid userId, string cloudToken = null);
    Task IsBelmetoApproved(Project project, Guid companyId, Guid userId);
    /// <summary>
    /// mode is an int, and the plastic and composite ids are nullable, so a caller may pass neither
    /// material.
    /// </summary>
    Task<RequestResult<Profile>> GetProfileByMode(Guid companyId, Guid userId, Guid projectId, int mode, Guid? plasticId, Guid? compositeId);
    Task<RequestResult> RemoveProjectCacheAsync(Guid companyId, Guid userId);

    //根据local数据库文件获取版本信息
    Task<RequestResult<int>> CurrentDbVersion();
}
