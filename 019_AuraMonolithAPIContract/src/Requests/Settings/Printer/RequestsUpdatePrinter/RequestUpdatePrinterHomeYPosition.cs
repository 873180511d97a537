/*
 * Record carrying a ScopedId and a nullable double; MediatR routes it to a BaseResponse handler.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterHomeYPosition(ScopedId Id, double? Value) : IRequest<BaseResponse>;
