/*
 * Reads printer models through the Entity Framework context and wraps each answer in a
 * RequestResult with a status. Both methods check the token first and return Cancelled without
 * querying.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories
{
    public class PrinterModelRepository : IPrinterModelRepository
    {
        private readonly PrintingDbContext _monolithDbContext;

        public PrinterModelRepository(PrintingDbContext monolithDbContext)
        {
            _monolithDbContext = monolithDbContext;
        }

        public async Task<RequestResult<IEnumerable<PrinterModel>>> GetAllPrinterModelAsync(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new RequestResult<IEnumerable<PrinterModel>>(DbRequestStatus.Cancelled);

            // A cancellation arriving after the check surfaces as an OperationCanceledException
            // from the query, not as a Cancelled result.
            var entities = await _monolithDbContext.PrinterModels.ToListAsync(cancellationToken);

            return new RequestResult<IEnumerable<PrinterModel>>(DbRequestStatus.Ok, entities);
        }

        public async Task<RequestResult<PrinterModel>> ReadByIdAsync(Guid id, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return new RequestResult<PrinterModel>(DbRequestStatus.Cancelled);

            var printerModel = await _monolithDbContext.PrinterModels
                .SingleOrDefaultAsync(model => model.Id == id, cancellationToken);

            // An unknown id still yields Ok with a null model; SingleOrDefaultAsync throws if two
            // rows share the id.
            return new RequestResult<PrinterModel>(DbRequestStatus.Ok, printerModel);
        }
    }
}
