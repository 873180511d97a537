/*
 * A SignalR hub that lets authenticated clients join or leave groups for company printers, job
 * sources, jobs, a single printer's jobs, a user and company stats. Each hub method is a thin
 * pass-through that hands the caller's connection Context to PrintingHubService, which does the
 * group work. The connection storage goes to the base hub. Every method carries [Authorize], and
 * the two printer-jobs methods also run through a company-printer filter attribute.
 */
using Aura.Monolith.API.Contract.HubClients;
using Aura.Printing.Domain.Filters;
using Aura.Util.Hubs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;

namespace Aura.Printing.Infrastructure.Hub;

public class PrintingHub : BaseHub<IPrintingHubClient>
{
    private readonly PrintingHubService _hubService;

    /// <summary>
    /// The storage is passed to BaseHub, and the service is kept for the group calls below.
    /// </summary>
    public PrintingHub(PrintingHubConnectionStorage storage, PrintingHubService hubService) : base(storage)
    {
        _hubService = hubService;
    }

    [Authorize]
    public async Task AddToCompanyPrintersGroup()
    {
        await _hubService.AddToCompanyPrintersGroup(Context);
    }

    [Authorize]
    public async Task DeleteFromCompanyPrintersGroup()
    {
        await _hubService.DeleteFromCompanyPrintersGroup(Context);
    }

    [Authorize]
    public async Task AddToCompanyJobSourcesGroup()
    {
        await _hubService.AddToCompanyJobSourcesGroup(Context);
    }

    [Authorize]
    public async Task DeleteFromCompanyJobSourcesGroup()
    {
        await _hubService.DeleteFromCompanyJobSourcesGroup(Context);
    }

    [Authorize]
    public async Task AddToCompanyJobsGroup()
    {
        await _hubService.AddToCompanyJobsGroup(Context);
    }

    [Authorize]
    public async Task DeleteFromCompanyJobsGroup()
    {
        await _hubService.DeleteFromCompanyJobsGroup(Context);
    }

    /// <summary>
    /// nameof ties the filter to the parameter by name, so renaming idPrinter keeps the attribute
    /// pointing at the right argument.
    /// </summary>
    [Authorize]
    [SameCompanyPrinterFromArgument(nameof(idPrinter))]
    public async Task AddToCompanyPrinterJobsGroup(Guid idPrinter)
    {
        await _hubService.AddToCompanyPrinterJobsGroup(Context, idPrinter);
    }

    [Authorize]
    [SameCompanyPrinterFromArgument(nameof(idPrinter))]
    public async Task DeleteFromCompanyPrinterJobsGroup(Guid idPrinter)
    {
        await _hubService.DeleteFromCompanyPrinterJobsGroup(Context, idPrinter);
    }

    /// <summary>
    /// The userId comes straight from the client call and is forwarded without any filter
    /// attribute.
    /// </summary>
    [Authorize]
    public async Task AddToUserGroup(Guid userId)
    {
        await _hubService.AddToUsersGroup(Context, userId);
    }

    [Authorize]
    public async Task DeleteFromUserGroup(Guid userId)
    {
        await _hubService.DeleteFromUsersGroup(Context, userId);
    }

    [Authorize]
    public async Task AddToCompanyStatGroup()
    {
        await _hubService.AddToCompanyStatGroup(Context);
    }

    [Authorize]
    public async Task DeleteFromCompanyStatGroup()
    {
        await _hubService.DeleteFromCompanyStatGroup(Context);
    }
}
