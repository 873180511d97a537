/*
 * Per-printer job counts, print seconds and material totals for week, month, year and whole
 * periods.
 */
namespace Aura.Printing.Domain.Repositories;

public record JobArchieveStatDataForPrinter(
    Guid CompanyId,
    Guid PrinterId,
    int JobCountWeek,
    int JobCountMonth,
    int JobCountYear,
    int JobCountWhole,
    int PrintTimeWeekS,
    int PrintTimeMonthS,
    int PrintTimeYearS,
    int PrintTimeWholeS,
    double PlasticConsumedGr,
    double CompositeConsumedM);
