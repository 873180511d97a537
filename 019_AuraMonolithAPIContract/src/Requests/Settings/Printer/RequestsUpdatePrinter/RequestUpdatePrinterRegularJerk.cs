/*
 * Unlike the double-valued requests, Value here is a nullable int; answered with BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterRegularJerk(ScopedId Id, int? Value) : IRequest<BaseResponse>;
