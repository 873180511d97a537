using System.Reflection;
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.BusConsumers.Job;
using Aura.Util.Exceptions;
using MassTransit;

namespace Aura.Tests.Printing;

/// <summary> The transition JobStateReceivedConsumer applies for each state a printer reports. </summary>
public class JobStateConsumerTests
{
    private class Recorder() : JobStateReceivedConsumer(null!)
    {
        public List<string> Calls { get; } = [];
        protected override Task OnStartJobAsync(string filename, Guid printerId, Guid jobId) => Record($"start {filename ?? "remote"}");
        protected override Task OnPauseJobAsync(Guid jobId, Guid printerId) => Record("pause");
        protected override Task OnCancelJobAsync(Guid jobId, Guid printerId, string filename, List<double> p, List<double> f) => Record("cancel");
        protected override Task OnResumeJobAsync(Guid jobId, Guid printerId) => Record("resume");
        protected override Task OnFinishJobAsync(Guid jobId, Guid printerId, string filename, List<double> p, List<double> f) => Record($"finish {p.Sum()}");
        private Task Record(string call) { Calls.Add(call); return Task.CompletedTask; }
    }

    /// <summary> A consume context that carries only the message. </summary>
    public class Context<T> : DispatchProxy where T : class
    {
        public T Message { get; set; } = null!;
        protected override object? Invoke(MethodInfo? method, object?[]? args) =>
            method!.Name == "get_Message" ? Message : throw new NotSupportedException(method.Name);

        public static ConsumeContext<T> Of(T message)
        {
            var context = Create<ConsumeContext<T>, Context<T>>();
            ((Context<T>)(object)context).Message = message;
            return context;
        }
    }

    private static JobStateReceived Report(JobState state, string? filename = null, Guid? printerId = null) =>
        new(Guid.NewGuid(), "client", filename!, state, [1.5], []) { PrinterId = printerId ?? Guid.NewGuid() };

    [Fact]
    public async Task Each_reported_state_reaches_its_transition()
    {
        var consumer = new Recorder();
        foreach (var report in new[]
                 {
                     Report(JobState.Started), Report(JobState.Started, "local.gcode"), Report(JobState.Paused),
                     Report(JobState.Resumed), Report(JobState.Cancelled, "f"), Report(JobState.Finished, "f")
                 })
            await consumer.Consume(Context<JobStateReceived>.Of(report));

        Assert.Equal(["start remote", "start local.gcode", "pause", "resume", "cancel", "finish 1.5"], consumer.Calls);
    }

    [Fact]
    public async Task A_report_without_printer_is_declined_and_an_unknown_state_refused()
    {
        var consumer = new Recorder();
        var anonymous = Report(JobState.Finished);
        anonymous.PrinterId = null;

        await Assert.ThrowsAsync<ToDeclineException>(() => consumer.Consume(Context<JobStateReceived>.Of(anonymous)));
        await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => consumer.Consume(Context<JobStateReceived>.Of(Report(JobState.NotStarted))));
        Assert.Empty(consumer.Calls);
    }
}
