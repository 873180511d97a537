/*
 * Represents a printer owned by a company and assigned to a user and a printer model, with its
 * current and archived jobs, naming and version fields, a creation date and a logs-ready flag. Id,
 * company id and creation date are fixed after construction, while the user, model id, name and
 * flag can be reassigned.
 */
namespace Aura.Printing.Domain.Entities;
using System.Collections.Generic;

public class Printer
{
    private readonly Guid _id;
    private readonly Guid _companyId;
    private Guid _userId;
    private Guid _printerModelId;
    private string _name;

    private readonly DateTime _creationDate;

    /// <summary>
    /// Both job lists start empty, and because the fields are readonly the list objects themselves
    /// are never replaced.
    /// </summary>
    private readonly List<Job> _printJobs = new();
    private readonly List<JobArchieve> _archieveJobs = new();

    private bool _logsReady;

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

    public virtual Guid UserId
    {
        get => _userId;
        set => _userId = value;
    }

    public virtual Guid PrinterModelId
    {
        get => _printerModelId;
        set => _printerModelId = value;
    }

    /// <summary>
    /// The constructor sets PrinterModelId but leaves this reference null, so the id and the
    /// reference can disagree until it is assigned.
    /// </summary>
    public virtual PrinterModel PrinterModel { get; set; }

    /// <summary>
    /// Returns the backing list typed as IEnumerable rather than wrapped with AsReadOnly as
    /// ArchieveJobs is.
    /// </summary>
    public IEnumerable<Job> PrintJobs => _printJobs;

    public IReadOnlyCollection<JobArchieve> ArchieveJobs => _archieveJobs.AsReadOnly();

    public virtual string Name
    {
        get => _name;
        set => _name = value;
    }

    /// <summary>
    /// Description, serial number, hardware and firmware fields may be null: the constructor
    /// sets none of them.
    /// </summary>
    public virtual string? Description { get; set; }

    public virtual string? SerialNumber { get; set; }

    public virtual string? HardwareVersion { get; set; }

    public virtual string? FirmwareVersion { get; set; }

    public virtual string? FirmwareType { get; set; }

    public virtual DateTime CreationDate
    {
        get => _creationDate;
        init => _creationDate = value;
    }

    public virtual bool LogsReady
    {
        get => _logsReady;
        set => _logsReady = value;
    }

    public Printer(Guid id, Guid companyId, Guid userId, Guid printerModelId, string name, DateTime creationDate, bool logsReady)
    {
        _id = id;
        _companyId = companyId;
        _userId = userId;
        _printerModelId = printerModelId;
        _name = name;
        _creationDate = creationDate;
        _logsReady = logsReady;
    }
}
