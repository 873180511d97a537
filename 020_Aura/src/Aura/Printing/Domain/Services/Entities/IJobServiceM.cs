/*
 * Declares the contract for managing print jobs. It covers creating remote or local jobs; changing
 * a job's owner, printer, queue order or state; recording per-printer start and progress reports;
 * moving a job through start, pause, resume, cancel and finish; archiving it; and syncing it from
 * printer-side data. Most editing calls return a RequestResult that wraps the affected job or
 * jobs, while the lifecycle and progress calls return a bare Task.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface IJobServiceM
{
    Task<RequestResult<Job>> CreateRemoteJobAsync(CreateRemoteJobData data);
    Task<RequestResult<Job>> CreateLocalJobAsync(CreateLocalJobData data);
    Task<RequestResult<IEnumerable<Job>>> UpdateOwnerAsync(UpdateJobsUserData data);
    Task UpdateJobInvokedAsync(Guid jobId);
    Task<RequestResult<Job>> UpdateMainDataAsync(Guid jobId, Guid printerId);
    Task<RequestResult<Job>> UpdateOrderAsync(Guid jobId, int newOrder);
    Task UpdateRemoteJobStartAsync(UpdateJobStartData data);
    /// <summary>
    /// The only synchronous member. Unlike UpdateJobInvokedAsync, it is keyed by a printer id
    /// rather than a job id.
    /// </summary>
    void UpdateJobInvoked(Guid printerId, bool jobInvoked);
    Task UpdateProgressAsync(Guid printerId, double progress, Guid jobId);
    Task UpdateStartProgressAsync(Guid printerId, double progress, Guid jobId);
    Task<RequestResult<Job>> UpdateJobStateAsync(Guid jobId, JobState jobState);
    Task<RequestResult<Job>> DeleteAsync(Job job);
    Task<RequestResult<IEnumerable<Job>>> DeleteNoReorderAsync(IEnumerable<Job> jobs);

    Task StartAsync(Job job, Source source, string codePath);
    Task<JobArchieve> PushToArchieveAsync(PushToArchieveData data);
    Task ResumeJobAsync(Guid jobId, Guid printerId);
    Task PauseJobAsync(Guid jobId, Guid printerId);
    /// <summary>
    /// Cancel and finish take identical arguments, including separate plastic and fiber consumption
    /// lists.
    /// </summary>
    Task CancelJobAsync(
        Guid jobId,
        Guid printerId,
        string filename,
        List<double> plasticMConsumptions,
        List<double> fiberMConsumptions);
    Task FinishJobAsync(
        Guid jobId,
        Guid printerId,
        string filename,
        List<double> plasticMConsumptions,
        List<double> fiberMConsumptions);

    Task SyncJob(Guid printerId, SyncJobData jobData);
}
