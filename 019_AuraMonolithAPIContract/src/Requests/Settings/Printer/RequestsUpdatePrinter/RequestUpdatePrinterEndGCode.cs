/*
 * Sends a ScopedId with a plain string Value, not a nullable number, through MediatR and gets a
 * BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter
{
    public record RequestUpdatePrinterEndGCode(ScopedId Id, string Value) : IRequest<BaseResponse>;
}
