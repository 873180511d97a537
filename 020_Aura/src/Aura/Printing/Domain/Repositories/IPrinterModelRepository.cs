/*
 * Reads printer models, either all of them or one by id, each wrapped in RequestResult.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IPrinterModelRepository
{
    Task<RequestResult<IEnumerable<PrinterModel>>> GetAllPrinterModelAsync(CancellationToken cancellationToken);

    Task<RequestResult<PrinterModel>> ReadByIdAsync(Guid id, CancellationToken cancellationToken);
}
