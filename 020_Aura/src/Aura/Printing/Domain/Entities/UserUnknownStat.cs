/*
 * Keeps statistics per company without a user identifier. It holds job counts and print times for
 * week, month, year and the whole period, plus the two consumption totals. Id and CompanyId are
 * readonly and can only be set by the constructor or an object initializer. All ten counters are
 * writable through their setters, and nothing here keeps the periods consistent with one another,
 * so a week count larger than the whole count is stored as is.
 */
using System;

namespace Aura.Printing.Domain.Entities;

public class UserUnknownStat
{
    private readonly Guid _id;
    private readonly Guid _companyId;

    /// <summary>
    /// Job counts use int, while the matching print times below use long.
    /// </summary>
    private int _jobCountWeek;
    private int _jobCountMonth;
    private int _jobCountYear;
    private int _jobCountWhole;

    private long _printTimeWeekS;
    private long _printTimeMonthS;
    private long _printTimeYearS;
    private long _printTimeWholeS;

    private double _plasticConsumedGr;
    private double _compositeConsumedM;

    /// <summary>
    /// Both counts and times are ordered week, month, year, whole. Swapping two adjacent ints or
    /// longs still compiles but stores the values under the wrong period.
    /// </summary>
    public UserUnknownStat(
        Guid id,
        Guid companyId,
        int jobCountWeek,
        int jobCountMonth,
        int jobCountYear,
        int jobCountWhole,
        long printTimeWeekS,
        long printTimeMonthS,
        long printTimeYearS,
        long printTimeWholeS,
        double plasticConsumedGr,
        double compositeConsumedM)
    {
        _id = id;
        _companyId = companyId;
        _jobCountWeek = jobCountWeek;
        _jobCountMonth = jobCountMonth;
        _jobCountYear = jobCountYear;
        _jobCountWhole = jobCountWhole;
        _printTimeWeekS = printTimeWeekS;
        _printTimeMonthS = printTimeMonthS;
        _printTimeYearS = printTimeYearS;
        _printTimeWholeS = printTimeWholeS;
        _plasticConsumedGr = plasticConsumedGr;
        _compositeConsumedM = compositeConsumedM;
    }

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    /// <summary>
    /// Setters assign directly with no range check, so callers decide when a period's counter is
    /// reset or increased.
    /// </summary>
    public virtual int JobCountWeek
    {
        get => _jobCountWeek;
        set => _jobCountWeek = value;
    }

    public virtual int JobCountMonth
    {
        get => _jobCountMonth;
        set => _jobCountMonth = value;
    }

    public virtual int JobCountYear
    {
        get => _jobCountYear;
        set => _jobCountYear = value;
    }

    public virtual int JobCountWhole
    {
        get => _jobCountWhole;
        set => _jobCountWhole = value;
    }

    public virtual long PrintTimeWeekS
    {
        get => _printTimeWeekS;
        set => _printTimeWeekS = value;
    }

    public virtual long PrintTimeMonthS
    {
        get => _printTimeMonthS;
        set => _printTimeMonthS = value;
    }

    public virtual long PrintTimeYearS
    {
        get => _printTimeYearS;
        set => _printTimeYearS = value;
    }

    public virtual long PrintTimeWholeS
    {
        get => _printTimeWholeS;
        set => _printTimeWholeS = value;
    }

    public virtual double PlasticConsumedGr
    {
        get => _plasticConsumedGr;
        set => _plasticConsumedGr = value;
    }

    public virtual double CompositeConsumedM
    {
        get => _compositeConsumedM;
        set => _compositeConsumedM = value;
    }
}
