/*
 * Declares the notification contract the printing domain calls when printers, jobs, job archives,
 * sources, source groups and several statistics records are added, changed or removed. Each member
 * returns a Task so callers can await it, and the contract sets no order among calls. Most members
 * take the whole entity. The error-count and last-error members take only ids and the new value,
 * so a caller needs no loaded entity to use them.
 */
using Aura.API.Contract;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Hub;

public interface IPrintingHubService
{


    Task OnAddPrinter(Printer printer);
    Task OnDeletePrinter(Printer printer);
    Task OnUpdatePrinter(Printer printer);
    Task OnUpdatePrinterStatus(Printer printer, PrinterState state);
    /// <summary>
    /// Takes ids rather than a Printer, so the company id must be passed explicitly with the
    /// printer id.
    /// </summary>
    Task OnUpdatePrinterErrorCount(Guid companyId, Guid printerId, int count);
    Task OnUpdatePrinterLastError(Guid companyId, Guid printerId, string error);
    Task OnUpdatePrinterLastArchive(Printer printer, Guid archiveId);
    Task OnUpdatePrinterCurrentJob(Printer printer, Guid jobId);


    Task OnAddJob(Job job);
    Task OnDeleteJob(Job job);
    Task OnUpdateJob(Job job);
    Task OnUpdateJobState(Job job, JobState state);
    Task OnUpdateProgress(Job job, double progress);
    /// <summary>
    /// Kept apart from OnUpdateProgress: it carries the start-file transfer progress of the job,
    /// not its print progress, both as doubles.
    /// </summary>
    Task OnUpdateJobStartFileTransferProgress(Job job, double progress);

    Task OnUpdateJobStartTime(Job job);
    Task OnUpdateJobInvoked(Job job);
    Task OnUpdateJobErrorCount(Guid companyId, Guid printerId, Guid jobId, int count);
    Task OnUpdateJobLastError(Guid companyId, Guid printerId, Guid jobId, string error);

    Task OnAddJobArchieve(JobArchieve jobArchieve);

    Task OnAddJobSource(Source source);
    /// <summary>
    /// Like the second OnUpdateSource overload, it takes a set of printer ids besides the source;
    /// the caller decides which ids to pass.
    /// </summary>
    Task OnDeleteSource(Source source, IEnumerable<Guid> printerIds);
    Task OnUpdateSource(Source source);
    Task OnUpdateSource(Source source, IEnumerable<Guid> printerIds);

    Task OnAddSourceGroup(SourceGroup sourceGroup);
    Task OnDeleteSourceGroup(SourceGroup sourceGroup);
    Task OnUpdateSourceGroup(SourceGroup sourceGroup);


    /// <summary>
    /// User, printer and per-printer material statistics events carry the company id as a separate
    /// argument, while company-level statistics events take only the stat.
    /// </summary>
    Task OnUserStatCreate(UserStat userStat, Guid companyId);
    Task OnUserStatUpdate(UserStat userStat, Guid companyId);
    Task OnUserStatDelete(UserStat userStat, Guid companyId);

    Task OnCompanyStatCreate(CompanyStat companyStat);
    Task OnCompanyStatUpdate(CompanyStat companyStat);
    Task OnCompanyStatDelete(CompanyStat companyStat);

    Task OnPrinterStatCreate(PrinterStat printerStat, Guid companyId);
    Task OnPrinterStatUpdate(PrinterStat printerStat, Guid companyId);
    Task OnPrinterStatDelete(PrinterStat printerStat, Guid companyId);

    Task OnMaterialConsumptionCompanyStatCreate(MaterialConsumptionCompanyStat stat);
    Task OnMaterialConsumptionCompanyStatUpdate(MaterialConsumptionCompanyStat stat);
    Task OnMaterialConsumptionCompanyStatDelete(MaterialConsumptionCompanyStat stat);

    Task OnMaterialConsumptionPrinterStatCreate(MaterialConsumptionPrinterStat stat,Guid companyId);
    Task OnMaterialConsumptionPrinterStatUpdate(MaterialConsumptionPrinterStat stat, Guid companyId);
    Task OnMaterialConsumptionPrinterStatDelete(MaterialConsumptionPrinterStat stat, Guid companyId);

    Task OnTotalPrintTimeByWeekDayCompanyStatCreate(TotalPrintTimeByWeekDayCompanyStat stat);
    Task OnTotalPrintTimeByWeekDayCompanyStatUpdate(TotalPrintTimeByWeekDayCompanyStat stat);
    Task OnTotalPrintTimeByWeekDayCompanyStatDelete(TotalPrintTimeByWeekDayCompanyStat stat);
}
