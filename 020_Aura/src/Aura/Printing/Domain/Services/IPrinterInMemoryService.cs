/*
 * Declares per-printer data keyed by printer id. The receiver methods take printer events such as
 * errors, progress, and job start, pause, resume or cancel. The publisher methods set status,
 * errors and the last archive, add or remove entries, and read one or all entries. Only
 * ReadByProgressAsync is asynchronous.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Services;

public interface IPrinterInMemoryService
{
    #region Receiver
    void OnErrorReceived(Guid printerId, Guid errorId, string message);

    void UpdateJobInvoked(Guid printerId, bool jobInvoked);

    void UpdateProgress(Guid printerId, double progress);

    void OnStartJob(Guid printerId, Guid jobId);

    void OnPauseJob(Guid printerId);

    void OnCancelJob(Guid printerId, Guid? remoteJobId, string? filename);

    void OnResumeJob(Guid printerId);

    #endregion

    #region Publisher

    void UpdateLastArchive(Guid printerId, JobArchieve archive);
    void UpdateJobDelete(Guid printerId);
    void UpdateStatus(Guid printerId, PrinterState state);
    void UpdateErrors(Guid printerId, int count, PrinterErrorAnswer lastError);
    void AddNewItem(Guid printerId);
    void DeleteItem(Guid printerId);
    PrinterData Read(Guid printerId);
    IEnumerable<(Guid printerId, PrinterData data)> ReadAll();

    Task<IEnumerable<Job>> ReadByProgressAsync(SortMode sortMode, Guid userId);

    #endregion
}
