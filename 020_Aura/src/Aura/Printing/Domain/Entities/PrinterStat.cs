/*
 * Keeps a snapshot of statistics for one printer within one company: job counts and print times
 * over week, month, year and whole windows, plastic and composite consumption, a workload average
 * and a creation date. Id, printer id and company id are fixed after construction; every other
 * value, including the creation date, can be overwritten.
 */
namespace Aura.Printing.Domain.Entities;

public class PrinterStat
{
    private readonly Guid _id;
    private readonly Guid _printerId;
    private readonly Guid _companyId;

    /// <summary>
    /// Job counts are int, so each window holds at most 2,147,483,647; the print times below use
    /// long.
    /// </summary>
    private int _jobCountWeek;
    private int _jobCountMonth;
    private int _jobCountYear;
    private int _jobCountWhole;

    private long _printTimeWeekS;
    private long _printTimeMonthS;
    private long _printTimeYearS;
    private long _printTimeWholeS;

    /// <summary>
    /// Plastic and composite consumption are kept in two separate fields with different suffixes,
    /// Gr and M, rather than as one total.
    /// </summary>
    private double _plasticConsumedGr;
    private double _compositeConsumedM;

    /// <summary>
    /// Settable, unlike the init-only CreationDate on Printer, so a stat can be given a new date
    /// after it is built.
    /// </summary>
    private DateTime _creationDate;

    private double _workloadAvg;

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual Guid PrinterId
    {
        get => _printerId;
        init => _printerId = value;
    }

    public virtual Guid CompanyId
    {
        get => _companyId;
        init => _companyId = value;
    }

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

    public virtual DateTime CreationDate
    {
        get => _creationDate;
        set => _creationDate = value;
    }

    public virtual double WorkloadAvg
    {
        get => _workloadAvg;
        set => _workloadAvg = value;
    }

    /// <summary>
    /// Fifteen positional arguments, many of the same type. The four counts and the four times each
    /// run week, month, year, whole, so a misordered call compiles and stores values in the wrong
    /// windows. No value is checked: negative numbers, or a month count smaller than the week
    /// count, are stored as given.
    /// </summary>
    public PrinterStat(Guid id, Guid printerId, Guid companyId, int jobCountWeek, int jobCountMonth, int jobCountYear, int jobCountWhole, long printTimeWeekS, long printTimeMonthS, long printTimeYearS, long printTimeWholeS, double plasticConsumedGr, double compositeConsumedM, DateTime creationDate, double workloadAvg)
    {
        _id = id;
        _printerId = printerId;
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
        _creationDate = creationDate;
        _workloadAvg = workloadAvg;
    }
}
