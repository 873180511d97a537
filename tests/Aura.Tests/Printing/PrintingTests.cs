using System.IO.Compression;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Aura.API.Contract;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Aura.Printing.Infrastructure.Data;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Aura.Tests.Printing;

[Collection("printing")]
public class PrintingTests(PrintingFixture host)
{
    private readonly HttpClient _client = host.CreateClient();

    private async Task<JsonNode?> Post(string path, object? body = null)
    {
        var response = await _client.PostAsJsonAsync(path, body ?? new { });
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{path}: {(int)response.StatusCode} {text}");
        var node = JsonNode.Parse(text)!;
        Assert.True((bool?)node["success"], $"{path}: {text}");
        return node["response"];
    }

    private async Task<string> CreatePrinter(string name)
    {
        var models = await Post("api/printer/read-model-all");
        var printer = await Post("api/printer/create", new { PrinterModelId = (string)models!["printerModels"]![0]!["id"]!, Name = name });
        return (string)printer!["id"]!;
    }

    [Fact]
    public async Task Printers_groups_and_user_settings_are_stored_and_read_back()
    {
        var printerId = await CreatePrinter("Bench");
        Assert.Equal("Bench", (string?)(await Post("api/printer/read-by-id", new { Id = printerId }))!["name"]);

        await Post("api/source-group/create", new { Name = "Brackets" });
        var groups = (await Post("api/source-group/read-all"))!["groups"]!.AsArray();
        Assert.Contains(groups, a => (string?)a!["name"] == "Brackets");

        await Post("api/user-setting/update-machine-by-user", new { UserId = Guid.Empty, CompanyId = Guid.Empty, MachineId = printerId });
        var setting = await Post("api/user-setting/read-by-user", new { UserId = Guid.Empty });
        Assert.Equal(printerId, (string?)setting!["machineId"]);
    }

    private async Task<string> Upload(string name)
    {
        // G-code as the slicer writes it: gzipped, with the print time and the material per extruder.
        var gcode = new MemoryStream();
        using (var zip = new GZipStream(gcode, CompressionLevel.Fastest, true))
            zip.Write(Encoding.UTF8.GetBytes(";PRINTINFO:{\"time\":120,\"extruders\":{\"0\":{\"p\":{\"cons\":2.5,\"name\":\"PLA\"}}}}\nG1 X10\n"));
        var upload = await _client.PostAsync("api/source/create",
            new MultipartFormDataContent { { new ByteArrayContent(gcode.ToArray()), "contentCode", name } });
        return (string)JsonNode.Parse(await upload.Content.ReadAsStringAsync())!["response"]!["id"]!;
    }

    [Fact]
    public async Task A_refused_upload_leaves_its_group_file_count_as_it_was()
    {
        var groupId = (string)(await Post("api/source-group/create", new { Name = "Refused" }))!["id"]!;
        var upload = await _client.PostAsync("api/source/create", new MultipartFormDataContent
            { { new ByteArrayContent([]), "contentCode", "empty.gcode" }, { new StringContent(groupId), "GroupId" } });
        Assert.False((bool?)JsonNode.Parse(await upload.Content.ReadAsStringAsync())!["success"]);

        Assert.Equal(0, (int?)(await Post("api/source-group/read-by-id", new { Id = groupId }))!["fileCount"]);
    }

