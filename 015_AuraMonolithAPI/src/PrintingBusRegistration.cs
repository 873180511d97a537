using Aura.API.Contract.Internal;
using Aura.Printing.Domain.BusConsumers.Connection;
using Aura.Printing.Domain.BusConsumers.Job;
using Aura.Printing.Domain.BusConsumers.Printer;
using Aura.Printing.Domain.Services;
using Aura.Printing.Infrastructure.Services;
using Aura.Util;
using Aura.Util.Bus;
using Aura.Util.Extensions;
using MassTransit;

namespace Aura.Monolith.API;

/// <summary>
/// The printing part of the bus that AddMonolithServices (006) registers: the same consumers on the
/// same queues, the transport and the request clients. Used by the host until 006 builds; an empty
/// MessageBusSettings:Host leaves the bus in memory with no printing consumers, and the in-memory
/// printers and the print queue unhosted. Consumers other
/// parts add keep their default endpoints on either transport.
/// </summary>
public static class PrintingBusRegistration
{
    public static IBusRegistrationConfigurator AddPrintingBus(this IBusRegistrationConfigurator x, IConfiguration configuration)
    {
        var busSettings = new MessageBusSettings();
        configuration.GetSection("MessageBusSettings").Bind(busSettings);
        var enableRabbitMQ = !string.IsNullOrEmpty(busSettings.Host);

        if (enableRabbitMQ)
        {
            // The printers the connector reports and the queue that hands them their jobs run with it.
            x.AddHostedService(sp => (PrinterInMemoryService)sp.GetRequiredService<IPrinterInMemoryService>());
            x.AddHostedService(sp => sp.GetRequiredService<PrintQueueService>());

            x.AddConsumer<JobInvokedConsumer>();
            x.AddConsumer<JobInvokedDecisionConsumer>();
            x.AddConsumer<JobStartedConsumer>();
            x.AddConsumer<JobTransferProgressReceivedConsumer>();
            x.AddConsumer<JobStateReceivedConsumer>();
            x.AddConsumer<PrinterStateReceivedConsumer>();
            x.AddConsumer<JobProgressReceivedConsumer>();
            x.AddConsumer<ConnectionEstablishedConsumer>();
            x.AddConsumer<GetPrinterConsumer>();
            x.AddConsumer<GetNewPrintersConsumer>();
            x.AddConsumer<PrinterErrorsConsumer>();
            x.AddConsumer<PrinterErrorDataConsumer>();
            x.AddConsumer<GotLogsConsumer>();
            x.AddConsumer<RemovedLogsConsumer>();

            x.UsingRabbitMq((context, cfg) =>
            {
                cfg.Host(busSettings.Host.Split(':')[0], "/", h =>
                {
                    h.Username(busSettings.Username);
                    h.Password(busSettings.Password);
                });

                void Endpoint<T>(string queue) where T : class, IConsumer
                    => cfg.ReceiveEndpoint(queue, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<T>(context);
                    });

                Endpoint<JobInvokedConsumer>(Queues.CJobInvokeM);
                Endpoint<JobInvokedDecisionConsumer>(Queues.CJobInvokedDecisionM);
                Endpoint<JobStartedConsumer>(Queues.CJobStartM);
                Endpoint<JobTransferProgressReceivedConsumer>(Queues.CJobStartFileTransferProgressM);
                Endpoint<JobStateReceivedConsumer>(Queues.CJobStateM);
                Endpoint<PrinterStateReceivedConsumer>(Queues.CPrinterStatusM);
                Endpoint<JobProgressReceivedConsumer>(Queues.CProgressM);
                Endpoint<ConnectionEstablishedConsumer>(Queues.CConnectionM);
                Endpoint<GetPrinterConsumer>(Queues.GetPrinterM);
                Endpoint<GetNewPrintersConsumer>(Queues.GetNewPrintersM);
                Endpoint<PrinterErrorsConsumer>(Queues.CError);
                Endpoint<PrinterErrorDataConsumer>(Queues.CPrinterErrorData);
                Endpoint<GotLogsConsumer>(Queues.CGotLogsM);
                Endpoint<RemovedLogsConsumer>(Queues.CRemovedLogsM);
                cfg.ConfigureEndpoints(context);
            });
        }
        else
        {
            x.UsingInMemory((context, cfg) =>
            {
                cfg.ConcurrentMessageLimit = 100;
                cfg.ConfigureEndpoints(context);
            });
        }

        x.AddRequestClient<GetPrinterData>(Queues.GetUriMassTransit(Queues.GetPrinterDataC));
        x.AddRequestClient<GetPrinterErrorData>(Queues.GetUriMassTransit(Queues.GetPrinterErrorDataC));

        return x;
    }
}
