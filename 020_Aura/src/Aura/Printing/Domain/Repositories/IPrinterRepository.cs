/*
 * Declares the persistence contract for printers. It covers creation from company, user and model
 * ids, reads by id, user, company or id sets, single and batch updates, deletion, and a paged
 * company listing. Most methods return their data inside a RequestResult, and every method accepts
 * a CancellationToken.
 */
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IPrinterRepository
{
    Task<RequestResult<Printer>> CreateAsync(Guid companyId, Guid userId, Guid printerModelId, string name,
        string description, CancellationToken cancellationToken);

    /// <summary>
    /// isDeep defaults to false here and on ReadByIdsAsync and ReadAllAsync, but the user,
    /// user-list and company reads require callers to pass it explicitly.
    /// </summary>
    Task<RequestResult<Printer>> ReadByIdAsync(Guid id, CancellationToken cancellationToken, bool isDeep = false);

    Task<RequestResult<IEnumerable<Printer>>> ReadByUserIdAsync(Guid userId, CancellationToken cancellationToken,
        bool isDeep);

    Task<RequestResult<IEnumerable<Printer>>> ReadByUserIdsAsync(IEnumerable<Guid> userIds,
        CancellationToken cancellationToken, bool isDeep);

    Task<RequestResult<IEnumerable<Printer>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken,
        bool isDeep = false);

    Task<RequestResult<Printer>> DeleteAsync(Guid id, CancellationToken cancellationToken);

    Task<RequestResult<IEnumerable<Printer>>> ReadAllByIdCompanyAsync(Guid companyId, CancellationToken cancellationToken,
        bool isDeep);

    Task<RequestResult<IEnumerable<Printer>>> ReadAllAsync(CancellationToken cancellationToken, bool isDeep = false);

    Task<RequestResult<Printer>> UpdateAsync(Printer printer, CancellationToken cancellationToken);

    Task<RequestResult<IEnumerable<Printer>>> UpdateAsync(IEnumerable<Printer> printers,
        CancellationToken cancellationToken);

    Task<RequestResult<IEnumerable<Printer>>> ReadExceptsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Guid>>> ReadExcessAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Unlike the other reads, this one returns printers without a RequestResult wrapper; sortMode
    /// and sortBy are nullable, so callers may omit either.
    /// </summary>
    Task<IEnumerable<Printer>> ReadByCompanyIdPagedAsync(Guid companyId, SortMode? sortMode, PrinterSortBy? sortBy,
        int page, int pageSize, CancellationToken cancellationToken);
}
