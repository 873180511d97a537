// Stand-in for the printer connector: what it does with each command of the monolith.
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Util;
using MassTransit;

namespace PrinterConnector;

/// <summary> A new printer is connected and reported as waiting for jobs. </summary>
public class PrinterCreatedConsumer(Printers printers) : IConsumer<PrinterCreated>
{
    public Task Consume(ConsumeContext<PrinterCreated> context)
        => printers.ReportConnectedAsync(printers.Get(context.Message.Id));
}

/// <summary> A waiting printer takes the job; a busy one declines it. </summary>
public class InvokeJobConsumer(Printers printers) : IConsumer<InvokeJob>
{
    public async Task Consume(ConsumeContext<InvokeJob> context)
    {
        var printer = printers.Get(context.Message.PrinterId);
        var accept = printer.JobId is null && printer.State == PrinterState.Waiting;
        if (accept)
        {
            printer.JobId = context.Message.JobId;
            printer.Filename = context.Message.Filename;
            printer.Consumptions = context.Message.Consumptions;
            printer.Progress = 0;
            printer.JobState = JobState.Created;
            await printers.Send(Queues.CJobInvokeM, new JobInvoked(context.Message.JobId, printer.ClientId));
        }
        await printers.Send(Queues.CJobInvokedDecisionM,
            new JobInvokedDecision(context.Message.JobId, printer.ClientId, accept ? JobInvokeResult.Success : JobInvokeResult.Fail)
            {
                PrinterId = printer.Id
            });
    }
}

/// <summary> The G-code of the accepted job arrives; the printer runs it. </summary>
public class StartJobConsumer(Printers printers) : IConsumer<StartJob>
{
    public async Task Consume(ConsumeContext<StartJob> context)
    {
        var printer = printers.Get(context.Message.PrinterId);
        var ok = printer.JobId == context.Message.JobId && context.Message.Payload.Length > 0;
        await printers.Send(Queues.CJobStartM,
            new JobStarted(printer.ClientId, context.Message.JobId, ok ? FileTransferStatus.SUCCESS : FileTransferStatus.FAIL)
            {
                PrinterId = printer.Id
            });
        if (ok)
            _ = Task.Run(() => printers.RunAsync(printer));
    }
}

/// <summary> Pause, resume or cancel the running job. </summary>
public class SetJobStateConsumer(Printers printers) : IConsumer<SetJobState>
{
    public async Task Consume(ConsumeContext<SetJobState> context)
    {
        var printer = printers.Get(context.Message.PrinterId);
        if (printer.JobId != context.Message.JobId)
            return;
        switch (context.Message.JobState)
        {
            case JobState.Pause:
                await printers.ReportJobStateAsync(printer, JobState.Paused, null);
                await printers.ReportStateAsync(printer, PrinterState.Paused);
                break;
            case JobState.Resume:
                await printers.ReportJobStateAsync(printer, JobState.Resumed, null);
                await printers.ReportStateAsync(printer, PrinterState.Printing);
                break;
            case JobState.Cancel:
                await printers.ReportJobStateAsync(printer, JobState.Cancelled, printer.Filename);
                printer.JobId = null;
                await printers.ReportStateAsync(printer, PrinterState.Waiting);
                break;
        }
    }
}

/// <summary> The printer's state and its running job. </summary>
public class GetPrinterDataConsumer(Printers printers) : IConsumer<GetPrinterData>
{
    public Task Consume(ConsumeContext<GetPrinterData> context)
    {
        var printer = printers.Get(context.Message.PrinterId);
        return context.RespondAsync(new PrinterDataResponse(printer.Id, printer.State)
        {
            Job = printer.JobId is null
                ? null
                : new JobDataResponse(printer.JobId.Value, printer.JobState, printer.Progress) { Filename = printer.Filename! }
        });
    }
}

/// <summary> The simulated printers raise no errors. </summary>
public class GetPrinterErrorDataConsumer(Printers printers) : IConsumer<GetPrinterErrorData>
{
    public Task Consume(ConsumeContext<GetPrinterErrorData> context)
        => context.RespondAsync(new PrinterErrorDataResponse(0, null, printers.Get(context.Message.PrinterId).Id));
}
