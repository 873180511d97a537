/*
 * Single-field update keyed by ScopedId; Value is a nullable double, so null is accepted.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterChamberHeatupSpeed(ScopedId Id, double? Value) : IRequest<BaseResponse>;
