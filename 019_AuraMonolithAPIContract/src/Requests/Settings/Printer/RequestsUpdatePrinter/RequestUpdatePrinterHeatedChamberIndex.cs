/*
 * Pairs a ScopedId with a nullable int rather than a double in a MediatR request answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterHeatedChamberIndex(ScopedId Id, int? Value) : IRequest<BaseResponse>;
}
