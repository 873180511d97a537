// Stand-in for the printer connector (the server that commands the printers); see ConnectorHost.
using PrinterConnector;
using Microsoft.Extensions.Hosting;

var host = ConnectorHost.Build(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("MessageBusSettings__Host") ?? "127.0.0.1");
await host.RunAsync();
