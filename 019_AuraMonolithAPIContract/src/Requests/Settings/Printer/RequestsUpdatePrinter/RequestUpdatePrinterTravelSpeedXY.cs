/*
 * Unlike the double-valued requests, this one carries a nullable int alongside the ScopedId for
 * MediatR.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterTravelSpeedXY
(
    ScopedId Id,
    int? Value
) : IRequest<BaseResponse>;
