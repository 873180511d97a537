/*
 * Declares storage for sources, each holding a code file and an optional project file with their
 * sizes, plus an optional print duration, printer model and group. Reads cover id, id lists,
 * company, group, user or user lists, along with paged, sortable and searchable listings and a
 * company-wide total size. All results come wrapped in RequestResult, and every method accepts a
 * CancellationToken.
 */
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface ISourceRepository
{
    /// <summary>
    /// codePath, codeFileName and codeSizeInBytes are required, while every project field,
    /// printDuration, printerModel and groupId are nullable, so a source can be created with code
    /// alone.
    /// </summary>
    Task<RequestResult<Source>> CreateAsync(Guid companyId, Guid userId, string codePath,
        string codeFileName, string? projectPath, string? projectFilename, TimeSpan? printDuration,
        string? printerModel, Guid? groupId,
        long codeSizeInBytes, long? projectSizeInBytes,
        CancellationToken cancellationToken);

    Task<RequestResult<Source>> DeleteAsync(Guid id, CancellationToken cancellationToken);

    Task<RequestResult<IEnumerable<Source>>> ReadByIdCompanyAsync(Guid idCompany, CancellationToken cancellationToken,
        bool isDeep);

    Task<RequestResult<IEnumerable<Source>>> ReadByGroupIdAsync(Guid groupId, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Source>>> ReadByUserIdAsync(Guid userId, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Source>>> ReadByUserIdsAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<(Guid odUser, int count)>>> ReadCountsForUserAsync(IEnumerable<Guid> userIds,
        CancellationToken cancellationToken);

    Task<RequestResult<IEnumerable<Source>>> ReadMoreByCompanyIdAsync(Guid companyId, int page,
        int pageSize, bool isDeep, SourceSortBy? sortBy, SortMode? sortMode, string? search, CancellationToken cancellationToken);

    /// <summary>
    /// groupId is nullable here, unlike in ReadByGroupIdAsync, and this paged read has no isDeep
    /// flag while ReadMoreByCompanyIdAsync does.
    /// </summary>
    Task<RequestResult<IEnumerable<Source>>> ReadMoreByGroupIdAsync(Guid? groupId, int page, int pageSize,
        SourceSortBy? sortBy, SortMode? sortMode, string? search, CancellationToken cancellationToken);
    Task<RequestResult<Source>> ReadAsync(Guid id, CancellationToken cancellationToken, bool isDeep = false);
    Task<RequestResult<IEnumerable<Source>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken, bool isDeep);
    Task<RequestResult<Source>> UpdateAsync(Source source, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Source>>> UpdateAsync(IEnumerable<Source> sources, CancellationToken cancellationToken);
    Task<RequestResult<long>> ReadTotalSizeByCompanyIdAsync(Guid companyId, CancellationToken cancellationToken);
}
