/*
 * Same shape: a ScopedId plus a nullable double, sent through MediatR and answered with
 * BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterDefaultJerkZ(ScopedId Id, double? Value) : IRequest<BaseResponse>;
