/*
 * Holds consumption figures for one material on one printer within one company, split into week,
 * month, year and whole windows. The three identifiers are fixed once built, through the
 * constructor or an object initializer. The material name, type and four totals can be
 * overwritten. The Company and Printer references sit beside the identifier fields, and the
 * constructor leaves them unset.
 */
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public class MaterialConsumptionPrinterStat
{
    private readonly Guid _id;
    private readonly Guid _printerId;
    private readonly Guid _companyId;
    private string _materialName;
    private MaterialType _materialType;
    private double _consumedWeek;
    private double _consumedMonth;
    private double _consumedYear;
    private double _consumedWhole;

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

    public MonolithCompany Company { get; set; }
    public Printer Printer { get; set; }

    /// <summary>
    /// Arguments are positional, and printerId comes before companyId; both are Guid, so swapping
    /// them still compiles and stores each id in the other field. Totals are stored as given, with
    /// no check on sign and no check that week ≤ month ≤ year ≤ whole.
    /// </summary>
    public MaterialConsumptionPrinterStat(Guid id, Guid printerId, Guid companyId, string materialName,
        MaterialType materialType, double consumedWeek, double consumedMonth, double consumedYear, double consumedWhole)
    {
        _id = id;
        _companyId = companyId;
        _printerId = printerId;
        _materialName = materialName;
        _materialType = materialType;
        _consumedWeek = consumedWeek;
        _consumedMonth = consumedMonth;
        _consumedYear = consumedYear;
        _consumedWhole = consumedWhole;
    }
}
