/*
 * An immutable MediatR request that pairs a ScopedId with an optional double and expects a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using FluentValidation;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterDefaultAccelerationX(
    ScopedId    Id,
    double? Value
) : IRequest<BaseResponse>;
