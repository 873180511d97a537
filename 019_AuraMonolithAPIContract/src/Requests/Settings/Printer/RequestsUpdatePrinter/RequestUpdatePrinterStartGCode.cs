/*
 * MediatR request carrying a ScopedId and a string Value, answered with BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterStartGCode(ScopedId Id, string Value) : IRequest<BaseResponse>;
