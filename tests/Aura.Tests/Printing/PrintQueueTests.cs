using Aura.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Printing.Infrastructure.Data;
using Aura.Printing.Infrastructure.Repositories;
using Aura.Printing.Infrastructure.Services;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using PrinterEntity = Aura.Printing.Domain.Entities.Printer;

namespace Aura.Tests.Printing;

/// <summary> The print queue's choice of the jobs to hand to the printers (JobRepository.ReadToStartAsync). </summary>
public class PrintQueueTests
{
    [Fact]
    public async Task Only_the_unstarted_head_of_a_waiting_printer_queue_is_chosen()
    {
        using var connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        var services = new ServiceCollection()
            .AddDbContext<PrintingDbContext>(o => o.UseSqlite(connection))
            .AddSingleton<ICancellationService, CancellationService>()
            .AddSingleton<IServiceForScoped, ServiceForScoped>()
            .AddScoped<IPrinterRepository, PrinterRepository>()
            .AddScoped<IJobRepository, JobRepository>()
            .AddSingleton<IPrinterInMemoryService, PrinterInMemoryService>()
            .BuildServiceProvider();
        using var scope = services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        db.Database.EnsureCreated();
        var (company, user, model) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
        db.Add(new MonolithCompany(company, "c"));
        db.Add(new MonolithUser(user, company, "u@example.com") { FirstName = "", SecondName = "", Token = "", CloudUserId = "", RefreshToken = "" });
        db.Add(new PrinterModel(model, "m"));
        PrinterEntity NewPrinter() => new(Guid.NewGuid(), company, user, model, "p", DateTime.UtcNow, false);
        var (waiting, invoked, busy) = (NewPrinter(), NewPrinter(), NewPrinter());
        db.AddRange(waiting, invoked, busy);
        Job NewJob(PrinterEntity printer, int? order, DateTime? started = null) =>
            new(Guid.NewGuid(), company, null, "f.gcode", printer.Id, user, DateTime.UtcNow, order, started);
        var head = NewJob(waiting, 0);
        db.AddRange(head, NewJob(waiting, 1), NewJob(waiting, null, DateTime.UtcNow), NewJob(invoked, 0), NewJob(busy, 0));
        await db.SaveChangesAsync();

        var printers = services.GetRequiredService<IPrinterInMemoryService>();
        printers.UpdateStatus(waiting.Id, PrinterState.Waiting);
        printers.UpdateStatus(invoked.Id, PrinterState.Waiting);
        printers.UpdateJobInvoked(invoked.Id, true);
        printers.UpdateStatus(busy.Id, PrinterState.Printing);

        var chosen = await scope.ServiceProvider.GetRequiredService<IJobRepository>().ReadToStartAsync(CancellationToken.None);

        Assert.Equal(head.Id, Assert.Single(chosen.Payload!).Id);
    }
}
