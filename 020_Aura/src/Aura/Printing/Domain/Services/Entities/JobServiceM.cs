/*
 * Keeps each printer's print jobs consistent across the job repository, an in-memory printer cache
 * and hub notifications to clients, while commands to printers go out through a bus service. A job
 * with a null Order is the one the printer runs now; queued jobs hold positions counted from 0,
 * and creating, starting, moving or deleting a job shifts the other positions to keep them in
 * sequence. Finished, cancelled or superseded jobs go through PushToArchieveAsync. It writes the
 * archive record, the material consumption rows and the statistics once per job, then deletes the
 * live job through DeleteAsync, which closes the gap in the queue. SyncJob reconciles stored jobs
 * with the job a printer reports, reusing the create, start and archive paths.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Util;
using Aura.Printing.Domain.Repositories;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;

namespace Aura.Printing.Domain.Services.Entities;

/// <summary>
/// Hub and cache updates generally follow a repository call only when it returned OK with a
/// payload. Failures mostly end the method quietly or return a result without a payload instead of
/// throwing.
/// </summary>
public class JobServiceM : IJobServiceM
{
    /// <summary>
    /// Order value of the job the printer runs now: null, as opposed to queue positions 0, 1, 2 and
    /// so on. The other null defaults below mark start times, end times, users and sources that are
    /// not known.
    /// </summary>
    private static readonly int? JOB_ORDER_PRINTING_NOW = default;
    private static readonly DateTime? UNKNOWN_ACTUAL_END_TIME = default;
    private static readonly DateTime? UNKNOWN_ACTUAL_START_TIME = default;
    private static readonly double CONSUMPTIONS_UNKNOWN = default;
    private static readonly Guid? USER_NULL_ID = default;
    private static readonly Guid? SOURCE_NULL_ID = default;

    private const bool JOB_IS_NOT_INVOKED = false;
    private const string FILENAME_NULL = null;
    /// <summary>
    /// IS_DEEP is passed on the reads whose job then supplies Job.Source to CalcConsumptions.
    /// SHALLOW is passed on printer reads that need only the model id.
    /// </summary>
    private static readonly bool IS_DEEP = true;
    private static readonly bool SHALLOW = false;
    private static readonly double DENSITY_AVG_KG_M3 = 1200;
    private static readonly int KG_TO_G_MUL = 1000;

    private readonly IPrinterRepository _printerRepository;
    private readonly IPrinterModelRepository _printerModelRepository;
    private readonly IJobRepository _jobRepository;
    private readonly ICancellationService _cancellationService;

    /// <summary>
    /// Read from the service on each access rather than stored, so every call sees the service's
    /// current token.
    /// </summary>
    private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    private readonly IPrintingHubService _hubService;
    private readonly IPrinterInMemoryService _printerInMemoryService;
    private readonly IPrintingBusServiceOutput _printingBusServiceOutput;
    private readonly IJobArchieveServiceM _jobArchieveService;
    private readonly IUserStatServiceM _userStatService;
    private readonly IUserUnknownStatServiceM _userUnknownStatService;
    private readonly IPrinterStatServiceM _printerStatService;
    private readonly ICompanyStatServiceM _companyStatService;
    private readonly IJobArchieveRepository _jobArchieveRepository;
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly IMaterialConsumptionArchiveRepository _materialConsumptionArchiveRepository;
    private readonly IMaterialConsumptionPrinterStatServiceM _materialConsumptionPrinterStatServiceM;
    private readonly IMaterialConsumptionCompanyStatServiceM _materialConsumptionCompanyStatServiceM;
    private readonly ITotalPrintTimeByWeekDayCompanyStatServiceM _totalPrintTimeByWeekDayCompanyStatServiceM;
    private readonly IMaterialConsumptionCalculator _materialConsumptionCalculator;

    public JobServiceM(IPrinterRepository printerRepository, IPrinterModelRepository printerModelRepository,
        IJobRepository jobRepository, ICancellationService cancellationService, IPrintingHubService hubService,
        IPrinterInMemoryService printerInMemoryService, IPrintingBusServiceOutput printingBusServiceOutput,
        IJobArchieveServiceM jobArchieveService, IUserStatServiceM userStatService,
        IUserUnknownStatServiceM userUnknownStatService, IPrinterStatServiceM printerStatService,
        ICompanyStatServiceM companyStatService, IJobArchieveRepository jobArchieveRepository,
        IServiceScopeFactory serviceScopeFactory, IMaterialConsumptionPrinterStatServiceM materialConsumptionPrinterStatServiceM,
        IMaterialConsumptionCompanyStatServiceM materialConsumptionCompanyStatServiceM,
        ITotalPrintTimeByWeekDayCompanyStatServiceM totalPrintTimeByWeekDayCompanyStatServiceM, 
        IMaterialConsumptionCalculator materialConsumptionCalculator,
        IMaterialConsumptionArchiveRepository materialConsumptionArchiveRepository)
    {
        _printerRepository = printerRepository;
        _printerModelRepository = printerModelRepository;
        _jobRepository = jobRepository;
        _cancellationService = cancellationService;
        _hubService = hubService;
        _printerInMemoryService = printerInMemoryService;
        _printingBusServiceOutput = printingBusServiceOutput;
        _jobArchieveService = jobArchieveService;
        _userStatService = userStatService;
        _userUnknownStatService = userUnknownStatService;
        _printerStatService = printerStatService;
        _companyStatService = companyStatService;
        _jobArchieveRepository = jobArchieveRepository;
        _serviceScopeFactory = serviceScopeFactory;
        _materialConsumptionPrinterStatServiceM = materialConsumptionPrinterStatServiceM;
        _materialConsumptionCompanyStatServiceM = materialConsumptionCompanyStatServiceM;
        _totalPrintTimeByWeekDayCompanyStatServiceM = totalPrintTimeByWeekDayCompanyStatServiceM;
        _materialConsumptionCalculator = materialConsumptionCalculator;
        _materialConsumptionArchiveRepository = materialConsumptionArchiveRepository;
    }
    
    /// <summary>
    /// Queues a remotely created job at the end of the printer's queue and tells clients about the
    /// new job and the changed printer.
    /// </summary>
    public async Task<RequestResult<Job>> CreateRemoteJobAsync(CreateRemoteJobData data)
    {
        // Tracked read (isDeep false). A failed or empty read still returns OK with no
        // payload, so callers must check Payload rather than the status alone.
        var printerJobs = await _jobRepository.ReadByPrinterIdAsync(data.PrinterId, additions: default,
            isDeep: false, _cancellationService.CancellationToken);

        if (!printerJobs.IsOk() || printerJobs.Payload == null)
            return new RequestResult<Job>(DbRequestStatus.OK);

        // Queued jobs are those with a position; the running job (null order) is not counted. With
        // positions 0, 1 and 2 queued plus one printing, the count is 3 and the new job takes
        // position 3. That is the next free slot when positions run from 0 without gaps.
        var jobsInQueue = printerJobs.Payload.Count(a => a.Order != null);
        var jobData = new JobData(Guid.NewGuid(), data.CompanyId, data.SourceId,
            FILENAME_NULL, data.PrinterId, data.UserId, DateTime.UtcNow, jobsInQueue, UNKNOWN_ACTUAL_START_TIME);

        var job = await _jobRepository.CreateAsync(jobData, _cancellationToken);
        // A failed insert is also reported as OK without a payload; the repository's own status is
        // not passed on.
        if (!job.IsOk() || job.Payload == null)
            return new RequestResult<Job>(DbRequestStatus.OK);
        
        _hubService.OnAddJob(job.Payload);
        _hubService.OnUpdatePrinter(job.Payload.Printer);
        return job;
    }

    /// <summary>
    /// Records a job that the printer itself started. It updates the in-memory printer first. If
    /// the printer is stored, it then supersedes any running job and stores the new one as running
    /// (null order) with no source or user.
    /// </summary>
    public virtual async Task<RequestResult<Job>> CreateLocalJobAsync(CreateLocalJobData data)
    {
        var printerInMemory = _printerInMemoryService.Read(data.PrinterId);
        if (printerInMemory != null)
        {
            // A new running job has not been invoked yet, so the flag is reset before the cached
            // job is replaced.
            printerInMemory.JobInvoked = false;
            printerInMemory.CreateJob(data.JobId, data.Progress, data.JobState);
        }

        var printer = await _printerRepository.ReadByIdAsync(data.PrinterId, _cancellationService.CancellationToken);
        if (printer.IsOk() && printer.Payload != null)
        {
            var currentJob =
                await _jobRepository.ReadByPrinterIdOrderExactAsync(data.PrinterId,
                    JOB_ORDER_PRINTING_NOW, _cancellationService.CancellationToken);
            if (currentJob.IsOk() && currentJob.Payload != null)
            {
                // The job running before is archived before the new one is created, with
                // ValidatorChange, an unknown end time and no consumption, so the printer is not
                // left with two jobs at the null order. Because its order is null, the delete
                // inside archiving shifts no queued jobs.
                var archieve = new PushToArchieveData(currentJob.Payload, EndTime: UNKNOWN_ACTUAL_END_TIME,
                    EndStatus: EndStatus.ValidatorChange, Enumerable.Empty<CalculatedMaterialConsumption>());
                await PushToArchieveAsync(archieve);
            }

            var jobNewData = new JobData(data.JobId, printer.Payload.CompanyId,
                SOURCE_NULL_ID, data.FileName, data.PrinterId, USER_NULL_ID, DateTime.UtcNow,
                JOB_ORDER_PRINTING_NOW, data.ActualStartTime);

            var jobCreated = await _jobRepository.CreateAsync(jobNewData, _cancellationService.CancellationToken);
            if (!jobCreated.IsOk() || jobCreated.Payload == null)
                return jobCreated;

            _hubService.OnUpdatePrinterCurrentJob(jobCreated.Payload.Printer, jobCreated.Payload.Id);
            _hubService.OnUpdateJobState(jobCreated.Payload, data.JobState);
            _hubService.OnUpdateJobStartTime(jobCreated.Payload);
            _hubService.OnUpdateProgress(jobCreated.Payload, data.Progress);
            return jobCreated;
        }

        // An unknown printer still yields OK without a payload, but the in-memory printer was
        // already changed above.
        return new RequestResult<Job>(DbRequestStatus.OK);
    }

    /// <summary>
    /// Sets the printer's invoked flag once. When the flag is already set, or the printer is not
    /// cached, nothing is stored or broadcast, so repeated calls send a single hub message.
    /// </summary>
    public virtual async Task UpdateJobInvokedAsync(Guid jobId)
    {
        var job  = await _jobRepository.ReadAsync(jobId, _cancellationToken);
        if (!job.IsOk() || job.Payload == null)
            return;

        var printerInMemory = _printerInMemoryService.Read(job.Payload.PrinterId);
        if (printerInMemory == null || printerInMemory.JobInvoked)
            return;
        _printerInMemoryService.UpdateJobInvoked(job.Payload.PrinterId, true);
        _hubService.OnUpdateJobInvoked(job.Payload);
    }

    /// <summary>
    /// Moves the job to another printer by id. Its Order is kept as it was, so its position is not
    /// recalculated for the new printer's queue.
    /// </summary>
    public virtual async Task<RequestResult<Job>> UpdateMainDataAsync(Guid jobId, Guid printerId)
    {
        var jobResult = await _jobRepository.ReadAsync(jobId, _cancellationToken);
        if (!jobResult.IsOk() || jobResult.Payload == null)
            return jobResult;

        jobResult.Payload.PrinterId = printerId;
        return await UpdateAsync(jobResult.Payload);
    }

    public virtual async Task<RequestResult<Job>> UpdateOrderAsync(Guid jobId, int newOrder)
    {
        var job = await _jobRepository.ReadAsync(jobId, _cancellationService.CancellationToken);
        // A missing job and the running job (null order) are both returned as read, untouched;
        // only queued jobs can be moved.
        if (!job.IsOk() || job.Payload?.Order == null)
            return job;

        var printerJobs = await _jobRepository.ReadByPrinterIdAsync(job.Payload.PrinterId, default,
            isDeep: false, _cancellationService.CancellationToken);
        if (!printerJobs.IsOk() || printerJobs.Payload == null || !printerJobs.Payload.Any())
            return new RequestResult<Job>(DbRequestStatus.OK);

        var oldOrder = job.Payload.Order.Value;
        // Only positions between the old and new slot, both inclusive, are affected. The moved job
        // itself is in this window because it holds oldOrder.
        int min = Math.Min(oldOrder, newOrder), max = Math.Max(oldOrder, newOrder);
        var jobsToChangeOrder = printerJobs.Payload.Where(a => a.Order >= min && a.Order <= max).ToList();
        if (!jobsToChangeOrder.Any())
            return new RequestResult<Job>(DbRequestStatus.OK);

        var targetJob = await ChangeOrder(jobsToChangeOrder, oldOrder, newOrder);
        // The list holds the moved job too, so one update stores the whole shifted window.
        var jobsUpdated = await _jobRepository.UpdateAsync(jobsToChangeOrder, _cancellationService.CancellationToken);
        if (!jobsUpdated.IsOk() || jobsUpdated.Payload == null)
            return new RequestResult<Job>(DbRequestStatus.OK);

        foreach (var movedJob in jobsToChangeOrder)
        {
            // The job that ends up at position 0 is the new head of the queue, so its printer's
            // invoked flag is cleared.
            if (movedJob.Order == 0)
            {
                _printerInMemoryService.UpdateJobInvoked(movedJob.PrinterId, false);
            }
            _hubService.OnUpdateJob(movedJob);
        }
        return new RequestResult<Job>(DbRequestStatus.OK, targetJob);
    }

    /// <summary>
    /// Shifts positions in memory only; the caller stores them. Moving a job later (oldOrder &lt;
    /// newOrder) pulls the jobs in between one step forward; moving it earlier pushes them one step
    /// back. Example: moving 1 to 3 over positions 1, 2, 3 gives the moved job 3 and turns 2, 3
    /// into 1, 2, while moving 3 to 1 turns 1, 2 into 2, 3. Equal old and new orders leave only the
    /// moved job, unchanged.
    /// </summary>
    protected virtual async Task<Job> ChangeOrder(List<Job> jobs, int oldOrder, int newOrder)
    {
        int changeValue = -1;
        // Single throws unless exactly one job in the window holds oldOrder, so positions must be
        // unique per printer.
        var jobTarget = jobs.Single(a => a.Order.Value == oldOrder);
        jobTarget.Order = newOrder;

        var otherJobs = jobs.Where(a => !a.Id.Equals(jobTarget.Id))
            .OrderBy(a => a.Order.Value).ToList();
        // Each other job gets the same step, so the sort decides only the order in which the
        // assignments run, not their result.
        if (oldOrder > newOrder)
        {
            otherJobs = otherJobs.OrderByDescending(a => a.Order.Value).ToList();
            changeValue = 1;
        }
        
        foreach (var job in otherJobs)
        {
            job.Order = job.Order + changeValue;
        }

        return jobTarget;
    }

    /// <summary>
    /// Reassigns every job in the request to the new user and stores them through the list
    /// UpdateAsync, which also notifies clients per job.
    /// </summary>
    public virtual async Task<RequestResult<IEnumerable<Job>>> UpdateOwnerAsync(UpdateJobsUserData data)
    {
        foreach (var job in data.Jobs)
        {
            job.UserId = data.NewUserId;
        }

        return await UpdateAsync(data.Jobs);
    }

    /// <summary>
    /// Turns a queued job into the running one. It caches the new job, stamps the start time and
    /// clears its Order, and after the update it closes the gap the job left in the queue.
    /// </summary>
    public virtual async Task UpdateRemoteJobStartAsync(UpdateJobStartData data)
    {
        var job  = await _jobRepository.ReadAsync(data.JobId, _cancellationService.CancellationToken, isDeep: true);
        if (job.IsOk() && job.Payload != null)
        {
            var printerInMemory = _printerInMemoryService.Read(job.Payload.PrinterId);
            if (printerInMemory != null)
            {
                printerInMemory.JobInvoked = false;
                printerInMemory.CreateJob(job.Payload.Id, data.Progress, data.JobState);
            }

            job.Payload.ActualStartTime = data.ActualStartTime;
            // The old position is kept before Order is cleared, since ReorderJobsAsync needs it to
            // pull later jobs forward. A job that had no position passes null, and nothing is
            // shifted.
            var orderThreshold = job.Payload.Order;
            job.Payload.Order = null;
            // UpdateAsync already sends OnUpdateJob; the calls below add the printer, state, start
            // time and progress messages.
            var upd = await UpdateAsync(job.Payload);
            if (!upd.IsOk() || upd.Payload == null)
                return;
                
            _hubService.OnUpdatePrinterCurrentJob(job.Payload.Printer, job.Payload.Id);
            _hubService.OnUpdateJobState(job.Payload, data.JobState);
            _hubService.OnUpdateJobStartTime(job.Payload);
            _hubService.OnUpdateProgress(job.Payload, data.Progress);

            await ReorderJobsAsync(job.Payload, orderThreshold);
        }
    }
    
    public virtual void UpdateJobInvoked(Guid printerId, bool jobInvoked)
    {
        _printerInMemoryService.UpdateJobInvoked(printerId, jobInvoked);
    }
    
    /// <summary>
    /// Progress is cached and broadcast only when the job exists. The printer id comes from the
    /// caller, not from the job that was read.
    /// </summary>
    public virtual async Task UpdateProgressAsync(Guid printerId, double progress, Guid jobId)
    {
        var job  = await _jobRepository.ReadAsync(jobId, _cancellationToken);
        if (!job.IsOk() || job.Payload == null)
            return;
        
        _printerInMemoryService.UpdateProgress(printerId, progress);
        _hubService.OnUpdateProgress(job.Payload, progress);
    }
    
    /// <summary>
    /// Broadcasts file-transfer progress for a stored job; unlike UpdateProgressAsync, it leaves
    /// the in-memory printer alone.
    /// </summary>
    public async Task UpdateStartProgressAsync(Guid printerId, double progress, Guid jobId)
    {
        var job  = await _jobRepository.ReadAsync(jobId, _cancellationToken);
        if (!job.IsOk() || job.Payload == null)
            return;
        
        _hubService.OnUpdateJobStartFileTransferProgress(job.Payload, progress);
    }

    public async Task<RequestResult<Job>> UpdateJobStateAsync(Guid jobId, JobState jobState)
    {
        var jobResult = await _jobRepository.ReadAsync(jobId, _cancellationToken);
        if (!jobResult.IsOk() || jobResult.Payload == null)
            return jobResult;

        // The state change is handed to the bus and is neither awaited nor stored here. The job
        // returned is the one read before any change.
        _printingBusServiceOutput.ChangeJobStateAsync(jobResult.Payload, jobState);
        return jobResult;
    }

    /// <summary>
    /// The input is materialized once so the same job objects are stored and then announced.
    /// Clients hear about them only when the update returned OK with a payload.
    /// </summary>
    public virtual async Task<RequestResult<IEnumerable<Job>>> UpdateAsync(IEnumerable<Job> jobs)
    {
        var listJobs = jobs.ToList();
        var updated = await _jobRepository.UpdateAsync(listJobs, _cancellationToken);
        if (!updated.IsOk() || updated.Payload == null)
            return updated;
        
        foreach (var job in listJobs)
        {
            _hubService.OnUpdateJob(job);
        }
        return updated;
    }

    public virtual async Task<RequestResult<Job>> UpdateAsync(Job job)
    {
        var updated = await _jobRepository.UpdateAsync(job, _cancellationToken);
        if (!updated.IsOk() || updated.Payload == null)
            return updated;
        
        _hubService.OnUpdateJob(job);
        return updated;
    }

    /// <summary>
    /// Deletes one job, then pulls the jobs behind its position forward and tells clients. Deleting
    /// the running job (null order) shifts nothing.
    /// </summary>
    public virtual async Task<RequestResult<Job>> DeleteAsync(Job job)
    {
        var deleteRes = await _jobRepository.DeleteAsync(job, _cancellationToken);
        if (deleteRes.IsOk() && deleteRes.Payload != null)
        {
            await ReorderJobsAsync(job, job.Order);
            
            _hubService.OnDeleteJob(deleteRes.Payload);
            // When the deleted job was the head of the queue or the running one, the cached job on
            // the printer is cleared and its invoked flag is reset.
            if (deleteRes.Payload.Order == 0 || deleteRes.Payload.Order == JOB_ORDER_PRINTING_NOW)
            {
                _printerInMemoryService.UpdateJobDelete(deleteRes.Payload.PrinterId);
                _printerInMemoryService.UpdateJobInvoked(deleteRes.Payload.PrinterId, JOB_IS_NOT_INVOKED);
            }
        }
        return deleteRes;
    }

    /// <summary>
    /// Clients are told of each deletion before the repository call, whatever its outcome. Queue
    /// positions and the in-memory printer are left as they are.
    /// </summary>
    public virtual async Task<RequestResult<IEnumerable<Job>>> DeleteNoReorderAsync(IEnumerable<Job> jobs)
    {
        var listJobs = jobs.ToList();
        foreach (var job in listJobs)
        {
            _hubService.OnDeleteJob(job);
        }

        return await _jobRepository.DeleteAsync(listJobs, _cancellationToken);
    }

    /// <summary>
    /// Only sends the start command to the printer over the bus; no job field is changed or stored
    /// here.
    /// </summary>
    public virtual async Task StartAsync(Job job, Source source, string codePath)
    {
        _printingBusServiceOutput.JobStart(job, source, codePath);
    }

    /// <summary>
    /// Archives a job and removes it from the live queue. Returns null when the archive read fails,
    /// the archive cannot be created or the delete fails; in the last case the archive already
    /// exists.
    /// </summary>
    public virtual async Task<JobArchieve?> PushToArchieveAsync(PushToArchieveData data)
    {
        var printerData = _printerInMemoryService.Read(data.Job.PrinterId);
        // The error count comes from the cached printer's current job and is 0 when the printer or
        // its job is not cached.
        var jobArchieveData = new JobArchieveData(data.Job.Id, data.Job.CompanyId, data.Job.PrintJobSourceId,
            data.Job.UserId, data.Job.LocalFilename, data.Job.PrinterId, data.Job.CreationDateTime,
            data.Job.ActualStartTime, data.EndTime, data.EndStatus, printerData?.Job?.ErrorCount ?? default);

        // A job that has a source and really started raises the source's print count and sets its
        // last print to the start time. Jobs that never started leave the source as it is.
        if (data.Job.PrintJobSourceId != null)
        {
            if (data.Job.ActualStartTime != null)
            {
                // The source repository and service are resolved from a new DI scope, which is
                // disposed when this block ends.
                using var scope = _serviceScopeFactory.CreateScope();
                var sourceRepository = scope.ServiceProvider.GetRequiredService<ISourceRepository>();
                var sourceService = scope.ServiceProvider.GetRequiredService<ISourceServiceM>();

                var source = await sourceRepository.ReadAsync(data.Job.PrintJobSourceId.Value,
                    _cancellationToken);
                if (source.IsOk() && source.Payload != null)
                {
                    source.Payload.LastPrint = data.Job.ActualStartTime.Value;
                    source.Payload.PrintCount++;
                    await sourceService.UpdateAsync(source.Payload);
                }
            }
        }
        
        // An existing archive for this job id skips creation, consumption rows and statistics, so
        // pushing the same job twice counts it once. The cache, hub and delete steps below run
        // either way.
        var archieveRead = await _jobArchieveRepository.ReadAsync(data.Job.Id);
        if (archieveRead.Status != DbRequestStatus.OK)
            return null;

        var localArchieve = archieveRead.Payload;
        if (localArchieve == null)
        {
            var jobArchieve = await _jobArchieveService.CreateAsync(jobArchieveData);
            if (!jobArchieve.IsOk() || jobArchieve.Payload == null)
                return null;
        
            localArchieve = jobArchieve.Payload;
            // The consumption rows point at the archive just created, so they are written after
            // it.
            var consumptionsData = data.Consumptions.Select(a =>
                new MaterialConsumptionArchiveData(localArchieve.Id, a.Name, a.Consumed, a.Type));
            await _materialConsumptionArchiveRepository.CreateAsync(consumptionsData);
            
            await CreateStatByArchieve(data);
        }

        _printerInMemoryService.UpdateLastArchive(data.Job.PrinterId, localArchieve);
        _hubService.OnUpdatePrinterLastArchive(data.Job.Printer, localArchieve.Id);

        // DeleteAsync also shifts the queue, and it clears the cached job when the job was running
        // or at the head.
        var deleted = await DeleteAsync(data.Job);
        if (!deleted.IsOk() || deleted.Payload == null)
            return null;
        
        // Clients see the final state derived from the end status; for example, ValidatorChange
        // shows as Finished.
        _hubService.OnUpdateJobState(data.Job, CalcJobState(data.EndStatus));
        return localArchieve;
    }

    /// <summary>
    /// Adds one archived job to the statistics. Duration runs from the actual start to now, not to
    /// the archive's end time. A job started 90 minutes ago counts 5400 seconds, and one with no
    /// start time counts 0.
    /// </summary>
    protected virtual async Task CreateStatByArchieve(PushToArchieveData data)
    {
        var jobDurationS = data.Job.ActualStartTime != null
            ? (int)(DateTime.UtcNow - data.Job.ActualStartTime)!.Value.TotalSeconds
            : 0;
        var (energy, totalConsumption) = data.Consumptions.Totals();
        // Jobs with a known user go to that user's stats; jobs without one go to the unknown-user
        // and company stats instead. Printer stats and weekday print-time stats are updated in
        // both cases.
        if (data.Job.UserId != null)
        {
            await _userStatService.UpdateAddJobDataAsync(data.Job.UserId.Value, jobDurationS, energy, totalConsumption);
        }
        else
        {
            await _userUnknownStatService.UpdateAddJobDataAsync(data.Job.CompanyId, jobDurationS,
                energy, totalConsumption);
            await _companyStatService.UpdateAddJobDataAsync(data.Job.CompanyId, jobDurationS, energy,
                totalConsumption);
        }

        await _printerStatService.UpdateAddJobDataAsync(data.Job.PrinterId, jobDurationS, energy,
            totalConsumption);
        await _totalPrintTimeByWeekDayCompanyStatServiceM.UpdateAddJobDataAsync(data.Job.CompanyId, jobDurationS);

        // Per-material statistics are kept only for jobs whose Source is set.
        if (data.Job.Source is not null)
        {
            await _materialConsumptionPrinterStatServiceM.UpdateAddConsumptionsDataAsync(data.Consumptions, data.Job.CompanyId,
                data.Job.PrinterId);
            await _materialConsumptionCompanyStatServiceM.UpdateAddConsumptionsDataAsync(data.Consumptions, data.Job.CompanyId);
        }
    }

    /// <summary>
    /// Estimates consumption from the job's source and the printer's model. A printer or model that
    /// cannot be read gives an empty list, not an error.
    /// </summary>
    public virtual async Task<IEnumerable<CalculatedMaterialConsumption>> CalcConsumptions(Guid printerId, Source source)
    {
        var printer = await _printerRepository.ReadByIdAsync(printerId, _cancellationToken, SHALLOW);
        if (!printer.IsOk() || printer.Payload == null)
            return Enumerable.Empty<CalculatedMaterialConsumption>();

        var model = await _printerModelRepository.ReadByIdAsync(printer.Payload.PrinterModelId, _cancellationToken);
        if (!model.IsOk() || model.Payload == null)
            return Enumerable.Empty<CalculatedMaterialConsumption>();

        return _materialConsumptionCalculator.FromSource(model.Payload, source);
    }
    
    /// <summary>
    /// Makes the same lookups as the other overload, but the calculator gets the measured plastic
    /// and fiber values, with the job's source passed along.
    /// </summary>
    public virtual async Task<IEnumerable<CalculatedMaterialConsumption>> CalcConsumptions(Guid printerId,
        IEnumerable<double> plasticMConsumptions, IEnumerable<double> fiberMConsumptions, Job job)
    {
        var printer = await _printerRepository.ReadByIdAsync(printerId, _cancellationToken, SHALLOW);
        if (!printer.IsOk() || printer.Payload == null)
            return Enumerable.Empty<CalculatedMaterialConsumption>();

        var model = await _printerModelRepository.ReadByIdAsync(printer.Payload.PrinterModelId, _cancellationToken);
        if (!model.IsOk() || model.Payload == null)
            return Enumerable.Empty<CalculatedMaterialConsumption>();
        
        return _materialConsumptionCalculator.FromValues(plasticMConsumptions.ToList(), 
            fiberMConsumptions.ToList(), model.Payload, job.Source);
    }
    
    /// <summary>
    /// Archives the job as Finished at the current UTC time, with consumption worked out from the
    /// measured values; a missing job is ignored.
    /// </summary>
    public virtual async Task FinishJobAsync(Guid jobId, Guid printerId, string filename,
        List<double> plasticMConsumptions, List<double> fiberMConsumptions)
    {

        var jobResult = await _jobRepository.ReadAsync(jobId, _cancellationToken, isDeep: IS_DEEP);
        if (jobResult.IsOk() && jobResult.Payload != null)
        {
            var consumptions = await CalcConsumptions(printerId, plasticMConsumptions, fiberMConsumptions,
                jobResult.Payload);

            var (energyKwh, materialsG) = consumptions.Totals();
            var archieve = new PushToArchieveData(jobResult.Payload, DateTime.UtcNow, EndStatus.Finished, consumptions);
            await PushToArchieveAsync(archieve);
        }
    }

    /// <summary>
    /// Closes the gap left at orderThreshold by stepping each returned job with a positive position
    /// back by one. For example, positions 2 and 3 become 1 and 2 after position 1 is freed. A null
    /// threshold, as for the running job, shifts nothing.
    /// </summary>
    protected virtual async Task ReorderJobsAsync(Job job, int? orderThreshold)
    {
        if (orderThreshold.HasValue)
        {
            var jobsMore = await _jobRepository.ReadOrderMoreAsync(job.PrinterId,
                orderThreshold.Value, default, false, _cancellationService.CancellationToken);
            if (jobsMore.IsOk() && jobsMore.Payload != null && jobsMore.Payload.Any())
            {
                var jobUpdatedList = jobsMore.Payload.ToList();
                foreach (var j in jobUpdatedList)
                {
                    // The check keeps positions from going below 0 and skips null orders, since a
                    // null does not compare as greater than 0.
                    if (j.Order > 0)
                    {
                        j.Order--;   
                    }
                }

                await UpdateAsync(jobUpdatedList);
            }
        }
    }

    /// <summary>
    /// The cache is updated before the job is read, so it changes even when the job is not found;
    /// clients hear of it only for a stored job.
    /// </summary>
    public virtual async Task ResumeJobAsync(Guid jobId, Guid printerId)
    {
        _printerInMemoryService.OnResumeJob(printerId);
        var job = await _jobRepository.ReadAsync(jobId, _cancellationToken);
        if (job.IsOk() && job.Payload != null)
        {
            _hubService.OnUpdateJobState(job.Payload, JobState.Printing);
        }
    }
    
    /// <summary>
    /// Runs the same steps in the same order as ResumeJobAsync, but with the Paused state.
    /// </summary>
    public virtual async Task PauseJobAsync(Guid jobId, Guid printerId)
    {
        _printerInMemoryService.OnPauseJob(printerId);
        var job = await _jobRepository.ReadAsync(jobId, _cancellationToken);
        if (job.IsOk() && job.Payload != null)
        {
            _hubService.OnUpdateJobState(job.Payload, JobState.Paused);
        }
    }

    /// <summary>
    /// The cache records the cancel first. The stored job, if found, is then archived as Cancelled,
    /// with consumption from the measured values.
    /// </summary>
    public virtual async Task CancelJobAsync(Guid jobId, Guid printerId, string filename, List<double> plasticMConsumptions,
        List<double> fiberMConsumptions)
    {
        _printerInMemoryService.OnCancelJob(printerId, jobId, filename);
        var job = await _jobRepository.ReadAsync(jobId, _cancellationToken, isDeep: IS_DEEP);
        if (job.IsOk() && job.Payload != null)
        {
            var consumptions = await CalcConsumptions(printerId, plasticMConsumptions, fiberMConsumptions, job.Payload);
            var archieve = new PushToArchieveData(job.Payload, DateTime.UtcNow, EndStatus.Cancelled, consumptions);
            await PushToArchieveAsync(archieve);
        }
    }

    /// <summary>
    /// Any state other than Cancelled maps to Finished; SyncJob calls it only for Finished and
    /// Cancelled.
    /// </summary>
    protected virtual EndStatus CalcEndStatus(JobState jobState)
    {
        return jobState switch
        {
            JobState.Finished => EndStatus.Finished,
            JobState.Cancelled => EndStatus.Cancelled,
            _ => EndStatus.Finished
        };
    }
    
    /// <summary>
    /// ValidatorChange is shown to clients as Finished; any end status not listed maps to
    /// Cancelled.
    /// </summary>
    protected virtual JobState CalcJobState(EndStatus endStatus)
    {
        return endStatus switch
        {
            EndStatus.Finished => JobState.Finished,
            EndStatus.ValidatorChange => JobState.Finished,
            EndStatus.Cancelled => JobState.Cancelled,
            _ => JobState.Cancelled
        };
    }

    /// <summary>
    /// Brings stored jobs in line with what a printer reports. No report means the running job is
    /// archived. A known job means the jobs ahead of it are archived and it is then started or
    /// archived according to the reported state. An unknown job replaces the running one as a new
    /// local job. Printers missing from the cache are skipped.
    /// </summary>
    public virtual async Task SyncJob(Guid printerId, SyncJobData? jobData)
    {
        var printerInMemory = _printerInMemoryService.Read(printerId);
        if (printerInMemory != null)
        {
            // The invoked flag is cleared for a cached printer whichever branch follows.
            printerInMemory.JobInvoked = false;
        }
        else
        {
            return;
        }

        if (jobData == null)
        {
            var currentPrint = await _jobRepository.ReadByPrinterIdOrderExactAsync(printerId,
                JOB_ORDER_PRINTING_NOW, _cancellationToken);
            if (!currentPrint.IsOk() || currentPrint.Payload == null)
                return;
            
            // The lookup by position is followed by a deep read by id, whose job supplies the
            // Source used for consumption.
            currentPrint = await _jobRepository.ReadAsync(currentPrint.Payload.Id, _cancellationToken, IS_DEEP);
            if (!currentPrint.IsOk() || currentPrint.Payload == null)
                return;
            
            var consumptions = await CalcConsumptions(printerId, currentPrint.Payload.Source);
            var archieve = new PushToArchieveData(currentPrint.Payload, UNKNOWN_ACTUAL_END_TIME, EndStatus.ValidatorChange,
                consumptions);
            await PushToArchieveAsync(archieve);
            
            return;
        }
        
        var exactJob = await _jobRepository.ReadAsync(jobData.JobId, _cancellationToken, IS_DEEP);
        if (exactJob.IsOk() && exactJob.Payload != null)
        {
            // A running job (null order) has nothing ahead of it to archive. For a queued job, the
            // jobs returned as earlier in the queue are archived as superseded with
            // ValidatorChange.
            if (exactJob.Payload.Order != null && exactJob.Payload.Order >= 0)
            {
                var jobsFaster = await _jobRepository.ReadOrderLessAsync(printerId, exactJob.Payload.Order.Value, 
                    default, IS_DEEP, _cancellationToken);
                if (jobsFaster.IsOk() && jobsFaster.Payload != null && jobsFaster.Payload.Any())
                {
                    foreach (var jobToArchieve in jobsFaster.Payload)
                    {
                        // Consumption is worked out from the source of the job being archived.
                        var consumptions = await CalcConsumptions(printerId, jobToArchieve.Source);
                        var archieve = new PushToArchieveData(jobToArchieve, UNKNOWN_ACTUAL_END_TIME,
                            EndStatus.ValidatorChange, consumptions);
                        // The archive calls run one after another, and each one ends with
                        // reordering the queue.
                        await PushToArchieveAsync(archieve);
                    }
                }
            }

            // Created leaves the job queued. Unlisted states throw, after the archiving above has
            // already happened.
            switch (jobData.JobState)
            {
                case JobState.Created:
                    break;
                case JobState.Printing:
                case JobState.Paused:
                case JobState.PausingAfterColdPause:
                {
                    // The stored start time is passed on, so an already running job keeps its
                    // original start while it is made the running job again.
                    var updateData = new UpdateJobStartData(exactJob.Payload.Id, jobData.JobState,
                        jobData.Progress,
                        exactJob.Payload.ActualStartTime);
                    await UpdateRemoteJobStartAsync(updateData);
                    break;
                }
                case JobState.Finished:
                case JobState.Cancelled:
                {
                    var consumptions = await CalcConsumptions(printerId, exactJob.Payload.Source);
                    var data = new PushToArchieveData(exactJob.Payload, UNKNOWN_ACTUAL_END_TIME,
                        CalcEndStatus(jobData.JobState), consumptions);
                    await PushToArchieveAsync(data);
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
                
            return;
        }
        
        // The reported job is not stored, so the running job is archived as superseded before the
        // reported one is created as a local job.
        var currentPrint1 = 
            await _jobRepository.ReadByPrinterIdOrderExactAsync(printerId, JOB_ORDER_PRINTING_NOW, _cancellationToken);
        if (currentPrint1.IsOk() && currentPrint1.Payload != null)
        {
            currentPrint1 = await _jobRepository.ReadAsync(currentPrint1.Payload.Id, _cancellationToken, IS_DEEP);
            if (currentPrint1.IsOk() && currentPrint1.Payload != null)
            {
                var consumptions = await CalcConsumptions(printerId, currentPrint1.Payload.Source);
                var archieve = new PushToArchieveData(currentPrint1.Payload, UNKNOWN_ACTUAL_END_TIME, 
                    EndStatus.ValidatorChange, consumptions);
                await PushToArchieveAsync(archieve);
            }
        }
        
        var createJobData = new CreateLocalJobData(printerId, jobData.JobId, jobData.Filename, jobData.JobState, 
            jobData.Progress, UNKNOWN_ACTUAL_START_TIME);
        var cre = await CreateLocalJobAsync(createJobData);
        // A job reported as already finished or cancelled is archived right after creation, with
        // no consumption figures.
        if (cre.IsOk() && cre.Payload != null &&  (jobData.JobState == JobState.Finished || jobData.JobState == JobState.Cancelled))
        {
            var archieve = new PushToArchieveData(cre.Payload, UNKNOWN_ACTUAL_END_TIME, 
                CalcEndStatus(jobData.JobState), Enumerable.Empty<CalculatedMaterialConsumption>());
            await PushToArchieveAsync(archieve);
        }
    }

    /// <summary>
    /// Exposes the names of the protected members as strings; each property returns its own name,
    /// which matches the member it is named after.
    /// </summary>
    public static class PrivateNames
    {
        public static string ReorderJobsAsync => nameof(ReorderJobsAsync);
        public static string CalcEndStatus => nameof(CalcEndStatus);
        public static string CalcJobState => nameof(CalcJobState);
        public static string ChangeOrder => nameof(ChangeOrder);
        public static string CreateStatByArchieve => nameof(CreateStatByArchieve);
    }
}
