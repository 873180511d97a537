/*
 * Declares the contract for creating, renaming, persisting and deleting source groups. Each call
 * returns its result wrapped in a RequestResult.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface ISourceGroupServiceM
{
    Task<RequestResult<SourceGroup>> CreateAsync(CreateSourceGroupData data);
    Task<RequestResult<IEnumerable<SourceGroup>>> CreateManyAsync(IEnumerable<CreateSourceGroupData> datas);
    Task<RequestResult<SourceGroup>> UpdateNamingAsync(Guid groupId, string newName, string newDescription);
    Task<RequestResult<SourceGroup>> UpdategAsync(SourceGroup group);
    Task<RequestResult<SourceGroup>> DeleteAsync(Guid sourseGroupId);
}
