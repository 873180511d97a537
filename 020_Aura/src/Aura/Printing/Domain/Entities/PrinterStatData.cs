/*
 * Mirrors PrinterStat without its Id: the same counts, times, consumption totals, creation date
 * and workload average, compared by value as a record.
 */
namespace Aura.Printing.Domain.Entities;

public record PrinterStatData(
    Guid PrinterId,
    Guid CompanyId,
    int JobCountWeek,
    int JobCountMonth,
    int JobCountYear,
    int JobCountWhole,
    long PrintTimeWeekS,
    long PrintTimeMonthS,
    long PrintTimeYearS,
    long PrintTimeWholeS,
    double PlasticConsumedGr,
    double CompositeConsumedM,
    DateTime CreationDate,
    double WorkloadAvg);
