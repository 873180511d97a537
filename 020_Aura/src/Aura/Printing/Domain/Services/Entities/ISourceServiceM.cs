/*
 * Declares the contract for managing sources. It covers creation; code, project and owner updates;
 * assigning one or several sources to a group; persistence; and deletion. Each call returns a
 * RequestResult.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface ISourceServiceM
{
    Task<RequestResult<Source>> CreateAsync(CreateSourceData data);

    Task<RequestResult<Source>> UpdateCodeAsync(UpdateCodeData data);
    Task<RequestResult<Source>> UpdateProjectAsync(UpdateProjectData data);
    Task<RequestResult<IEnumerable<Source>>> UpdateOwnerAsync(UpdateSourcesUserData data);
    /// <summary>
    /// In both overloads the group id is nullable, so null is an accepted value.
    /// </summary>
    Task<RequestResult<Source>> UpdateGroupAsync(Guid sourceId, Guid? groupId);
    Task<RequestResult<IEnumerable<Source>>> UpdateGroupAsync(IEnumerable<Source> sources, Guid? groupId);
    Task<RequestResult<IEnumerable<Source>>> UpdateAsync(IEnumerable<Source> sources);
    Task<RequestResult<Source>> UpdateAsync(Source source);
    Task<RequestResult<Source>> DeleteAsync(Guid sourceId);

}
