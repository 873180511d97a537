/*
 * Declares storage for per-printer statistics: single and batch create and update, delete, and
 * reads by stat id, printer id, id lists or company. Results come wrapped in RequestResult, and no
 * method takes a CancellationToken.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IPrinterStatRepository
{
    Task<RequestResult<PrinterStat>> CreateAsync(PrinterStatData data);
    Task<RequestResult<IEnumerable<PrinterStat>>> CreateManyAsync(IEnumerable<PrinterStatData> datas);

    Task<RequestResult<PrinterStat>> UpdateAsync(PrinterStat stat);
    Task<RequestResult<IEnumerable<PrinterStat>>> UpdateAsync(IEnumerable<PrinterStat> stats);

    Task<RequestResult<PrinterStat>> DeleteAsync(PrinterStat stat);

    Task<RequestResult<PrinterStat>> ReadAsync(Guid id);
    Task<RequestResult<PrinterStat>> ReadByPrinterIdAsync(Guid printerId);

    Task<RequestResult<IEnumerable<PrinterStat>>> ReadByPrinterIdsAsync(IEnumerable<Guid> printerIds);
    Task<RequestResult<IEnumerable<PrinterStat>>> ReadByIdsAsync(IEnumerable<Guid> ids);
    Task<RequestResult<IEnumerable<PrinterStat>>> ReadByCompanyIdAsync(Guid companyId);

    /// <summary>
    /// Unlike ReadByCompanyIdAsync, each returned element pairs a group of printer stats with the
    /// company id it belongs to, so a multi-company batch stays split per company.
    /// </summary>
    Task<RequestResult<IEnumerable<(IEnumerable<PrinterStat> printerStats, Guid companyId)>>> ReadByCompanyIdsAsync(
        IEnumerable<Guid> companyIds);

    Task<RequestResult<IEnumerable<Guid>>> ReadAllPrinterIdsAsync();
}
