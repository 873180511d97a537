/*
 * Holds one user's running totals within a company: a whole-period job count, print time and two
 * consumption figures, with no week, month or year breakdown. The three identifiers live in
 * readonly fields that only the constructor or an object initializer can set. The four counters
 * can be changed at any time through their setters.
 */
using System;

namespace Aura.Printing.Domain.Entities;

public class UserStatArchieve
{
    private readonly Guid _id;
    private readonly Guid _userId;
    private readonly Guid _companyId;

    private int _jobCountWhole;
    private long _printTimeWholeS;
    private double _plasticConsumedGr;
    private double _compositeConsumedM;

    /// <summary>
    /// Stores every argument as given with no checks, so negative counts or an empty Guid are kept
    /// unchanged.
    /// </summary>
    public UserStatArchieve(
        Guid id,
        Guid userId,
        Guid companyId,
        int jobCountWhole,
        long printTimeWholeS,
        double plasticConsumedGr,
        double compositeConsumedM)
    {
        _id = id;
        _userId = userId;
        _companyId = companyId;
        _jobCountWhole = jobCountWhole;
        _printTimeWholeS = printTimeWholeS;
        _plasticConsumedGr = plasticConsumedGr;
        _compositeConsumedM = compositeConsumedM;
    }

    public virtual Guid Id
    {
        get => _id;
        // An init accessor may assign a readonly field, so Id can still be replaced in an object
        // initializer just after construction.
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

    public virtual int JobCountWhole
    {
        get => _jobCountWhole;
        set => _jobCountWhole = value;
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
