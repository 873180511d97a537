/*
 * Defines persistence for projects. Every result comes back wrapped in a RequestResult, so callers
 * must check it for failure. Every operation except CurrentVersion takes a CancellationToken.
 * Besides full create, update, read and delete, the contract offers narrow updates keyed by
 * project id that change one aspect of a project and return a RequestResult<bool>. The aspects are
 * the last slicing time, name, thumbnail, state, parts, settings set and slot extruder materials.
 */
using Aura.Models.Entities.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Util;

namespace Aura.Monolith.Domain.Repositories;

public interface IProjectRepository
{
    Task<RequestResult<Project>> CreateAsync(Entities.Project project, CancellationToken cancellationToken);
    Task<RequestResult<Project>> UpdateAsync(Entities.Project project, CancellationToken cancellationToken);
    /// <summary>
    /// The CancellationToken comes before isDeep so that isDeep can stay optional with a default of
    /// false.
    /// </summary>
    Task<RequestResult<Project>> ReadAsync(Guid id, CancellationToken cancellationToken,  bool isDeep = false);
    Task<RequestResult<Project>> DeleteAsync(Entities.Project project, CancellationToken cancellationToken);
    /// <summary>
    /// Works on a batch of project ids in one call and reports its outcome as a
    /// RequestResult&lt;Boolean&gt;.
    /// </summary>
    Task<RequestResult<Boolean>> DeleteMigratedProjectRowsAsync(IEnumerable<Guid> projectIds, CancellationToken cancellationToken);

    Task<RequestResult<IEnumerable<Project>>> ReadByUserIdAsync(Guid userId, CancellationToken cancellationToken, bool isDeep = false);
    /// <summary>
    /// Reads the user's temporary projects, as opposed to ReadByUserIdAsync, and takes the same
    /// isDeep default.
    /// </summary>
    Task<RequestResult<IEnumerable<Project>>> ReadTempByUserIdAsync(Guid userId, CancellationToken cancellationToken, bool isDeep = false);

    Task<RequestResult<bool>> UpdateLastSlicingDateTimeAsync(Guid projectId, DateTime lastSlicingDateTime, CancellationToken cancellationToken);
    Task<RequestResult<bool>> UpdateProjectNameByIdAsync(Guid projectId, string projectName, CancellationToken cancellationToken);
    Task<RequestResult<bool>> UpdateProjectThumbnailByIdAsync(Guid projectId, string thumbnail256, CancellationToken cancellationToken);

    /// <summary>
    /// Takes only the project id, so the new state is not supplied by the caller.
    /// </summary>
    Task<RequestResult<bool>> UpdateProjectStateByIdAsync(Guid projectId, CancellationToken cancellationToken);
    /// <summary>
    /// Replaces parts, mask parts and layup rules in one call, so all three collections must be
    /// supplied together.
    /// </summary>
    Task<RequestResult<bool>> UpdateProjectPartsByIdAsync(Guid projectId, IEnumerable<Part> parts, IEnumerable<MaskPart> maskParts, IEnumerable<LayupRule> layupRules, CancellationToken cancellationToken);
    Task<RequestResult<bool>> UpdateProjectSettingsSetByIdAsync(Guid projectId, SettingsSet settingsSet, CancellationToken cancellationToken);
    /// <summary>
    /// The profile group id is nullable, so it may be passed as null alongside the materials.
    /// </summary>
    Task<RequestResult<bool>> UpdateProjectSEMsByIdAsync(Guid projectId, IEnumerable<SlotExtruderMaterial> sems, Guid? profileGroupId, CancellationToken cancellationToken);

    /// <summary>
    /// Has no CancellationToken, unlike every other operation here, and returns an integer version
    /// wrapped in RequestResult.
    /// </summary>
    Task<RequestResult<int>> CurrentVersion();
}
