/*
 * Declares the contract for managing printers. It covers creation; owner, hardware and naming
 * updates; status, error and last-archive updates; plain persistence; deletion; and lookup by id.
 * It also exposes calls to receive error answers for a company and to sync one printer or all of
 * them. Most calls wrap their result in a RequestResult.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public interface IPrinterServiceM
{
    Task<RequestResult<Printer>> CreateAsync(CreatePrinterData data);
    Task<RequestResult<IEnumerable<Printer>>> UpdateOwnerAsync(UpdatePrintersUserData data);
    Task<RequestResult<Printer>> UpdateHardAsync(UpdarePrinterHardData data);
    Task<RequestResult<Printer>> UpdateNamingAsync(UpdatePrinterNamingData data);
    Task UpdateStatusAsync(Guid printerId, PrinterState state);
    Task UpdateErrorsAsync(Guid printerId, PrinterErrorDataResponse data);
    Task UpdateLastJobArchiveAsync(Guid printerId);
    public Task<RequestResult<Printer>> UpdateAsync(Printer printer);
    public Task<RequestResult<IEnumerable<Printer>>> UpdateAsync(IEnumerable<Printer> printers);
    Task<RequestResult<Printer>> DeleteAsync(Guid printerId);
    Task<RequestResult<Printer>> ReadByIdAsync(Guid printerId);

    /// <summary>
    /// Takes an array of printer ids and returns a tuple of new printer entities and old ids, so
    /// the caller gets full entities for one group and ids only for the other.
    /// </summary>
    Task<(List<Printer> news, List<Guid> oldIds)> GetNewOldAsync(Guid[] exists);

    Task ErrorsReceived(Guid companyId, IEnumerable<PrinterErrorAnswer> errors);


    Task SyncAllPrintersAsync();
    Task SyncPrinterAsync(Guid printerId);

}
