using System.Collections.Concurrent;
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Aura.Printing.Infrastructure.Services;

/// <summary>
/// Printer service for inmemory
/// </summary>
public class PrinterInMemoryService : IPrinterInMemoryService, IHostedService
{
    private readonly IServiceScopeFactory _serviceScopeFactory;

    private readonly ConcurrentDictionary<Guid, PrinterData> _printerDatas = new();
    private readonly IServiceForScoped _serviceForScoped;
    private readonly ICancellationService _cancellationService;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="cancellationService"></param>
    /// <param name="serviceScopeFactory"></param>
    /// <param name="serviceForScoped"></param>
    public PrinterInMemoryService(ICancellationService cancellationService, IServiceScopeFactory serviceScopeFactory, IServiceForScoped serviceForScoped)
    {
        // These fields must be set before StartAsync runs below, because StartAsync reads them to
        // load printers.
        _serviceScopeFactory = serviceScopeFactory;
        _serviceForScoped = serviceForScoped;
        _cancellationService = cancellationService;
        // The printer table is loaded by blocking inside the constructor, so it is filled before
        // any caller can reach the service; the host may call StartAsync again, which adds no
        // duplicates because TryAdd skips keys already present.
        StartAsync(_cancellationService.CancellationToken).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Start printing bus service
    /// </summary>
    /// <param name="cancellationToken"></param>
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        using var scope = _serviceScopeFactory.CreateScope();

        RequestResult<IEnumerable<Printer>> answer = await _serviceForScoped.GetInstance<IPrinterRepository>(scope.ServiceProvider).ReadAllAsync(_cancellationService.CancellationToken);
        // On a failed read or a null payload the table stays empty, and every method that indexes
        // by printer id throws KeyNotFoundException until AddNewItem is called for that printer.
        if (answer.IsOk() is false || answer.Payload is null)
            return;

        foreach (Printer printer in answer.Payload)
        {
            // Every printer starts idle, with no job invoked, no job, no last archive and no
            // error.
            _ = _printerDatas.TryAdd(printer.Id, new PrinterData(false, PrinterState.Idle, null, null, null));
        }

        return;
    }

    /// <summary>
    /// Stop printing bus service
    /// </summary>
    /// <param name="cancellationToken"></param>
    public async Task StopAsync(CancellationToken cancellationToken) { }

    /// <inheritdoc/>
    public async Task<IEnumerable<Job>> ReadByProgressAsync(SortMode sortMode, Guid userId)
    {
        List<JobPrinterData> jobPrinterDatas = [];

        if (sortMode is SortMode.ASCENDING)
        {
            // Only printers with a current job are included; printers without one are left out.
            jobPrinterDatas = [.. _printerDatas.Select(a => a.Value).Where(a => a.Job is not null).Select(a => a.Job!).OrderBy(a => a.Progress)];
        }
        else
        {
            jobPrinterDatas = [.. _printerDatas.Select(a => a.Value).Where(a => a.Job is not null).Select(a => a.Job!).OrderByDescending(a => a.Progress)];
        }


        List<Guid> ids = [.. jobPrinterDatas.Select(a => a.Id)];
        using var scope = _serviceScopeFactory.CreateScope();
        IJobRepository jobRepository = _serviceForScoped.GetInstance<IJobRepository>(scope.ServiceProvider);
        // The ordering above builds the id list, and the result is put back into that id order,
        // so the sort mode appears in the output.
        RequestResult<IEnumerable<Job>> jobsResult = await jobRepository.ReadByIdsAsync(ids, _cancellationService.CancellationToken);

        // The user filter runs after loading the jobs of all printers, so the list holds only that
        // user's running jobs.
        return jobsResult.Payload!.Where(a => a.UserId == userId).OrderBy(a => ids.IndexOf(a.Id));
    }

    /// <summary>
    /// Get printerdata
    /// </summary>
    /// <param name="printerId"></param>
    /// <returns></returns>
    public PrinterData? Read(Guid printerId)
    {
        // ContainsKey followed by the indexer is two separate lookups, so a DeleteItem run between
        // them can throw instead of returning null.
        return _printerDatas.ContainsKey(printerId) ? _printerDatas[printerId] : null;
    }

    ///<inheritdoc/>
    public IEnumerable<(Guid printerId, PrinterData data)> ReadAll()
    {
        return _printerDatas.Select(a => (a.Key, a.Value));
    }

