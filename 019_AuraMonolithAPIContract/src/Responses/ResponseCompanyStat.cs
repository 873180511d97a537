/*
 * Read-only snapshot of per-company statistics: job counts and print times for week, month, year
 * and whole periods, plastic and composite totals, an average workload, and user, printer and
 * source counts. Every property is get-only and is set once by the constructor, so an instance
 * cannot change after creation. No validation is done, so negative values or periods that
 * disagree, such as a week count above the month count, pass through unchanged.
 */
namespace Aura.Monolith.API.Contract.Responses
{
    public class ResponseCompanyStat
    {
        public Guid Id { get; }
        public Guid CompanyId { get; }
        public int JobCountWeek { get; }
        public int JobCountMonth { get; }
        public int JobCountYear { get; }
        public int JobCountWhole { get; }
        public int SourceCount { get; }
        public long PrintTimeWeekS { get; }
        public long PrintTimeMonthS { get; }
        public long PrintTimeYearS { get; }
        public long PrintTimeWholeS { get; }
        public double PlasticConsumedGr { get; }
        public double CompositeConsumedGr { get; }
        public double WorkloadAvg { get; }
        public int UsersCount { get; }
        public int PrintersCount { get; }

        /// <summary>
        /// Many parameters share a type and sit next to each other. Swapping two of them, for
        /// example the week and month job counts, still compiles and mixes up the values, so named
        /// arguments at call sites are the only guard.
        /// </summary>
        public ResponseCompanyStat(
            Guid id,
            Guid companyId,
            int jobCountWeek,
            int jobCountMonth,
            int jobCountYear,
            int jobCountWhole,
            int sourceCount,
            long printTimeWeekS,
            long printTimeMonthS,
            long printTimeYearS,
            long printTimeWholeS,
            double plasticConsumedGr,
            double compositeConsumedGr,
            double workloadAvg,
            int usersCount,
            int printersCount)
        {
            Id = id;
            CompanyId = companyId;
            JobCountWeek = jobCountWeek;
            JobCountMonth = jobCountMonth;
            JobCountYear = jobCountYear;
            JobCountWhole = jobCountWhole;
            SourceCount = sourceCount;
            PrintTimeWeekS = printTimeWeekS;
            PrintTimeMonthS = printTimeMonthS;
            PrintTimeYearS = printTimeYearS;
            PrintTimeWholeS = printTimeWholeS;
            PlasticConsumedGr = plasticConsumedGr;
            CompositeConsumedGr = compositeConsumedGr;
            WorkloadAvg = workloadAvg;
            UsersCount = usersCount;
            PrintersCount = printersCount;
        }
    }
}
