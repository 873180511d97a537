/*
 * Turns printing-domain events into MassTransit messages. Job commands (invoke, start and state
 * change) are sent to specific queues whose addresses come from Queues. Printer lifecycle changes
 * are published to every subscriber of the message type. Printer data and error data are fetched
 * through request/response clients. Each call passes the token the cancellation service currently
 * holds, so cancelling that token aborts any pending sends and requests.
 */
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Entities;
using Aura.Util;
using Aura.Util.Services.Files;
using MassTransit;

namespace Aura.Printing.Domain.Services
{
    public class PrintingBusServiceOutput : IPrintingBusServiceOutput
    {
        private readonly IFileService _fileService;
        private readonly ICancellationService _cancellationService;
        private readonly ISendEndpointProvider _sendEndpointProvider;
        private readonly IRequestClient<GetPrinterData> _printerDataClient;
        private readonly IRequestClient<GetPrinterErrorData> _printerErrorDataClient;
        private readonly IPublishEndpoint _publishEndpoint;

        /// <summary>
        /// The token is read on every access, not cached, so each call uses whatever token the
        /// cancellation service holds at that moment.
        /// </summary>
        private CancellationToken _cancellationToken
        {
            get { return _cancellationService.CancellationToken; }
        }
        
        public PrintingBusServiceOutput(ICancellationService cancellationService, IFileService fileService, ISendEndpointProvider sendEndpointProvider,
            IRequestClient<GetPrinterData> printerDataClient, IPublishEndpoint publishEnddpoint,
            IRequestClient<GetPrinterErrorData> printerErrorDataClient)
        {
            _fileService = fileService;
            _cancellationService = cancellationService;
            _sendEndpointProvider = sendEndpointProvider;
            _printerDataClient = printerDataClient;
            _publishEndpoint = publishEnddpoint;
            _printerErrorDataClient = printerErrorDataClient;
        }

        public async Task InvokeJobAsync(Job job, Source source)
        {
            // Consumptions are grouped by extruder index and keyed by that index's integer value.
            // For example, indexes "0", "0" and "1" yield {0: two items, 1: one item}. int.Parse
            // throws on a non-numeric index. ToDictionary throws if two strings, such as "1" and
            // "01", parse to the same key.
            InvokeJob message = new InvokeJob(job.Id, job.PrinterId, source.CodeFileName)
            {
                Duration = source.PrintDuration,
                Consumptions = source.MaterialConsumptions.GroupBy(a => a.ExtruderIndex).Select(a => new
                {
                    key=int.Parse(a.Key),
                    value= a.Select(b => new ConsumptionData(b.MaterialName, b.Count, b.MaterialType)).ToList()
                }).ToDictionary(a => a.key, a => a.value)
            };

            // The command is sent to one queue rather than published, so only the consumer bound
            // to that queue receives it.
            var providerId = Queues.GetUriMassTransit(Queues.MJobInvokeC);
            var endpoint = await _sendEndpointProvider.GetSendEndpoint(providerId);
            await endpoint.Send(message, _cancellationToken);
        }

        public async Task JobStart(Job job, Source source, string codePath)
        {
            // The whole code file is read into memory and carried inside the message body.
            byte[]? data = await _fileService.ReadAsBytesAsync(codePath, _cancellationToken);
            
            // When the read returns null, no message is sent and the method finishes without
            // reporting it.
            if (data != null)
            {
                var message = new StartJob(job.Id, job.PrinterId, data, source.CodeFileName);
                await (await _sendEndpointProvider
                        .GetSendEndpoint(Queues.GetUriMassTransit(Queues.MJobStartC))).Send(message,
                        _cancellationToken);
            }
        }

        public async Task ChangeJobStateAsync(Job job, API.Contract.JobState jobState)
        {
            // The printer id comes before the job id here, the reverse of the order InvokeJob and
            // StartJob use.
            SetJobState message = new SetJobState(job.PrinterId, job.Id, jobState);
            await (await _sendEndpointProvider.GetSendEndpoint(Queues.GetUriMassTransit(Queues.MJobStateC)))
                .Send(message, _cancellationToken);
        }

        public async Task OnCreatePrinterAsync(Printer printer)
        {
            // The message is published, not sent, so every PrinterCreated subscriber receives it.
            // Only this message carries CreationDate; the update message is built from the same
            // fields otherwise.
            PrinterCreated message = new PrinterCreated(printer.Id, printer.CompanyId, printer.UserId,
                printer.PrinterModelId, printer.Name, printer.CreationDate)
            {
                SerialNumber = printer.SerialNumber,
                HardwareVersion = printer.HardwareVersion,
                FirmwareVersion = printer.FirmwareVersion,
                FirmwareType = printer.FirmwareType
            };

            await (_publishEndpoint.Publish(message, _cancellationToken));
        }

        public async Task OnUpdatePrinterAsync(Printer printer)
        {
            PrinterUpdated message = new PrinterUpdated(printer.Id, printer.CompanyId, printer.UserId,
                printer.PrinterModelId, printer.Name)
            {
                SerialNumber = printer.SerialNumber,
                HardwareVersion = printer.HardwareVersion,
                FirmwareVersion = printer.FirmwareVersion,
                FirmwareType = printer.FirmwareType
            };

            await (_publishEndpoint.Publish(message, _cancellationToken));
        }

        public async Task OnDeletePrinterAsync(Printer printer)
        {
            // The message carries only the printer id and none of the printer's other fields.
            PrinterDeleted message = new PrinterDeleted(printer.Id);

            await (_publishEndpoint.Publish(message, _cancellationToken));
        }

        public async Task<PrinterDataResponse> GetPrinterDataAsync(Guid printerId)
        {
            GetPrinterData printerData = new GetPrinterData(printerId);
            // Awaits the reply through the request client and returns only its Message, dropping
            // the response envelope.
            var response = await (_printerDataClient.GetResponse<PrinterDataResponse>(printerData, _cancellationToken));
            return response.Message;
        }

        public async Task<PrinterErrorDataResponse> GetPrinterErrorDataAsync(Guid printerId)
        {
            GetPrinterErrorData errorData = new GetPrinterErrorData(printerId);
            // Same request/response pattern as GetPrinterDataAsync, but through the error-data
            // client.
            var response = await (_printerErrorDataClient.GetResponse<PrinterErrorDataResponse>(errorData, _cancellationToken));
            return response.Message;
        }
    }
}
