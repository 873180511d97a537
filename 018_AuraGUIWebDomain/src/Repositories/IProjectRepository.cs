/*
 * Persistence contract that records when a project was last sliced, with its print mode, and
 * returns the outcome as a RequestResult.
 */
using Aura.GUI.Web.Domain.Entities;
using Aura.Util;
namespace Aura.GUI.Web.Domain.Repositories;

public interface IProjectRepository
{
    Task<RequestResult<bool>> UpdateLastSlicingDateTimeAsync(
        Guid projectId,
        string printMode,
        DateTime lastSlicingDateTime,
        CancellationToken cancellationToken);
}
