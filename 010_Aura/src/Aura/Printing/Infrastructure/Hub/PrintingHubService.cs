/*
 * Pushes printing-domain changes to connected SignalR clients and manages which company-scoped
 * groups a caller belongs to. Group methods read the caller's "Company" claim, turn it into a Guid
 * and pass a group name built by HubData to the base class's group helpers. Each On… method either
 * maps a domain entity through its injected mapper or builds a small response record. It then
 * awaits one typed client call per target group through HubContext. Sends are awaited one after
 * another, so a later group is only notified once the earlier send has completed without throwing.
 * No state is kept here apart from the mappers and what the base class holds.
 */
using Aura.Monolith.API.Contract.HubClients;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Mappers;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.SignalR;
using System.Security.Claims;

namespace Aura.Printing.Infrastructure.Hub;
    /// <summary>
    /// Hub-facing notifier for printers, jobs, sources, source groups and the statistics entities;
    /// the hub context and connection storage are owned by BaseHubService and reached through
    /// HubContext and the base group helpers.
    /// </summary>
    public class PrintingHubService : BaseHubService<PrintingHub, IPrintingHubClient>, IPrintingHubService
    {
        /// <summary>
        /// Each mapper turns one domain entity type into the contract response sent to clients; the
        /// events that carry only ids or a single value build their response records directly and
        /// use no mapper.
        /// </summary>
        private readonly IPrinterMapper _printerMapper;
        private readonly IJobMapper _jobMapper;
        private readonly IJobArchieveMapper _jobArchieveMapper;
        private readonly ISourceMapper _sourceMapper;
        private readonly ISourceGroupMapper _sourceGroupMapper;
        private readonly IUserStatMapper _userStatMapper;
        private readonly ICompanyStatMapper _companyStatMapper;
        private readonly IPrinterStatMapper _printerStatMapper;
        private readonly IMaterialConsumptionCompanyStatMapper _materialConsumptionCompanyStatMapper;
        private readonly IMaterialConsumptionPrinterStatMapper _materialConsumptionPrinterStatMapper;
        private readonly ITotalPrintTimeByWeekDayCompanyStatMapper _totalPrintTimeByWeekDayCompanyStatMapper;

        /// <summary>
        /// The hub context and the printing connection storage go to the base class; the eleven
        /// mappers are stored only for the On… methods below.
        /// </summary>
        public PrintingHubService(
            IHubContext<PrintingHub, IPrintingHubClient> hubContext,

            IPrinterMapper printerMapper,
            IJobMapper jobMapper,
            IJobArchieveMapper jobArchieveMapper,

            ISourceMapper sourceMapper,
            ISourceGroupMapper sourceGroupMapper,

            IUserStatMapper userStatMapper,
            ICompanyStatMapper companyStatMapper,
            IPrinterStatMapper printerStatMapper,

            IMaterialConsumptionCompanyStatMapper materialConsumptionCompanyStatMapper,
            IMaterialConsumptionPrinterStatMapper materialConsumptionPrinterStatMapper,

            ITotalPrintTimeByWeekDayCompanyStatMapper totalPrintTimeByWeekDayCompanyStatMapper,

            PrintingHubConnectionStorage hubConnectionStorage) :
            base(hubContext, hubConnectionStorage)
        {
            // Plain assignments with no null checks, so a missing registration only surfaces when
            // the matching On… method calls Map.
            _printerMapper = printerMapper;
            _jobMapper = jobMapper;
            _jobArchieveMapper = jobArchieveMapper;
            _sourceMapper = sourceMapper;
            _sourceGroupMapper = sourceGroupMapper;
            _userStatMapper = userStatMapper;
            _companyStatMapper = companyStatMapper;
            _printerStatMapper = printerStatMapper;
            _materialConsumptionCompanyStatMapper = materialConsumptionCompanyStatMapper;
            _materialConsumptionPrinterStatMapper = materialConsumptionPrinterStatMapper;
            _totalPrintTimeByWeekDayCompanyStatMapper = totalPrintTimeByWeekDayCompanyStatMapper;
        }

        #region Groups
        /// <summary>
        /// Joins the caller to its own company's statistics group; the company always comes from
        /// the caller's claims, never from a parameter, so a client can only join its own company's
        /// group.
        /// </summary>
        public async Task AddToCompanyStatGroup(HubCallerContext context)
        {
            // A null User or an absent "Company" claim makes the method return without joining
            // anything and without reporting an error.
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                // new Guid(string) throws FormatException when the claim value is not a valid
                // GUID, so a malformed claim fails the hub call instead of being skipped.
                var companyId = new Guid(companyClaim.Value);
                // The group name must come from the same HubData helper the company-stat senders
                // below use, or joined clients would never receive those messages.
                await base.AddToGroup(context, HubData.GetCompanyStatGroupName(companyId));
            }
        }

        /// <summary>
        /// Mirror of AddToCompanyStatGroup; it builds the same name from the same claim, so it
        /// leaves only the group that method joined.
        /// </summary>
        public async Task DeleteFromCompanyStatGroup(HubCallerContext context)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.DeleteFromGroup(context, HubData.GetCompanyStatGroupName(companyId));
            }
        }

        /// <summary>
        /// Joins the company printers group, which receives printer create, update, delete, status,
        /// error and archive events from the Printers region.
        /// </summary>
        public async Task AddToCompanyPrintersGroup(HubCallerContext context)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.AddToGroup(context, HubData.GetPrintersGroupName(companyId));
            }
        }

        /// <summary>
        /// Leaves the company printers group; like every group method here it silently does nothing
        /// when the claim is missing.
        /// </summary>
        public async Task DeleteFromCompanyPrintersGroup(HubCallerContext context)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.DeleteFromGroup(context, HubData.GetPrintersGroupName(companyId));
            }
        }

        /// <summary>
        /// Joins the company job-sources group, the target of source and source-group create,
        /// update and delete messages.
        /// </summary>
        public async Task AddToCompanyJobSourcesGroup(HubCallerContext context)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.AddToGroup(context, HubData.GetJobSourcesGroupName(companyId));
            }
        }

        public async Task DeleteFromCompanyJobSourcesGroup(HubCallerContext context)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.DeleteFromGroup(context, HubData.GetJobSourcesGroupName(companyId));
            }
        }

        /// <summary>
        /// Joins the company-wide jobs group; besides job events it also receives printer delete,
        /// update and status changes.
        /// </summary>
        public async Task AddToCompanyJobsGroup(HubCallerContext context)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.AddToGroup(context, HubData.GetJobsGroupName(companyId));
            }
        }

        public async Task DeleteFromCompanyJobsGroup(HubCallerContext context)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.DeleteFromGroup(context, HubData.GetJobsGroupName(companyId));
            }
        }

        /// <summary>
        /// Joins the jobs group for one printer; the name combines the claim's company with
        /// idPrinter, so the same printer id under another company maps to a different group.
        /// </summary>
        public async Task AddToCompanyPrinterJobsGroup(HubCallerContext context, Guid idPrinter)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.AddToGroup(context, HubData.GetPrinterJobsGroupName(companyId, idPrinter));
            }
        }

        /// <summary>
        /// Leaves the per-printer jobs group; idPrinter must match the value used when joining, or
        /// a different name is built and the caller stays in the original group.
        /// </summary>
        public async Task DeleteFromCompanyPrinterJobsGroup(HubCallerContext context, Guid idPrinter)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.DeleteFromGroup(context, HubData.GetPrinterJobsGroupName(companyId, idPrinter));
            }
        }

        /// <summary>
        /// Joins a per-user group keyed by the claim's company and the given userId; userId is
        /// taken as passed and is not compared with the caller's own identity here.
        /// </summary>
        public async Task AddToUsersGroup(HubCallerContext context, Guid userId)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.AddToGroup(context, HubData.GetUserGroupName(companyId, userId));
            }
        }

        /// <summary>
        /// Leaves the per-user group built from the same company claim and userId.
        /// </summary>
        public async Task DeleteFromUsersGroup(HubCallerContext context, Guid userId)
        {
            var companyClaim = context.User?.FindFirst("Company");
            if (companyClaim != null)
            {
                var companyId = new Guid(companyClaim.Value);
                await base.DeleteFromGroup(context, HubData.GetUserGroupName(companyId, userId));
            }
        }

        #endregion

        #region Printers
        /// <summary>
        /// Sends the fully mapped printer only to the company printers group; the jobs groups are
        /// not told about new printers.
        /// </summary>
        public async Task OnAddPrinter(Printer printer)
        {
            var response = _printerMapper.Map(printer);
            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(printer.CompanyId))
                .ReceiveCreatePrinter(response);
        }

        /// <summary>
        /// Notifies both company groups and then empties the deleted printer's jobs group, so
        /// clients that joined it stop receiving messages for it.
        /// </summary>
        public async Task OnDeletePrinter(Printer printer)
        {
            // Only the id is sent, since clients just need to know which printer to drop.
            var response = new ResponsePrinterId(printer.Id);

            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(printer.CompanyId))
                .ReceiveDeletePrinter(response);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(printer.CompanyId))
                .ReceiveDeletePrinter(response);

            // Runs after both sends, so the printers and jobs groups are notified before the
            // printer-jobs group is emptied; that group itself is sent no delete message.
            await DeleteAllContextsFromGroup(HubData.GetPrinterJobsGroupName(printer.CompanyId, printer.Id));
        }

        /// <summary>
        /// The same mapped printer goes to the printers group and the company jobs group, so a
        /// client in both receives two ReceiveUpdatePrinter calls.
        /// </summary>
        public async Task OnUpdatePrinter(Printer printer)
        {
            var response = _printerMapper.Map(printer);

            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(printer.CompanyId))
                .ReceiveUpdatePrinter(response);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(printer.CompanyId))
                .ReceiveUpdatePrinter(response);
        }

        /// <summary>
        /// Sends only the id and new state instead of a full mapping, to the same two company
        /// groups as a printer update.
        /// </summary>
        public async Task OnUpdatePrinterStatus(Printer printer, API.Contract.PrinterState state)
        {
            var response = new ResponsePrinterStatus(printer.Id, state);

            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(printer.CompanyId))
                .ReceiveUpdatePrinterStatus(response);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(printer.CompanyId))
                .ReceiveUpdatePrinterStatus(response);
        }

        /// <summary>
        /// Takes ids rather than a Printer, so the caller must pass the printer's real company id
        /// or the message goes to another company's printers group.
        /// </summary>
        public async Task OnUpdatePrinterErrorCount(Guid companyId, Guid printerId, int count)
        {
            var response = new ResponsePrinterUpdateErrorCount(printerId, count);

            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(companyId))
                .ReceiveUpdatePrinterErrorCount(response);
        }

        /// <summary>
        /// Like the error count update, this reaches only the company printers group; the jobs
        /// groups do not receive it.
        /// </summary>
        public async Task OnUpdatePrinterLastError(Guid companyId, Guid printerId, string error)
        {
            var response = new ResponsePrinterUpdateLastError(printerId, error);

            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(companyId))
                .ReceiveUpdatePrinterLastError(response);
        }

        /// <summary>
        /// Tells the printers group which archive record is now the printer's last one, sending
        /// both ids.
        /// </summary>
        public async Task OnUpdatePrinterLastArchive(Printer printer, Guid archiveId)
        {
            var response = new ResponsePrinterUpdateLastArchive(printer.Id, archiveId);

            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(printer.CompanyId))
                .ReceiveUpdatePrinterLastArchive(response);
        }

        /// <summary>
        /// Tells the printers group which job the printer is now running; the jobs groups are not
        /// notified.
        /// </summary>
        public async Task OnUpdatePrinterCurrentJob(Printer printer, Guid jobId)
        {
            var response = new ResponsePrinterUpdateCurrentJob(printer.Id, jobId);

            await HubContext.Clients
                .Group(HubData.GetPrintersGroupName(printer.CompanyId))
                .ReceiveUpdatePrinterCurrentJob(response);
        }
        #endregion

        #region Jobs
        /// <summary>
        /// Every job event below targets two groups: the company jobs group and the jobs group of
        /// job.PrinterId. For company C and printer P, a client in both C's jobs group and the (C,
        /// P) group receives the created job twice.
        /// </summary>
        public async Task OnAddJob(Job job)
        {
            var response = _jobMapper.Map(job);

            // Company-wide send first; if it throws, the per-printer send is never attempted.
            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveCreateJob(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveCreateJob(response);
        }

        /// <summary>
        /// Sends the whole mapped job on delete, unlike printer delete, which sends only the id.
        /// </summary>
        public async Task OnDeleteJob(Job job)
        {
            var response = _jobMapper.Map(job);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveDeleteJob(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveDeleteJob(response);
        }

        /// <summary>
        /// Sends the fully mapped job to both job groups so clients can replace their copy.
        /// </summary>
        public async Task OnUpdateJob(Job job)
        {
            var response = _jobMapper.Map(job);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveUpdateJob(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveUpdateJob(response);
        }

        /// <summary>
        /// Sends only the job id and the new state to both job groups.
        /// </summary>
        public async Task OnUpdateJobState(Job job, API.Contract.JobState state)
        {
            var response = new ResponseJobStatus(job.Id, state);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveUpdateJobStatus(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveUpdateJobStatus(response);
        }

        /// <summary>
        /// Sends the job id and progress as a double; the value is passed through without range
        /// checks, so its scale is whatever the caller uses.
        /// </summary>
        public async Task OnUpdateProgress(Job job, double progress)
        {
            var response = new ResponseJobProgress(job.Id, progress);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveUpdateJobProgress(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveUpdateJobProgress(response);
        }

        /// <summary>
        /// This response also carries the printer id, so a client in the company jobs group can
        /// tell which printer the transfer belongs to.
        /// </summary>
        public async Task OnUpdateJobStartFileTransferProgress(Job job, double progress)
        {
            var response = new ResponseJobStartFileTransferProgress(job.Id, job.PrinterId, progress);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveUpdateJobStartFileTransferProgress(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveUpdateJobStartFileTransferProgress(response);
        }

        /// <summary>
        /// Sends the fully mapped job rather than only the start time, so receivers get every
        /// current field of the job.
        /// </summary>
        public async Task OnUpdateJobStartTime(Job job)
        {
            var response = _jobMapper.Map(job);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveUpdateJobStartTime(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveUpdateJobStartTime(response);
        }

        /// <summary>
        /// Sends the job and printer ids so both job groups learn that the job has been invoked.
        /// </summary>
        public async Task OnUpdateJobInvoked(Job job)
        {
            var response = new ResponseJobInvoked(job.Id, job.PrinterId);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(job.CompanyId))
                .ReceiveUpdateJobInvoked(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(job.CompanyId, job.PrinterId))
                .ReceiveUpdateJobInvoked(response);
        }

        /// <summary>
        /// Id-based like the printer error events; companyId and printerId must be the job's own
        /// values or both sends go to the wrong groups.
        /// </summary>
        public async Task OnUpdateJobErrorCount(Guid companyId, Guid printerId, Guid jobId, int count)
        {
            var response = new ResponseJobUpdateErrorCount(jobId, count);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(companyId))
                .ReceiveUpdateJobErrorCount(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(companyId, printerId))
                .ReceiveUpdateJobErrorCount(response);
        }

        /// <summary>
        /// Sends the job id and error text to the company jobs group and to the jobs group of the
        /// given printer.
        /// </summary>
        public async Task OnUpdateJobLastError(Guid companyId, Guid printerId, Guid jobId, string error)
        {
            var response = new ResponseJobUpdateLastError(jobId, error);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(companyId))
                .ReceiveUpdateJobLastError(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(companyId, printerId))
                .ReceiveUpdateJobLastError(response);
        }

        /// <summary>
        /// Archive records go to the same two job groups as live jobs, keyed by the archive's own
        /// company and printer ids.
        /// </summary>
        public async Task OnAddJobArchieve(JobArchieve jobArchieve)
        {
            var response = _jobArchieveMapper.Map(jobArchieve);

            await HubContext.Clients
                .Group(HubData.GetJobsGroupName(jobArchieve.CompanyId))
                .ReceiveCreateJobArchieve(response);

            await HubContext.Clients
                .Group(HubData.GetPrinterJobsGroupName(jobArchieve.CompanyId, jobArchieve.PrinterId))
                .ReceiveCreateJobArchieve(response);
        }
        #endregion

        #region Sources

        /// <summary>
        /// Source events go only to the company job-sources group, keyed by source.CompanyId.
        /// </summary>
        public async Task OnAddJobSource(Source source)
        {
            var response = _sourceMapper.Map(source);

            await HubContext.Clients
                .Group(HubData.GetJobSourcesGroupName(source.CompanyId))
                .ReceiveCreateSource(response);
        }

        /// <summary>
        /// Notifies the job-sources group and then empties the jobs group of each printer in
        /// printerIds; a null list skips the group clean-up.
        /// </summary>
        public async Task OnDeleteSource(Source source, IEnumerable<Guid>? printerIds)
        {
            // The full mapped source is sent on delete, not only its id.
            var response = _sourceMapper.Map(source);

            await HubContext.Clients
                .Group(HubData.GetJobSourcesGroupName(source.CompanyId))
                .ReceiveDeleteSource(response);

            // Only null is checked; an empty sequence still reaches Task.WhenAll, which finishes
            // at once with nothing to do.
            if(printerIds != null)
            {
                // All group removals start together and are awaited as one; ToList starts every
                // DeleteAllContextsFromGroup call before awaiting, and if any fails WhenAll faults
                // after all of them have finished.
                await Task.WhenAll(printerIds
                .Select(printerId => base.DeleteAllContextsFromGroup(HubData.GetPrinterJobsGroupName(source.CompanyId, printerId)))
                .ToList());
            }
        }

        /// <summary>
        /// Notifies only the company job-sources group; the overload with printerIds below targets
        /// the per-printer jobs groups instead.
        /// </summary>
        public async Task OnUpdateSource(Source source)
        {
            var response = _sourceMapper.Map(source);

            await HubContext.Clients
                .Group(HubData.GetJobSourcesGroupName(source.CompanyId))
                .ReceiveUpdateSource(response);
        }

        /// <summary>
        /// Sends the update only to the jobs group of each listed printer and not to the
        /// job-sources group, so callers needing both must call both overloads.
        /// </summary>
        public async Task OnUpdateSource(Source source, IEnumerable<Guid>? printerIds)
        {
            var response = _sourceMapper.Map(source);

            // Null and empty are both skipped; Any reads the sequence once and Select reads it
            // again, so a lazily built sequence is produced twice.
            if (printerIds != null && printerIds.Any())
            {
                // All per-printer sends run at the same time through WhenAll, so their order of
                // arrival between groups is not fixed, unlike the awaited sends elsewhere in this
                // class.
                await Task.WhenAll(printerIds
                .Select(printerId => HubContext.Clients
                    .Group(HubData.GetPrinterJobsGroupName(source.CompanyId, printerId))
                    .ReceiveUpdateSource(response))
                .ToList());
            }        
        }
        #endregion

        #region Source groups
        /// <summary>
        /// Source-group events share the company job-sources group with source events, keyed by
        /// sourceGroup.CompanyId.
        /// </summary>
        public async Task OnAddSourceGroup(SourceGroup sourceGroup)
        {
            var response = _sourceGroupMapper.Map(sourceGroup);

            await HubContext.Clients
                .Group(HubData.GetJobSourcesGroupName(sourceGroup.CompanyId))
                .ReceiveCreateSourceGroup(response);
        }

        /// <summary>
        /// The full mapped source group is sent on delete; no group membership is changed.
        /// </summary>
        public async Task OnDeleteSourceGroup(SourceGroup sourceGroup)
        {
            var response = _sourceGroupMapper.Map(sourceGroup);

            await HubContext.Clients
                .Group(HubData.GetJobSourcesGroupName(sourceGroup.CompanyId))
                .ReceiveDeleteSourceGroup(response);
        }

        /// <summary>
        /// Sends the mapped source group to the company job-sources group only.
        /// </summary>
        public async Task OnUpdateSourceGroup(SourceGroup sourceGroup)
        {
            var response = _sourceGroupMapper.Map(sourceGroup);

            await HubContext.Clients
                .Group(HubData.GetJobSourcesGroupName(sourceGroup.CompanyId))
                .ReceiveUpdateSourceGroup(response);
        }
        #endregion

        #region UserStats
        /// <summary>
        /// User stats go to the group built from the passed companyId and userStat.UserId, which
        /// matches the name AddToUsersGroup builds only when companyId equals that user's company
        /// claim.
        /// </summary>
        public async Task OnUserStatCreate(UserStat userStat, Guid companyId)
        {
            var response = _userStatMapper.Map(userStat);

            await HubContext.Clients
                .Group(HubData.GetUserGroupName(companyId, userStat.UserId))
                .ReceiveCreateUserStat(response);
        }

        /// <summary>
        /// Same single target group as the create event, with the update client call.
        /// </summary>
        public async Task OnUserStatUpdate(UserStat userStat, Guid companyId)
        {
            var response = _userStatMapper.Map(userStat);

            await HubContext.Clients
                .Group(HubData.GetUserGroupName(companyId, userStat.UserId))
                .ReceiveUpdateUserStat(response);
        }

        /// <summary>
        /// Sends the whole mapped stat on delete so the receiver can find the entry to remove.
        /// </summary>
        public async Task OnUserStatDelete(UserStat userStat, Guid companyId)
        {
            var response = _userStatMapper.Map(userStat);

            await HubContext.Clients
                .Group(HubData.GetUserGroupName(companyId, userStat.UserId))
                .ReceiveDeleteUserStat(response);
        }
        #endregion

        #region CompanyStats
        /// <summary>
        /// Company-level statistics are sent twice: to the company's stat group and to the group
        /// named by GetAuraAdminGroupName, which is not tied to any company.
        /// </summary>
        public async Task OnCompanyStatCreate(CompanyStat companyStat)
        {
            var response = _companyStatMapper.Map(companyStat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(companyStat.CompanyId))
                .ReceiveCreateCompanyStat(response);

            // The admin group receives the stats of every company, so its clients get this message
            // for each company in turn.
            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveCreateCompanyStat(response);
        }

        /// <summary>
        /// Same two targets as the create event: first the company's stat group, then the admin
        /// group.
        /// </summary>
        public async Task OnCompanyStatUpdate(CompanyStat companyStat)
        {
            var response = _companyStatMapper.Map(companyStat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(companyStat.CompanyId))
                .ReceiveUpdateCompanyStat(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveUpdateCompanyStat(response);
        }

        /// <summary>
        /// The admin group is notified only after the company group's send finishes without error.
        /// </summary>
        public async Task OnCompanyStatDelete(CompanyStat companyStat)
        {
            var response = _companyStatMapper.Map(companyStat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(companyStat.CompanyId))
                .ReceiveDeleteCompanyStat(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveDeleteCompanyStat(response);
        }
        #endregion

        #region PrinterStats
        /// <summary>
        /// Printer statistics target a group from GetPrinterInfoGroupName, built from the passed
        /// companyId and the stat's PrinterId; none of the group methods in this class build that
        /// name.
        /// </summary>
        public async Task OnPrinterStatCreate(PrinterStat printerStat, Guid companyId)
        {
            var response = _printerStatMapper.Map(printerStat);

            await HubContext.Clients
                .Group(HubData.GetPrinterInfoGroupName(companyId, printerStat.PrinterId))
                .ReceiveCreatePrinterStat(response);
        }

        /// <summary>
        /// Same per-printer info group as the create event, using the update client call.
        /// </summary>
        public async Task OnPrinterStatUpdate(PrinterStat printerStat, Guid companyId)
        {
            var response = _printerStatMapper.Map(printerStat);

            await HubContext.Clients
                .Group(HubData.GetPrinterInfoGroupName(companyId, printerStat.PrinterId))
                .ReceiveUpdatePrinterStat(response);
        }

        /// <summary>
        /// The companyId argument, not a field of the stat, decides which company's printer group
        /// is addressed.
        /// </summary>
        public async Task OnPrinterStatDelete(PrinterStat printerStat, Guid companyId)
        {
            var response = _printerStatMapper.Map(printerStat);

            await HubContext.Clients
                .Group(HubData.GetPrinterInfoGroupName(companyId, printerStat.PrinterId))
                .ReceiveDeletePrinterStat(response);
        }
        #endregion

        #region MaterialConsumptionCompanyStats
        /// <summary>
        /// Material consumption per company follows the company-stat pattern: the company's stat
        /// group first, then the admin group.
        /// </summary>
        public async Task OnMaterialConsumptionCompanyStatCreate(MaterialConsumptionCompanyStat stat)
        {
            var response = _materialConsumptionCompanyStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(stat.CompanyId))
                .ReceiveMaterialConsumptionCompanyStatCreate(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveMaterialConsumptionCompanyStatCreate(response);
        }

        /// <summary>
        /// Update is sent to the same two groups, in the same order, as the create event.
        /// </summary>
        public async Task OnMaterialConsumptionCompanyStatUpdate(MaterialConsumptionCompanyStat stat)
        {
            var response = _materialConsumptionCompanyStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(stat.CompanyId))
                .ReceiveMaterialConsumptionCompanyStatUpdate(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveMaterialConsumptionCompanyStatUpdate(response);
        }

        /// <summary>
        /// Delete sends the whole mapped stat to the company's stat group and the admin group.
        /// </summary>
        public async Task OnMaterialConsumptionCompanyStatDelete(MaterialConsumptionCompanyStat stat)
        {
            var response = _materialConsumptionCompanyStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(stat.CompanyId))
                .ReceiveMaterialConsumptionCompanyStatDelete(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveMaterialConsumptionCompanyStatDelete(response);
        }

        #endregion

        #region MaterialConsumptionPrinterStat
        /// <summary>
        /// Per-printer material consumption follows the printer-stat pattern and goes only to the
        /// printer info group of companyId and stat.PrinterId.
        /// </summary>
        public async Task OnMaterialConsumptionPrinterStatCreate(MaterialConsumptionPrinterStat stat, Guid companyId)
        {
            var response = _materialConsumptionPrinterStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetPrinterInfoGroupName(companyId, stat.PrinterId))
                .ReceiveMaterialConsumptionPrinterStatCreate(response);
        }

        /// <summary>
        /// Update is sent to the same single per-printer info group as the create event.
        /// </summary>
        public async Task OnMaterialConsumptionPrinterStatUpdate(MaterialConsumptionPrinterStat stat, Guid companyId)
        {
            var response = _materialConsumptionPrinterStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetPrinterInfoGroupName(companyId, stat.PrinterId))
                .ReceiveMaterialConsumptionPrinterStatUpdate(response);
        }

        /// <summary>
        /// The delete message goes to that same per-printer info group, keyed by the passed
        /// companyId.
        /// </summary>
        public async Task OnMaterialConsumptionPrinterStatDelete(MaterialConsumptionPrinterStat stat, Guid companyId)
        {
            var response = _materialConsumptionPrinterStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetPrinterInfoGroupName(companyId, stat.PrinterId))
                .ReceiveMaterialConsumptionPrinterStatDelete(response);
        }

        #endregion

        #region TotalPrintTimeByWeekDayCompanyStats
        /// <summary>
        /// The weekday print-time company stat uses the same two targets as the other company
        /// stats: the company's stat group, then the admin group.
        /// </summary>
        public async Task OnTotalPrintTimeByWeekDayCompanyStatCreate(TotalPrintTimeByWeekDayCompanyStat stat)
        {
            var response = _totalPrintTimeByWeekDayCompanyStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(stat.CompanyId))
                .ReceiveTotalPrintTimeByWeekDayCompanyStatCreate(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveTotalPrintTimeByWeekDayCompanyStatCreate(response);
        }

        /// <summary>
        /// The update reaches the company's stat group first and the admin group only after that
        /// send completes.
        /// </summary>
        public async Task OnTotalPrintTimeByWeekDayCompanyStatUpdate(TotalPrintTimeByWeekDayCompanyStat stat)
        {
            var response = _totalPrintTimeByWeekDayCompanyStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(stat.CompanyId))
                .ReceiveTotalPrintTimeByWeekDayCompanyStatUpdate(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveTotalPrintTimeByWeekDayCompanyStatUpdate(response);
        }

        /// <summary>
        /// The delete is sent to both groups one after another; if the first send throws, the admin
        /// group is not notified.
        /// </summary>
        public async Task OnTotalPrintTimeByWeekDayCompanyStatDelete(TotalPrintTimeByWeekDayCompanyStat stat)
        {
            var response = _totalPrintTimeByWeekDayCompanyStatMapper.Map(stat);

            await HubContext.Clients
                .Group(HubData.GetCompanyStatGroupName(stat.CompanyId))
                .ReceiveTotalPrintTimeByWeekDayCompanyStatDelete(response);

            await HubContext.Clients
                .Group(HubData.GetAuraAdminGroupName())
                .ReceiveTotalPrintTimeByWeekDayCompanyStatDelete(response);
        }
        #endregion
    }
