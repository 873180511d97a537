/*
 * Holds read-only statistics for one user: job counts over week, month, year and whole-period
 * windows, and a source count. It also holds the matching print times as longs, plus plastic and
 * composite consumption as doubles, all set once by the constructor.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseUserStat
{
    public Guid Id { get; }
    public Guid UserId { get; }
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
    public double CompositeConsumedM { get; }
    
    /// <summary>
    /// Unlike ResponsePrinterStat there is no company identifier, creation date or workload.
    /// Arguments follow the property order and are copied as given, with no range checks.
    /// </summary>
    public ResponseUserStat(Guid id, Guid userId, int jobCountWeek, int jobCountMonth,
        int jobCountYear, int jobCountWhole, int sourceCount, long printTimeWeekS, long printTimeMonthS, long printTimeYearS,
        long printTimeWholeS, double plasticConsumedGr, double compositeConsumedM)
    {
        Id = id;
        UserId = userId;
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
        CompositeConsumedM = compositeConsumedM;
    }
}
