/*
 * Holds a read-only snapshot of one printer's statistics within a company. It gives job counts and
 * print times over week, month, year and whole-period windows. It also gives plastic and composite
 * consumption, a creation date and an average workload. The constructor sets each value once, and
 * nothing can change it afterwards.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterStat
{
    public Guid Id { get; }
    public Guid PrinterId { get; }
    public Guid CompanyId { get; }
    public int JobCountWeek { get; }
    public int JobCountMonth { get; }
    public int JobCountYear { get; }
    public int JobCountWhole { get; }
    /// <summary>
    /// The times are stored as long rather than int, so whole-period totals can go past int's limit
    /// of about 2.1 billion.
    /// </summary>
    public long PrintTimeWeekS { get; }
    public long PrintTimeMonthS { get; }
    public long PrintTimeYearS { get; }
    public long PrintTimeWholeS { get; }
    public double PlasticConsumedGr { get; }
    public double CompositeConsumedGr { get; }
    public DateTime CreationDate { get; }
    public double WorkloadAvg { get; }

    /// <summary>
    /// Arguments follow the property order and are copied without checks, so negative or
    /// inconsistent counts pass through unchanged.
    /// </summary>
    public ResponsePrinterStat(Guid id, Guid printerId, Guid companyId, int jobCountWeek, int jobCountMonth,
        int jobCountYear, int jobCountWhole, long printTimeWeekS, long printTimeMonthS, long printTimeYearS,
        long printTimeWholeS, double plasticConsumedGr, double compositeConsumedGr, DateTime creationDate,
        double workloadAvg)
    {
        Id = id;
        PrinterId = printerId;
        CompanyId = companyId;
        JobCountWeek = jobCountWeek;
        JobCountMonth = jobCountMonth;
        JobCountYear = jobCountYear;
        JobCountWhole = jobCountWhole;
        PrintTimeWeekS = printTimeWeekS;
        PrintTimeMonthS = printTimeMonthS;
        PrintTimeYearS = printTimeYearS;
        PrintTimeWholeS = printTimeWholeS;
        PlasticConsumedGr = plasticConsumedGr;
        CompositeConsumedGr = compositeConsumedGr;
        CreationDate = creationDate;
        WorkloadAvg = workloadAvg;
    }
}
