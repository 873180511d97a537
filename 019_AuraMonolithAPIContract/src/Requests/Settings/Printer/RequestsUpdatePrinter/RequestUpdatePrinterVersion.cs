/*
 * MediatR request whose int Value is non-nullable, so it always holds a number.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterVersion(ScopedId Id, int Value) : IRequest<BaseResponse>;
