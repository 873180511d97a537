using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

/// <summary>
/// Request to update the solid infill acceleration
/// </summary>
public record RequestUpdatePrinterSolidInfillAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;
