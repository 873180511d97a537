/*
 * Holds a view of one printer: its identity, creator and company, model, and hardware and firmware
 * details. It also carries the printer's state, job and error counters, last error, optional
 * archive and current job, and a logs-ready flag. Every value except Description is set once
 * through the constructor and cannot change afterwards.
 */
using System;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinter
{
    public Guid Id { get; }
    public Guid CreatorId { get; }
    public Guid CompanyId { get; }
    public Guid PrinterModelId { get;  }
    public string Name { get; }
    /// <summary>
    /// The only property with a setter, and the constructor does not take it, so it stays null
    /// until a caller assigns it.
    /// </summary>
    public string Description { get; set; }
    public string SerialNumber { get; }
    public string HardwareVersion { get; }
    public string FirmwareVersion { get; }
    public string FirmwareType { get; }
    /// <summary>
    /// Uses the PrinterState type from the Aura.API.Contract namespace.
    /// </summary>
    public PrinterState PrinterState { get; }
    public DateTime CreationDate { get; }
    public int JobCount { get; }
    public int QueuedJobCount { get; }
    public int ErrorCount { get; }
    public string LastError { get; }
    /// <summary>
    /// These two identifiers are nullable, unlike the others, so the response can carry neither an
    /// archive nor a job.
    /// </summary>
    public Guid? LastArchiveId { get; }
    public Guid? CurrentJobId { get; }
    public bool LogsReady { get; }

    /// <summary>
    /// Takes every property except Description, in declaration order, and copies each argument
    /// unchanged without checks.
    /// </summary>
    public ResponsePrinter(
        Guid id,
        Guid creatorId,
        Guid companyId,
        Guid printerModelId,
        string name,
        string serialNumber,
        string hardwareVersion,
        string firmwareVersion,
        string firmwareType,
        PrinterState printerState,
        DateTime creationDate,
        int jobCount,
        int queuedJobCount,
        int errorCount,
        string lastError,
        Guid? lastArchiveId,
        Guid? currentJobId,
        bool logsReady
    )
    {
        Id = id;
        CreatorId = creatorId;
        CompanyId = companyId;
        PrinterModelId = printerModelId;
        Name = name;
        SerialNumber = serialNumber;
        HardwareVersion = hardwareVersion;
        FirmwareVersion = firmwareVersion;
        FirmwareType = firmwareType;
        PrinterState = printerState;
        CreationDate = creationDate;
        JobCount = jobCount;
        QueuedJobCount = queuedJobCount;
        ErrorCount = errorCount;
        LastError = lastError;
        LastArchiveId = lastArchiveId;
        CurrentJobId = currentJobId;
        LogsReady = logsReady;
    }
}
