/*
 * Per-company record of job counts and print times for week, month, year and whole periods, plus
 * plastic and composite consumption.
 */
namespace Aura.Printing.Domain.Entities
{
    public record UserUnknownStatData(Guid CompanyId, int JobCountWeek, int JobCountMonth, int JobCountYear, int JobCountWhole,long PrintTimeWeekS, long PrintTimeMonthS, long PrintTimeYearS, long PrintTimeWholeS, double PlasticConsumedGr, double CompositeConsumedM);
}
