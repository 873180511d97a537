/*
 * Immutable per-company statistics: job counts and print times in seconds per week, month, year
 * and whole, plus totals.
 */
namespace Aura.Printing.Domain.Entities;

public record CompanyStatData(
	Guid CompanyId,
	int JobCountWeek,
	int JobCountMonth,
	int JobCountYear,
	int JobCountWhole,
	int SourceCount,
	long PrintTimeWeekS, // [s]
	long PrintTimeMonthS,
	long PrintTimeYearS,
	long PrintTimeWholeS,
	double PlasticConsumedGr,
	double CompositeConsumedM,
	double WorkloadAvg,
	int UsersCount,
	int PrintersCount);
