/*
 * Builds a ResponseJob from a stored Job, adding live state from the in-memory printer data read
 * by the job's PrinterId. That live state is used only when the printer's current job is this job.
 * Otherwise the response reports JobDone, no progress, zero errors and no last error. Null printer
 * data takes the same defaults.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Services;

namespace Aura.Printing.Domain.Mappers;

/// <summary>
/// <inheritdoc cref="IJobMapper"/>
/// </summary>
public class JobMapper : IJobMapper
{
    private readonly IPrinterInMemoryService _printerInMemoryService;

    public JobMapper(IPrinterInMemoryService printerInMemoryService)
    {
        _printerInMemoryService = printerInMemoryService;
    }

    /// <summary>
    /// <inheritdoc cref="IJobMapper.Map"/>
    /// </summary>
    public ResponseJob Map(Job job)
    {
        PrinterData? data = _printerInMemoryService.Read(job.PrinterId);

        var jobState = API.Contract.JobState.JobDone;
        double? progress = null;
        // JobInvoked comes from the printer data even when its current job is a different job, and
        // is false when no data is read.
        bool jobInvoked = data?.JobInvoked ?? false;
        int errorCount = 0;
        string? lastError = null;

        // The null check on Job must come first, because IsThisJob is only reached when a live job
        // exists.
        if (data?.Job != null && data.IsThisJob(job))
        {
            jobState = data.Job.JobState;
            progress = data.Job.Progress;
            lastError = data.Job.LastError?.Message;
            errorCount = data.Job.ErrorCount;
        }

        return new ResponseJob(job.Id, job.PrinterId,
            jobState,
            job.CompanyId,
            job.CreationDateTime,
            jobInvoked,
            errorCount,
            lastError)
        {
            SourceId = job.PrintJobSourceId,
            LocalFilename = job.LocalFilename,
            UserId = job.UserId,
            Order = job.Order,
            Progress = progress,
            ActualStartTime = job.ActualStartTime,
        };
    }
}
