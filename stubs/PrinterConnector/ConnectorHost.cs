// Stand-in for the printer connector, the server that commands the printers. It listens on the
// queues the monolith sends to, keeps one simulated printer per printer id, and answers with the
// messages a real printer would cause. Plain stand-in: no device is reached.
using Aura.Util;
using MassTransit;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace PrinterConnector;

public static class ConnectorHost
{
    /// <summary> Runs the connector on the RabbitMQ host given as first argument (default 127.0.0.1). </summary>
    public static async Task Main(string[] args)
        => await Build(args.Length > 0 ? args[0] : "127.0.0.1").RunAsync();

    public static IHost Build(string rabbitHost, string username = "guest", string password = "guest")
    {
        return Host.CreateDefaultBuilder()
            .ConfigureServices(services =>
            {
                services.AddSingleton<Printers>();
                services.AddMassTransit(x =>
                {
                    x.AddConsumer<PrinterCreatedConsumer>();
                    x.AddConsumer<InvokeJobConsumer>();
                    x.AddConsumer<StartJobConsumer>();
                    x.AddConsumer<SetJobStateConsumer>();
                    x.AddConsumer<GetPrinterDataConsumer>();
                    x.AddConsumer<GetPrinterErrorDataConsumer>();
                    x.UsingRabbitMq((context, cfg) =>
                    {
                        cfg.Host(rabbitHost, "/", h =>
                        {
                            h.Username(username);
                            h.Password(password);
                        });
                        cfg.ReceiveEndpoint(Queues.MPrinterC, c => c.ConfigureConsumer<PrinterCreatedConsumer>(context));
                        cfg.ReceiveEndpoint(Queues.MJobInvokeC, c => c.ConfigureConsumer<InvokeJobConsumer>(context));
                        cfg.ReceiveEndpoint(Queues.MJobStartC, c => c.ConfigureConsumer<StartJobConsumer>(context));
                        cfg.ReceiveEndpoint(Queues.MJobStateC, c => c.ConfigureConsumer<SetJobStateConsumer>(context));
                        cfg.ReceiveEndpoint(Queues.GetPrinterDataC, c => c.ConfigureConsumer<GetPrinterDataConsumer>(context));
                        cfg.ReceiveEndpoint(Queues.GetPrinterErrorDataC, c => c.ConfigureConsumer<GetPrinterErrorDataConsumer>(context));
                    });
                });
            })
            .Build();
    }
}
