/*
 * MediatR request carrying a ScopedId and a nullable double; its handler answers with
 * BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterDefaultAccelerationZ(ScopedId Id, double? Value) : IRequest<BaseResponse>;
