/*
 * Keeps printers in the store and broadcasts each change. Create, update and delete go to the
 * printer repository first and return its result unchanged. Only on success are the in-memory
 * printer state, the hub service and the bus service told, so a failed write leaves them
 * untouched. Sync runs the other way: SyncAllPrintersAsync starts one SyncPrinterAsync per printer
 * held in memory. Each one pulls current data over the bus and feeds it through the job service
 * and this class's own error, status and last-archive updates. A statistics row is created with
 * each printer and removed after it.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Hub;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities
{
    public class PrinterServiceM : IPrinterServiceM
    {
        private readonly IJobRepository _jobRepository;
        private readonly IJobArchieveRepository _jobArchieveRepository;
        private readonly IPrinterRepository _printerRepository;
        private readonly ICancellationService _cancellationService;
        private readonly IPrintingBusServiceOutput _printingBusService;
        private readonly IPrintingHubService _hubService;
        private readonly IPrinterInMemoryService _printerInMemoryService;
        private readonly IJobServiceM _jobService;
        private readonly IJobArchieveServiceM _jobArchieveService;
        private readonly IPrinterStatServiceM _printerStatService;
        private readonly IPrinterStatRepository _printerStatRepository;

        /// <summary>
        /// Read from the cancellation service on every access, not captured at construction, so
        /// each repository call gets whatever token that service holds at that moment.
        /// </summary>
        private CancellationToken CancellationToken => _cancellationService.CancellationToken;

        public PrinterServiceM(
            IJobRepository jobRepository,
            IJobArchieveRepository jobArchieveRepository,
            IPrinterRepository printerRepository,
            ICancellationService cancellationService,
            IPrintingBusServiceOutput printingBusService,
            IPrintingHubService hubService,
            IPrinterInMemoryService printerInMemoryService,
            IJobServiceM jobService,
            IJobArchieveServiceM jobArchieveService,
            IPrinterStatServiceM printerStatService,
            IPrinterStatRepository printerStatRepository
        )
        {
            _jobRepository = jobRepository;
            _jobArchieveRepository = jobArchieveRepository;
            _printerRepository = printerRepository;
            _cancellationService = cancellationService;
            _printingBusService = printingBusService;
            _hubService = hubService;
            _printerInMemoryService = printerInMemoryService;
            _jobService = jobService;
            _jobArchieveService = jobArchieveService;
            _printerStatService = printerStatService;
            _printerStatRepository = printerStatRepository;
        }

        public virtual async Task<RequestResult<Printer>> CreateAsync(CreatePrinterData data)
        {
            // The repository result is returned as is on both failure and success, so callers see
            // its status and payload directly.
            var res = await _printerRepository.CreateAsync(data.CompanyId, data.UserId, data.PrinterModelId, data.Name, data.Description, CancellationToken);

            if (!res.IsOk() || res.Payload == null)
            {
                return res;
            }

            // Follow-up steps run only after a confirmed insert with a payload. The statistics row
            // takes the stored printer's Id and CreationDate, not values from the request.
            _printerInMemoryService.AddNewItem(res.Payload.Id);
            _hubService.OnAddPrinter(res.Payload);
            _printingBusService.OnCreatePrinterAsync(res.Payload);

            await _printerStatService.CreateAsync(res.Payload.Id, data.CompanyId, res.Payload.CreationDate);

            return res;
        }

        public virtual async Task<RequestResult<IEnumerable<Printer>>> UpdateOwnerAsync(UpdatePrintersUserData data)
        {
            // Printers are changed in place before saving, so the caller's objects carry NewUserId
            // even if the repository update then fails. Saving goes through the list overload.
            foreach (var printer in data.Printers)
            {
                printer.UserId = data.NewUserId;
            }

            return await UpdateAsync(data.Printers);
        }

        public virtual async Task<RequestResult<Printer>> UpdateHardAsync(UpdarePrinterHardData data)
        {
            data.Printer.FirmwareVersion = data.FirmwareVersion;
            data.Printer.FirmwareType = data.FirmwareType;
            data.Printer.HardwareVersion = data.HardwareVersion;

            return await UpdateAsync(data.Printer);
        }

        public virtual async Task<RequestResult<Printer>> UpdateNamingAsync(UpdatePrinterNamingData data)
        {
            // A null NewName keeps the current name and a null NewPrinterModelId keeps the current
            // model. Description is overwritten every time, so a null NewDescription clears it.
            if (data.NewName != null)
            {
                data.Printer.Name = data.NewName;
            }

            data.Printer.Description = data.NewDescription;

            if (data.NewPrinterModelId.HasValue)
            {
                data.Printer.PrinterModelId = data.NewPrinterModelId.Value;
            }

            return await UpdateAsync(data.Printer);
        }

        public virtual async Task UpdateStatusAsync(Guid printerId, PrinterState state)
        {
            // Reading the printer confirms it exists and supplies the entity the hub call needs.
            // An unknown id or a failed read returns silently with nothing changed.
            var printerRes = await _printerRepository.ReadByIdAsync(printerId, CancellationToken);

            if (!printerRes.IsOk() || printerRes.Payload == null)
            {
                return;
            }

            _printerInMemoryService.UpdateStatus(printerId, state);
            _hubService.OnUpdatePrinterStatus(printerRes.Payload, state);
        }

        public virtual async Task UpdateErrorsAsync(Guid printerId, PrinterErrorDataResponse data)
        {
            var res = await _printerRepository.ReadByIdAsync(printerId, CancellationToken);

            if (!res.IsOk() || res.Payload == null)
            {
                return;
            }

            // data.LastError may be null. The hub then gets a null message, while the error count
            // is still sent.
            _printerInMemoryService.UpdateErrors(printerId, data.Count, data.LastError);
            _hubService.OnUpdatePrinterErrorCount(res.Payload.CompanyId, printerId, data.Count);
            _hubService.OnUpdatePrinterLastError(res.Payload.CompanyId, printerId, data.LastError?.Message);
        }

        public virtual async Task UpdateLastJobArchiveAsync(Guid printerId)
        {
            var printerRes = await _printerRepository.ReadByIdAsync(printerId, CancellationToken);

            if (!printerRes.IsOk() || printerRes.Payload == null)
            {
                return;
            }

            // When the printer has no archived job yet, the read gives null, and neither the
            // in-memory state nor the hub is touched.
            var archive = await _jobArchieveRepository.ReadLastByPrinterIdAsync(printerRes.Payload.Id);

            if (archive != null)
            {
                _printerInMemoryService.UpdateLastArchive(printerId, archive);
                _hubService.OnUpdatePrinterLastArchive(printerRes.Payload, archive.Id);
            }
        }

        public async Task ErrorsReceived(Guid companyId, IEnumerable<PrinterErrorAnswer> errors)
        {
            // Errors are handled per printer. A group is skipped when its printer is not in memory
            // or when it holds no error of type Printer. For example, a batch with printer A (one
            // Printer and one Job error) and printer B (only Job errors) records one error for A
            // and sends A's counts, while B gets nothing.
            foreach (var aPrinter in errors.GroupBy(a => a.PrinterId))
            {
                var aPrinterId = aPrinter.Key;
                var printerData = _printerInMemoryService.Read(aPrinterId);

                if (printerData != null)
                {
                    if (aPrinter.Any(a => a.Type == ErrorType.Printer))
                    {
                        foreach (var error in aPrinter)
                        {
                            if (error.Type == ErrorType.Printer)
                            {
                                _printerInMemoryService.OnErrorReceived(aPrinterId, error.Id, error.Message);
                            }
                        }

                        // Job counts are read from printerData after OnErrorReceived has run for
                        // every Printer-type error in the group. The printer's own count and last
                        // error are sent after them.
                        if (printerData.Job != null)
                        {
                            _hubService.OnUpdateJobErrorCount(companyId, aPrinterId, printerData.Job.Id, printerData.Job.ErrorCount);

                            if (printerData.Job.LastError != null)
                            {
                                _hubService.OnUpdateJobLastError(companyId, aPrinterId, printerData.Job.Id, printerData.Job.LastError.Message);
                            }
                        }

                        _hubService.OnUpdatePrinterErrorCount(companyId, aPrinterId, printerData.ErrorCount);
                        _hubService.OnUpdatePrinterLastError(companyId, aPrinterId, printerData.LastError.Message);
                    }
                }
            }
        }

        public virtual async Task<RequestResult<Printer>> UpdateAsync(Printer printer)
        {
            var res = await _printerRepository.UpdateAsync(printer, CancellationToken);

            if (!res.IsOk() || res.Payload == null)
            {
                return res;
            }

            // The bus and the hub get the printer object that was passed in, not the repository
            // payload.
            _printingBusService.OnUpdatePrinterAsync(printer);
            _hubService.OnUpdatePrinter(printer);

            return res;
        }

        /// <summary>
        /// Unlike the single-printer overload, this never notifies the hub.
        /// </summary>
        public virtual async Task<RequestResult<IEnumerable<Printer>>> UpdateAsync(IEnumerable<Printer> printers)
        {
            // Materialised once so the repository call and the notification loop use the same
            // sequence of printers.
            var lstPrinters = printers.ToList();
            var res = await _printerRepository.UpdateAsync(lstPrinters, CancellationToken);

            // Unlike the single-printer overload, a successful result with a null payload still
            // goes on to notify the bus.
            if (!res.IsOk())
            {
                return res;
            }

            foreach (var printer in lstPrinters)
            {
                _printingBusService.OnUpdatePrinterAsync(printer);
            }

            return res;
        }

        public virtual async Task<RequestResult<Printer>> DeleteAsync(Guid printerId)
        {
            // Jobs and archived jobs for the printer are deleted before the printer itself. Each
            // is deleted only when its read succeeds and returns at least one item.
            var jobRes = await _jobRepository.ReadByPrinterIdAsync(printerId, default, false, CancellationToken);

            if (jobRes.IsOk() && jobRes.Payload != null && jobRes.Payload.Any())
            {
                await _jobService.DeleteNoReorderAsync(jobRes.Payload);
            }

            var jobArchieveRes = await _jobArchieveRepository.ReadByPrinterIdAsync(printerId);

            if (jobArchieveRes.IsOk() && jobArchieveRes.Payload != null && jobArchieveRes.Payload.Any())
            {
                await _jobArchieveService.DeleteAsync(jobArchieveRes.Payload);
            }

            // If this delete fails or returns no payload, the result is returned here. The
            // in-memory entry, the notifications and the statistics row then stay as they are,
            // while the jobs and archives from the steps above are already deleted.
            var res = await _printerRepository.DeleteAsync(printerId, CancellationToken);

            if (!res.IsOk() || res.Payload == null)
            {
                return res;
            }

            _printerInMemoryService.DeleteItem(res.Payload.Id);
            _hubService.OnDeletePrinter(res.Payload);
            _printingBusService.OnDeletePrinterAsync(res.Payload);

            // The statistics row is looked up by printer id and deleted by its own id, after the
            // printer is gone.
            var deleteStatRes = await _printerStatRepository.ReadByPrinterIdAsync(printerId);

            if (deleteStatRes.IsOk() && deleteStatRes.Payload != null)
            {
                await _printerStatService.DeleteAsync(deleteStatRes.Payload.Id);
            }

            return res;
        }

        public virtual async Task<RequestResult<Printer>> ReadByIdAsync(Guid printerId)
        {
            return await _printerRepository.ReadByIdAsync(printerId, CancellationToken);
        }

        public virtual async Task<RequestResult<IEnumerable<Printer>>> ReadExceptsAsync(Guid[] ids)
        {
            return await _printerRepository.ReadExceptsAsync(ids, CancellationToken);
        }

        public virtual async Task<RequestResult<IEnumerable<Guid>>> ReadExcessAsync(Guid[] ids)
        {
            return await _printerRepository.ReadExcessAsync(ids, CancellationToken);
        }

        public virtual async Task<(List<Printer>, List<Guid>)> GetNewOldAsync(Guid[] exists)
        {
            // Both reads use the same id array. A failed, null or empty result becomes an empty
            // list, so neither list in the returned tuple is null.
            var excepts = await ReadExceptsAsync(exists);
            var excess = await ReadExcessAsync(exists);

            var newPrinters = new List<Printer>();
            var oldPrinters = new List<Guid>();

            if (excepts.IsOk() && excepts.Payload != null && excepts.Payload.Any())
            {
                newPrinters = excepts.Payload.ToList();
            }

            if (excess.IsOk() && excess.Payload != null && excess.Payload.Any())
            {
                oldPrinters = excess.Payload.ToList();
            }

            return (newPrinters, oldPrinters);
        }

        public async Task SyncAllPrintersAsync()
        {
            // Item1 of each in-memory entry is the printer id.
            var printerIds = _printerInMemoryService.ReadAll().Select(a => a.Item1);
            var tasks = new List<Task>();

            foreach (var printerId in printerIds)
            {
                // Each printer syncs on its own thread-pool task. Its exceptions are caught and
                // written to the console, so one failing printer does not fault the others or
                // Task.WhenAll. If the token is already cancelled, Task.Run yields a cancelled
                // task and WhenAll throws.
                var job = Task.Run(async () =>
                {
                    try
                    {
                        await SyncPrinterAsync(printerId);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine($"Printer service status update failed: {e.Message}");
                    }
                }, CancellationToken);

                tasks.Add(job);
            }

            await Task.WhenAll(tasks.ToArray());
        }

        public virtual async Task SyncPrinterAsync(Guid printerId)
        {
            // Runs first, before the bus round trip, so it happens even when the printer turns out
            // to be disconnected or has no status.
            _jobService.UpdateJobInvoked(printerId, false);
            var response = await _printingBusService.GetPrinterDataAsync(printerId);

            // With no status or a Disconnected status, the job, errors, status and last archive
            // are left as they were. The cached status is not set to Disconnected by this path.
            if (!response.PrinterStatus.HasValue || response.PrinterStatus == PrinterState.Disconnected)
            {
                return;
            }

            // A response without a job is passed to SyncJob as null jobData.
            var jobData = response.Job == null ? null : new SyncJobData(response.Job.Id, response.Job.Filename, response.Job.JobState, response.Job.Progress, response.Job.PausedTime);
            await _jobService.SyncJob(response.PrinterId, jobData);

            var errorsResponse = await _printingBusService.GetPrinterErrorDataAsync(printerId);
            await UpdateErrorsAsync(errorsResponse.PrinterId, errorsResponse);

            // Status is updated after the job and the errors, and the last archive is read last.
            await UpdateStatusAsync(response.PrinterId, response.PrinterStatus.Value);
            await UpdateLastJobArchiveAsync(response.PrinterId);
        }
    }
}
