/*
 * MediatR request pairing a ScopedId with a nullable int; its handler returns BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterTravelSpeedZ(ScopedId Id, int? Value) : IRequest<BaseResponse>;
