/*
 * Declares storage for source groups, read by id, id list, name within a company, or company.
 * Single-item methods take a CancellationToken, while CreateManyAsync, which builds groups from
 * CreateSourceGroupData records, takes none.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface ISourceGroupRepository
{
    /// <summary>
    /// userId is nullable, so a group may be created without a user id.
    /// </summary>
    Task<RequestResult<SourceGroup>> CreateAsync(Guid companyId, Guid? userId, string name, string description,
        bool isVoid, CancellationToken cancellationToken);

    Task<RequestResult<IEnumerable<SourceGroup>>> CreateManyAsync(IEnumerable<CreateSourceGroupData> datas);

    Task<RequestResult<SourceGroup>> UpdateAsync(SourceGroup sourceGroup, CancellationToken cancellationToken);

    Task<RequestResult<SourceGroup>> DeleteAsync(Guid id, CancellationToken cancellationToken);

    Task<RequestResult<SourceGroup>> ReadSourceGroupByNameAsync(string name, Guid idCompany,
        CancellationToken cancellationToken, bool isDeep = false);

    /// <summary>
    /// isDeep defaults to false here and on the name lookup, but ReadByIdsAsync and
    /// ReadPrintJobSourceGroupAllAsync require it.
    /// </summary>
    Task<RequestResult<SourceGroup>> ReadByIdAsync(Guid id, CancellationToken cancellationToken, bool isDeep = false);
    Task<RequestResult<IEnumerable<SourceGroup>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken, bool isDeep);

    Task<RequestResult<IEnumerable<SourceGroup>>> ReadPrintJobSourceGroupAllAsync(Guid idCompany,
        CancellationToken cancellationToken, bool isDeep);
}