    [Fact]
    public async Task Jobs_run_on_the_connector_and_land_in_the_archive_and_the_stats()
    {
        var printerId = await CreatePrinter("Runner");
        var (twice, once) = (await Upload("twice.gcode"), await Upload("once.gcode"));
        foreach (var sourceId in new[] { twice, once, twice })
            await Post("api/job/create", new { JobSourceId = sourceId, PrinterId = printerId });

        // The queue hands each job to the waiting printer within a heartbeat (10 s); a run takes about 1 s.
        // Archiving ends with the job leaving the printer's queue.
        for (var i = 0; i < 200 && (await Post("api/job/read-by-id-printer",
                 new { PrinterId = printerId, Outer = new { Page = 0, PageSize = 10 } }))!["printJobs"]!.AsArray().Count > 0; i++)
            await Task.Delay(500);
        var archives = (await Post("api/job-archieve/read-by-printer-id",
            new { PrinterId = printerId, Outer = new { Page = 0, PageSize = 10 } }))!["jobArchieves"]!.AsArray();
        Assert.Equal(3, archives.Count);
        Assert.All(archives, a => Assert.Equal(0, (int?)a!["endStatus"])); // SUCCESS
        var counts = (await Post("api/source/read-all"))!["jobSources"]!.AsArray().ToDictionary(a => (string)a!["id"]!, a => (int?)a!["printCount"]);
        Assert.Equal((2, 1), (counts[twice], counts[once]));

        var stat = await Post("api/stat/read-printer-stat-by-printer-id", new { PrinterId = printerId });
        Assert.True((int?)stat!["jobCountWhole"] == 3 && (double?)stat["plasticConsumedGr"] > 0, stat.ToJsonString());
        Assert.NotEmpty((await Post("api/stat/read-material-consumption-printer-stat-by-printer-id", new { PrinterId = printerId }))!["stats"]!.AsArray());
        // The company and user stats of the local company and user (the empty ids the API refuses as a filter).
        using var scope = host.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        var company = await db.CompanyStats.SingleAsync(a => a.CompanyId == Guid.Empty);
        var user = await db.UserStats.SingleAsync(a => a.UserId == Guid.Empty);
        Assert.Equal((3, 3), (company.JobCountWhole, user.JobCountWhole));
        Assert.True(company.PlasticConsumedGr > 0 && user.PlasticConsumedGr > 0);
        var material = await db.MaterialConsumptionCompanyStats.SingleAsync(a => a.CompanyId == Guid.Empty);
        Assert.True(material.ConsumedWhole > 0);
    }

    [Fact]
    public async Task The_printing_hub_pushes_a_new_printer_to_the_company_group()
    {
        await using var hub = new HubConnectionBuilder()
            .WithUrl(new Uri(host.Server.BaseAddress, "hubs/printing"), o =>
            {
                o.HttpMessageHandlerFactory = _ => host.Server.CreateHandler();
                o.Transports = HttpTransportType.LongPolling;
            })
            .Build();
        var created = new TaskCompletionSource<JsonElement>();
        hub.On<JsonElement>("ReceiveCreatePrinter", printer => created.TrySetResult(printer));
        await hub.StartAsync();
        await hub.InvokeAsync("AddToCompanyPrintersGroup");

        await CreatePrinter("Pushed");

        var pushed = await created.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal("Pushed", pushed.GetProperty("name").GetString());
    }

    [Fact]
    public async Task Material_use_of_a_printer_lands_on_its_own_stat_only()
    {
        var (first, second) = (Guid.Parse(await CreatePrinter("Left")), Guid.Parse(await CreatePrinter("Right")));
        using var scope = host.Services.CreateScope();
        var service = scope.ServiceProvider.GetRequiredService<IMaterialConsumptionPrinterStatServiceM>();
        var used = new[] { new CalculatedMaterialConsumption("PLA Left Right", 2, MaterialType.PLASTIC) };
        await service.UpdateAddConsumptionsDataAsync(used, Guid.Empty, first);
        await service.UpdateAddConsumptionsDataAsync(used, Guid.Empty, second);

        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        var stats = await db.MaterialConsumptionPrinterStats.AsNoTracking().Where(a => a.MaterialName == "PLA Left Right").ToListAsync();
        Assert.Equal(new[] { (first, 2.0), (second, 2.0) }.OrderBy(a => a.Item1), stats.Select(a => (a.PrinterId, a.ConsumedWhole)).OrderBy(a => a.Item1));
    }

    [Fact]
    public async Task Material_totals_from_an_archive_of_one_printer_leave_the_other_printers_stats()
    {
        var (first, second) = (Guid.Parse(await CreatePrinter("Archived")), Guid.Parse(await CreatePrinter("Unarchived")));
        using var scope = host.Services.CreateScope();
        var service = scope.ServiceProvider.GetRequiredService<IMaterialConsumptionPrinterStatServiceM>();
        await service.UpdateAddConsumptionsDataAsync([new CalculatedMaterialConsumption("PETG Archived", 2, MaterialType.PLASTIC)], Guid.Empty, first);
        await service.UpdateAddConsumptionsDataAsync([new CalculatedMaterialConsumption("PETG Unarchived", 2, MaterialType.PLASTIC)], Guid.Empty, second);

        await service.UpdateToData([new MaterialConsumptionArchiveStatData(Guid.Empty, first, "PETG Archived", MaterialType.PLASTIC, 1, 3, 4, 5)]);

        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        var stats = await db.MaterialConsumptionPrinterStats.AsNoTracking().Where(a => a.PrinterId == first || a.PrinterId == second).ToListAsync();
        Assert.Equal(new[] { (first, 5.0), (second, 2.0) }.OrderBy(a => a.Item1), stats.Select(a => (a.PrinterId, a.ConsumedWhole)).OrderBy(a => a.Item1));
    }