    /// <summary>
    /// printerdata job invoked
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="jobInvoked"></param>
    public void UpdateJobInvoked(Guid printerId, bool jobInvoked)
    {
        // This and the other per-printer updates use the indexer, so an unknown printer id throws
        // KeyNotFoundException.
        _printerDatas[printerId].JobInvoked = jobInvoked;
    }

    /// <summary>
    /// Set start to printerdata
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="jobId"></param>
    public void OnStartJob(Guid printerId, Guid jobId)
    {
        _printerDatas[printerId].OnStartJob(jobId);
    }

    /// <summary>
    /// Set pause to printerdata
    /// </summary>
    /// <param name="printerId"></param>
    public void OnPauseJob(Guid printerId)
    {
        _printerDatas[printerId].OnPauseJob();
    }

    /// <summary>
    /// On cancel job
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="remoteJobId"></param>
    /// <param name="filename"></param>
    public virtual void OnCancelJob(Guid printerId, Guid? remoteJobId, string filename)
    {
        UpdateJobDelete(printerId);
    }

    /// <summary>
    /// On resume job
    /// </summary>
    /// <param name="printerId"></param>
    public void OnResumeJob(Guid printerId)
    {
        _printerDatas[printerId].OnResumeJob();
    }

    /// <summary>
    /// Update last archive
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="archive"></param>
    public virtual void UpdateLastArchive(Guid printerId, JobArchieve archive)
    {
        // While a job is still attached, its running error count is stored instead of the count
        // saved in the archive.
        if (_printerDatas[printerId].Job is not null)
            _printerDatas[printerId].LastArchive = new JobPrinterArchiveData(archive.Id, archive.EndTime, _printerDatas[printerId].Job!.ErrorCount);
        else
            _printerDatas[printerId].LastArchive = new JobPrinterArchiveData(archive.Id, archive.EndTime, archive.ErrorCount);

    }

    /// <summary>
    /// Update job delete
    /// </summary>
    /// <param name="printerId"></param>
    public virtual void UpdateJobDelete(Guid printerId)
    {
        _printerDatas[printerId].Job = null;
    }

    /// <summary>
    /// Update progress
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="progress"></param>
    public void UpdateProgress(Guid printerId, double progress)
    {
        JobPrinterData? jobPrinterData = _printerDatas[printerId].Job;
        if (jobPrinterData is null)
            return;

        // A new record replaces the old one with only the progress changed; the last argument is
        // always null here.
        _printerDatas[printerId].Job = new JobPrinterData(jobPrinterData.Id, progress, jobPrinterData.JobState, jobPrinterData.ErrorCount, null);
    }

    /// <summary>
    /// Update status
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="state"></param>
    public void UpdateStatus(Guid printerId, PrinterState state)
    {
        _printerDatas[printerId].State = state;
        // A printer going idle clears JobInvoked so the queue can hand it the next job.
        if (state == PrinterState.Idle)
            _printerDatas[printerId].JobInvoked = false;
    }

    /// <summary>
    /// Update errors
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="count"></param>
    /// <param name="lastError"></param>
    public void UpdateErrors(Guid printerId, int count, PrinterErrorAnswer? lastError)
    {
        _printerDatas[printerId].ErrorCount = count;
        if (lastError is not null)
            _printerDatas[printerId].LastError = new ErrorPrinterData(lastError.Id, lastError.Message);
        else _printerDatas[printerId].LastError = null;
    }

    /// <summary>
    /// Add new item
    /// </summary>
    /// <param name="printerId"></param>
    public void AddNewItem(Guid printerId)
    {
        // TryAdd keeps an existing entry as it is, so adding a printer twice never resets its
        // state.
        _ = _printerDatas.TryAdd(printerId, new PrinterData(false, PrinterState.Idle, null, null, null) { JobInvoked = false, State = PrinterState.Idle });
    }

    /// <summary>
    /// Delete item
    /// </summary>
    /// <param name="printerId"></param>
    public void DeleteItem(Guid printerId)
    {
        _ = _printerDatas.TryRemove(printerId, out _);
    }

    /// <summary>
    /// On new error
    /// </summary>
    /// <param name="printerId"></param>
    /// <param name="errorId"></param>
    /// <param name="message"></param>
    public void OnErrorReceived(Guid printerId, Guid errorId, string message) => _printerDatas[printerId].OnErrorReceived(errorId, message);
}
