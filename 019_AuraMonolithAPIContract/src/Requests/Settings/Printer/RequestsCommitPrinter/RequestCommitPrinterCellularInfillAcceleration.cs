using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter;

/// <summary>
/// MediatR request committing the CellularInfillAcceleration setting of the Printer identified by Id.
/// </summary>
public record RequestCommitPrinterCellularInfillAcceleration(ScopedId Id) : IRequest<BaseResponse>;
