/*
 * Declares per-user file storage for projects: a ProjectIndex of items, one OpenProjectResponse
 * snapshot per project, and path lookups for a project's JSON, 3MF and thumbnail files. Every
 * method takes a CancellationToken. All of them are keyed by user id except ReadKnownUserIdsAsync,
 * which returns a read-only list of user ids.
 */
using Aura.Models.Entities.Project;
using Aura.Monolith.API.Contract.Responses.Project;

namespace Aura.Monolith.Domain.Services.ProjectStorage;

public interface IProjectFileStore
{
    Task<ProjectIndex> ReadIndexAsync(Guid userId, CancellationToken cancellationToken);
    Task SaveIndexAsync(Guid userId, ProjectIndex index, CancellationToken cancellationToken);
    /// <summary>
    /// Upsert and remove act on a single index item by project, while SaveIndexAsync takes the
    /// whole index.
    /// </summary>
    Task UpsertIndexItemAsync(Guid userId, ProjectIndexItem item, CancellationToken cancellationToken);
    Task RemoveIndexItemAsync(Guid userId, Guid projectId, CancellationToken cancellationToken);

    Task SaveSnapshotAsync(Guid userId, Guid projectId, OpenProjectResponse snapshot, CancellationToken cancellationToken);
    /// <summary>
    /// The new sync state is passed with an expected union MD5 string, and the call returns an
    /// OpenProjectResponse.
    /// </summary>
    Task<OpenProjectResponse> TryUpdateSnapshotSyncStateAsync(Guid userId, Guid projectId, string expectedUnionMD5, bool isSynced, CancellationToken cancellationToken);
    Task<OpenProjectResponse> ReadSnapshotAsync(Guid userId, Guid projectId, CancellationToken cancellationToken);
    Task DeleteSnapshotAsync(Guid userId, Guid projectId, CancellationToken cancellationToken);

    Task<string> GetProjectDirectoryAsync(Guid userId, CancellationToken cancellationToken);
    Task<IReadOnlyList<Guid>> ReadKnownUserIdsAsync(CancellationToken cancellationToken);

    Task<string> GetProjectJsonPathAsync(Guid userId, Guid projectId, CancellationToken cancellationToken);
    Task<string> GetProject3MfPathAsync(Guid userId, Guid projectId, CancellationToken cancellationToken);
    Task<string> GetThumbnailPathAsync(Guid userId, Guid projectId, CancellationToken cancellationToken);
}
