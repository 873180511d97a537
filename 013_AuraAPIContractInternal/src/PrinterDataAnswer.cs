/*
 * Defines the answer to a printer data query: the printer id, an optional printer state and an
 * optional nested job snapshot. It also defines a separate summary of a printer's error count with
 * its last error.
 */
using System;

namespace Aura.API.Contract.Internal;

public class JobDataResponse
{
    public Guid Id { get; }
    /// <summary>
    /// This is init-only and not set by the constructor, so it stays null unless it is given in an
    /// initializer.
    /// </summary>
    public string Filename { get; init; }
    public JobState JobState { get; }
    public double Progress { get; }
    public DateTime? PausedTime { get; init; }

    public JobDataResponse(Guid id, JobState jobState, double progress)
    {
        Id = id;
        JobState = jobState;
        Progress = progress;
    }
}

/// <summary>
/// All members are publicly settable, unlike the other answer types in this file.
/// </summary>
public class PrinterErrorDataResponse
{
    public int Count { get; set; }
    public PrinterErrorAnswer? LastError { get; set; }
    public Guid PrinterId { get; set; }

    public PrinterErrorDataResponse(int count, PrinterErrorAnswer? lastError, Guid printerId)
    {
        Count = count;
        LastError = lastError;
        PrinterId = printerId;
    }
}

public class PrinterDataResponse
{
    public Guid PrinterId { get; set; }
    public PrinterState? PrinterStatus { get; }
    public JobDataResponse? Job { get; init; }

    public PrinterDataResponse(Guid printerId, PrinterState? printerStatus)
    {
        PrinterId = printerId;
        PrinterStatus = printerStatus;
    }
}
