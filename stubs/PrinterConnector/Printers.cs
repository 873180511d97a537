// Stand-in for the printer connector: the printers it commands, simulated in memory.
using System.Collections.Concurrent;
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Util;
using MassTransit;

namespace PrinterConnector;

public class SimulatedPrinter
{
    public Guid Id { get; init; }
    public PrinterState State { get; set; } = PrinterState.Waiting;
    public Guid? JobId { get; set; }
    public string? Filename { get; set; }
    public JobState JobState { get; set; }
    public double Progress { get; set; }
    public Dictionary<int, List<ConsumptionData>>? Consumptions { get; set; }
    public string ClientId => Id.ToString();
}

/// <summary>
/// Keeps one simulated printer per id and sends what a printer reports to the monolith's queues.
/// </summary>
public class Printers(ISendEndpointProvider sendEndpointProvider)
{
    private readonly ConcurrentDictionary<Guid, SimulatedPrinter> _printers = new();

    /// <summary> Delay between two progress reports of a running job. </summary>
    public static TimeSpan Step { get; } = TimeSpan.FromMilliseconds(200);

    public SimulatedPrinter Get(Guid printerId) => _printers.GetOrAdd(printerId, id => new SimulatedPrinter { Id = id });

    public async Task Send<T>(string queue, T message) where T : class
        => await (await sendEndpointProvider.GetSendEndpoint(Queues.GetUriMassTransit(queue))).Send(message);

    public async Task ReportConnectedAsync(SimulatedPrinter printer)
    {
        await Send(Queues.CConnectionM, new ConnectionEstablished(DateTime.UtcNow, printer.ClientId) { PrinterId = printer.Id });
        await ReportStateAsync(printer, PrinterState.Waiting);
    }

    public async Task ReportStateAsync(SimulatedPrinter printer, PrinterState state)
    {
        printer.State = state;
        await Send(Queues.CPrinterStatusM, new PrinterStateReceived(printer.ClientId, state) { PrinterId = printer.Id });
    }

    public async Task ReportJobStateAsync(SimulatedPrinter printer, JobState state, string? filename)
    {
        printer.JobState = state;
        // The meters used per extruder: what the job announced for each material type.
        var plastic = Used(printer, MaterialType.PLASTIC);
        var fiber = Used(printer, MaterialType.FIBER);
        await Send(Queues.CJobStateM,
            new JobStateReceived(printer.JobId!.Value, printer.ClientId, filename!, state, plastic, fiber) { PrinterId = printer.Id });
    }

    private static List<double> Used(SimulatedPrinter printer, MaterialType type)
        => printer.Consumptions is null
            ? []
            : printer.Consumptions.OrderBy(a => a.Key)
                .Select(a => a.Value.Where(b => b.MaterialType == type).Sum(b => b.Count * printer.Progress / 100))
                .ToList();

    /// <summary>
    /// Runs the received job: reports the start, the progress in steps of 25 %, then the finish,
    /// and goes back to waiting. A pause holds the run; a cancel ends it.
    /// </summary>
    public async Task RunAsync(SimulatedPrinter printer)
    {
        var jobId = printer.JobId;
        await ReportJobStateAsync(printer, JobState.Started, null);
        await ReportStateAsync(printer, PrinterState.Printing);
        while (printer.Progress < 100)
        {
            await Task.Delay(Step);
            if (printer.JobId != jobId || printer.JobState == JobState.Cancelled)
                return;
            if (printer.JobState == JobState.Paused)
                continue;
            printer.Progress = Math.Min(100, printer.Progress + 25);
            await Send(Queues.CProgressM, new JobProgressReceived(jobId!.Value, printer.ClientId, printer.Progress) { PrinterId = printer.Id });
        }
        await ReportJobStateAsync(printer, JobState.Finished, printer.Filename);
        printer.JobId = null;
        await ReportStateAsync(printer, PrinterState.Waiting);
    }
}
