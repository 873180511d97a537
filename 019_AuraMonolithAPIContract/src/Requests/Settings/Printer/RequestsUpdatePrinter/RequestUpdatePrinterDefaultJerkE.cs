/*
 * Carries a ScopedId and a nullable double to whichever MediatR handler returns a BaseResponse for
 * it.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using FluentValidation;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterDefaultJerkE(
    ScopedId    Id,
    double? Value
) : IRequest<BaseResponse>;
