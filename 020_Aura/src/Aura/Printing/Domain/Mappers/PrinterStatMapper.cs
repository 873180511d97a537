using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IPrinterStatMapper"/>
/// </summary>
public class PrinterStatMapper : IPrinterStatMapper
{
    /// <summary>
    /// <inheritdoc cref="IPrinterStatMapper.Map"/>
    /// </summary>
    public ResponsePrinterStat Map(PrinterStat stat) =>
        new (stat.Id, stat.PrinterId, stat.CompanyId, stat.JobCountWeek, stat.JobCountMonth, stat.JobCountYear, stat.JobCountWhole,
          stat.PrintTimeWeekS, stat.PrintTimeMonthS, stat.PrintTimeYearS, stat.PrintTimeWholeS, stat.PlasticConsumedGr,
          stat.CompositeConsumedM, stat.CreationDate, stat.WorkloadAvg);
}
