/*
 * Carries a ScopedId and a nullable int value through MediatR, and its handler replies with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using FluentValidation;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterOverhangSolidInfillAcceleration(
    ScopedId    Id,
    int? Value
) : IRequest<BaseResponse>;
