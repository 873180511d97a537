/*
 * Mutable entity holding one company's running totals for a single material, split into week,
 * month, year and whole-period amounts. Id and CompanyId are fixed at construction, and the four
 * totals can be reassigned freely. Nothing here derives one total from another or resets any of
 * them.
 */
using System;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public class MaterialConsumptionCompanyStat
{
    /// <summary>
    /// Both identifiers are readonly, so only the constructor and the init accessors can assign
    /// them.
    /// </summary>
    private readonly Guid _id;
    private readonly Guid _companyId;
    private string _materialName;
    private MaterialType _materialType;
    /// <summary>
    /// The four totals are independent fields. Raising one does not change the others, so each
    /// update must set every total it affects.
    /// </summary>
    private double _consumedWeek;
    private double _consumedMonth;
    private double _consumedYear;
    private double _consumedWhole;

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

    public virtual string MaterialName
    {
        get => _materialName;
        set => _materialName = value;
    }

    public virtual MaterialType MaterialType
    {
        get => _materialType;
        set => _materialType = value;
    }

    public virtual double ConsumedWeek
    {
        get => _consumedWeek;
        set => _consumedWeek = value;
    }

    public virtual double ConsumedMonth
    {
        get => _consumedMonth;
        set => _consumedMonth = value;
    }

    public virtual double ConsumedYear
    {
        get => _consumedYear;
        set => _consumedYear = value;
    }

    public virtual double ConsumedWhole
    {
        get => _consumedWhole;
        set => _consumedWhole = value;
    }
    
    /// <summary>
    /// The constructor does not set this property, so it stays null until assigned. It is not kept
    /// in step with CompanyId.
    /// </summary>
    public MonolithCompany Company { get; set; }
    
    /// <summary>
    /// The four amounts are all doubles passed in the order week, month, year, whole. Swapping two
    /// of them still compiles.
    /// </summary>
    public MaterialConsumptionCompanyStat(
        Guid id,
        Guid companyId,
        string materialName,
        MaterialType materialType,
        double consumedWeek,
        double consumedMonth,
        double consumedYear,
        double consumedWhole)
    {
        _id = id;
        _companyId = companyId;
        _materialName = materialName;
        _materialType = materialType;
        _consumedWeek = consumedWeek;
        _consumedMonth = consumedMonth;
        _consumedYear = consumedYear;
        _consumedWhole = consumedWhole;
    }
}
