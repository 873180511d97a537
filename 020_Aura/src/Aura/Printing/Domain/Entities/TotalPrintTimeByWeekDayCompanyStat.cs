/*
 * Holds one company's print-time totals split into seven weekday buckets, each a long, alongside
 * its own Id and CompanyId. The constructor stores every bucket unchanged, and each day can later
 * be overwritten through its setter while the identifiers stay fixed once built.
 */
using System;

namespace Aura.Printing.Domain.Entities;

public class TotalPrintTimeByWeekDayCompanyStat
{
    /// <summary>
    /// Id and CompanyId sit in readonly fields, so only the constructor or an object initializer
    /// through the init accessors can set them.
    /// </summary>
    private readonly Guid _id;
    private readonly Guid _companyId;
    private long _mondayTimeS;
    private long _tuesdayTimeS;
    private long _wednesdayTimeS;
    private long _thursdayTimeS;
    private long _fridayTimeS;
    private long _saturdayTimeS;
    private long _sundayTimeS;

    /// <summary>
    /// Positional arguments must follow Monday through Sunday order; nothing is checked, so
    /// negative or zero totals are stored as given.
    /// </summary>
    public TotalPrintTimeByWeekDayCompanyStat(Guid id, Guid companyId, long mondayTimeS, long tuesdayTimeS, long wednesdayTimeS, long thursdayTimeS,
        long fridayTimeS, long saturdayTimeS, long sundayTimeS)
    {
        _id = id;
        _companyId = companyId;
        _mondayTimeS = mondayTimeS;
        _tuesdayTimeS = tuesdayTimeS;
        _wednesdayTimeS = wednesdayTimeS;
        _thursdayTimeS = thursdayTimeS;
        _fridayTimeS = fridayTimeS;
        _saturdayTimeS = saturdayTimeS;
        _sundayTimeS = sundayTimeS;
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

    public virtual long MondayTimeS
    {
        get => _mondayTimeS;
        set => _mondayTimeS = value;
    }

    public virtual long TuesdayTimeS
    {
        get => _tuesdayTimeS;
        set => _tuesdayTimeS = value;
    }

    public virtual long WednesdayTimeS
    {
        get => _wednesdayTimeS;
        set => _wednesdayTimeS = value;
    }

    public virtual long ThursdayTimeS
    {
        get => _thursdayTimeS;
        set => _thursdayTimeS = value;
    }

    public virtual long FridayTimeS
    {
        get => _fridayTimeS;
        set => _fridayTimeS = value;
    }

    public virtual long SaturdayTimeS
    {
        get => _saturdayTimeS;
        set => _saturdayTimeS = value;
    }

    public virtual long SundayTimeS
    {
        get => _sundayTimeS;
        set => _sundayTimeS = value;
    }

    /// <summary>
    /// Not filled by the constructor, so it stays null until assigned.
    /// </summary>
    public MonolithCompany? Company { get; set; }
}
