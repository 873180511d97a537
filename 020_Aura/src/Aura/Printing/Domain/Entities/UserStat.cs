/*
 * Stores one user's statistics within a company: job counts and print-time totals for a week,
 * month, year and whole period, a source count and two consumption amounts. The constructor copies
 * every argument into its field unchanged and each figure has a setter, so updating a statistic
 * means assigning its new value; nothing here recomputes one figure from another. Id, UserId and
 * CompanyId stay fixed once the object is built.
 */
using System;

namespace Aura.Printing.Domain.Entities;

public class UserStat
{
    /// <summary>
    /// Readonly backing fields for the three identifiers; the init accessors only allow setting
    /// them during construction or in an object initializer.
    /// </summary>
    private readonly Guid _id;
    private readonly Guid _userId;
    private readonly Guid _companyId;
    /// <summary>
    /// Job counts and the source count are int, while print-time totals are long, so a time total
    /// can hold values beyond the int range.
    /// </summary>
    private int _jobCountWeek;
    private int _jobCountMonth;
    private int _jobCountYear;
    private int _jobCountWhole;
    private int _sourceCount;
    private long _printTimeWeekS;
    private long _printTimeMonthS;
    private long _printTimeYearS;
    private long _printTimeWholeS;
    /// <summary>
    /// Consumption amounts are double, so fractional quantities are kept as given.
    /// </summary>
    private double _plasticConsumedGr;
    private double _compositeConsumedM;

    public UserStat(Guid id, Guid userId, Guid companyId, int jobCountWeek, int jobCountMonth, int jobCountYear, int jobCountWhole,
        int sourceCount, long printTimeWeekS, long printTimeMonthS, long printTimeYearS, long printTimeWholeS, double plasticConsumedGr,
        double compositeConsumedM)
    {
        _id = id;
        _userId = userId;
        _companyId = companyId;
        _jobCountWeek = jobCountWeek;
        _jobCountMonth = jobCountMonth;
        _jobCountYear = jobCountYear;
        _jobCountWhole = jobCountWhole;
        _sourceCount = sourceCount;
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

    public virtual Guid UserId
    {
        get => _userId;
        init => _userId = value;
    }

    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

    /// <summary>
    /// The week, month, year and whole values are independent fields; keeping them consistent with
    /// one another is up to the code that sets them.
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

    public virtual int SourceCount
    {
        get => _sourceCount;
        set => _sourceCount = value;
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