    [Fact]
    public async Task Material_totals_from_an_archive_of_one_company_leave_the_other_companies_stats()
    {
        var (first, second) = (Guid.NewGuid(), Guid.NewGuid());
        using var scope = host.Services.CreateScope();
        var service = scope.ServiceProvider.GetRequiredService<IMaterialConsumptionCompanyStatServiceM>();
        await service.UpdateAddConsumptionsDataAsync([new CalculatedMaterialConsumption("PLA", 2, MaterialType.PLASTIC)], first);
        await service.UpdateAddConsumptionsDataAsync([new CalculatedMaterialConsumption("PETG", 2, MaterialType.PLASTIC)], second);

        await service.UpdateToData([new MaterialConsumptionArchiveStatData(first, Guid.Empty, "PLA", MaterialType.PLASTIC, 1, 3, 4, 5)]);

        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        var stats = await db.MaterialConsumptionCompanyStats.AsNoTracking().Where(a => a.CompanyId == first || a.CompanyId == second).ToListAsync();
        Assert.Equal(new[] { (first, 5.0), (second, 2.0) }.OrderBy(a => a.Item1), stats.Select(a => (a.CompanyId, a.ConsumedWhole)).OrderBy(a => a.Item1));
    }

    [Fact]
    public async Task A_company_with_two_printers_reads_the_stat_of_each()
    {
        var ids = new[] { Guid.Parse(await CreatePrinter("One")), Guid.Parse(await CreatePrinter("Two")) };
        using var scope = host.Services.CreateScope();
        var stats = await scope.ServiceProvider.GetRequiredService<IPrinterStatRepository>().ReadByCompanyIdAsync(Guid.Empty);
        Assert.Subset(stats.Payload!.Select(a => a.PrinterId).ToHashSet(), ids.ToHashSet());
    }

    [Fact]
    public async Task Material_use_of_a_company_lands_on_its_own_stat_only()
    {
        var (first, second) = (Guid.NewGuid(), Guid.NewGuid());
        using var scope = host.Services.CreateScope();
        await scope.ServiceProvider.GetRequiredService<ICompanyServiceM>().CreateAsync([new CreateCompanyData(first, "First"), new CreateCompanyData(second, "Second")]);
        var service = scope.ServiceProvider.GetRequiredService<IMaterialConsumptionCompanyStatServiceM>();
        var used = new[] { new CalculatedMaterialConsumption("PLA First Second", 2, MaterialType.PLASTIC) };
        await service.UpdateAddConsumptionsDataAsync(used, first);
        await service.UpdateAddConsumptionsDataAsync(used, second);

        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        var stats = await db.MaterialConsumptionCompanyStats.AsNoTracking().Where(a => a.CompanyId == first || a.CompanyId == second).ToListAsync();
        Assert.Equal(new[] { (first, 2.0), (second, 2.0) }.OrderBy(a => a.Item1), stats.Select(a => (a.CompanyId, a.ConsumedWhole)).OrderBy(a => a.Item1));
    }

    [Fact]
    public async Task Deleting_a_company_stat_deletes_its_unknown_user_stat()
    {
        var company = Guid.NewGuid();
        using var scope = host.Services.CreateScope();
        await scope.ServiceProvider.GetRequiredService<ICompanyServiceM>().CreateAsync([new CreateCompanyData(company, "Gone")]);
        var db = scope.ServiceProvider.GetRequiredService<PrintingDbContext>();
        var stat = await db.CompanyStats.AsNoTracking().SingleAsync(a => a.CompanyId == company);

        await scope.ServiceProvider.GetRequiredService<ICompanyStatServiceM>().DeleteAsync(stat.Id);

        Assert.False(await db.UserUnknownStats.AnyAsync(a => a.CompanyId == company));
    }
}
