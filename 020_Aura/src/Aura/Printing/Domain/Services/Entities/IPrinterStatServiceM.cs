/*
 * Declares the contract for per-printer statistics. It covers creation, adding the data of a
 * finished job, overwriting from prepared data, and persistence and deletion. Bulk calls return a
 * plain RequestResult, with no entities.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface IPrinterStatServiceM
{
    Task<RequestResult<PrinterStat>> CreateAsync(
        Guid printerId,
        Guid companyId,
        DateTime creationDate);

    Task<RequestResult> CreateManyAsync(IEnumerable<(Guid printerId, Guid companyId, DateTime creationDate)> datas);

    /// <summary>
    /// All three job values are nullable, so null may be passed for any of them.
    /// </summary>
    Task<RequestResult<PrinterStat>> UpdateAddJobDataAsync(
        Guid printerId,
        int? jobDuration,
        double? plasticConsumedGr,
        double? compositeConsumedM);
    Task<RequestResult> UpdateToDataAsync(IEnumerable<UpdateToDataPrinterStat> datas);

    Task<RequestResult<PrinterStat>> UpdateAsync(PrinterStat stat);
    Task<RequestResult> UpdateAsync(IEnumerable<PrinterStat> stats);
    Task<RequestResult<PrinterStat>> DeleteAsync(Guid id);
}
