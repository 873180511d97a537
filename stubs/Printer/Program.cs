// Stand-in for a networked printer (a device): runs PrinterDevice on loopback until stopped.
// Usage: Printer.StandIn [ssdpPort=1900] [httpPort=7125]
namespace PrinterStandIn;

internal static class StandInMain
{
    private static async Task Main(string[] args)
    {
        var ssdpPort = args.Length > 0 ? int.Parse(args[0]) : 1900;
        var httpPort = args.Length > 1 ? int.Parse(args[1]) : 7125;
        using var device = new PrinterDevice(ssdpPort, httpPort);
        device.Start();
        Console.WriteLine($"Printer stand-in: SSDP on 127.0.0.1:{device.SsdpPort}, /server/info on 127.0.0.1:{device.HttpPort}");
        var stop = new TaskCompletionSource();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
        AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
        await stop.Task;
    }
}
