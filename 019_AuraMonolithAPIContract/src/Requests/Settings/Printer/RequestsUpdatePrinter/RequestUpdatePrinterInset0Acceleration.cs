/*
 * A MediatR request pairing a ScopedId with a nullable int, so fractional values cannot be sent.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using FluentValidation;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterInset0Acceleration(
    ScopedId    Id,
    int? Value
) : IRequest<BaseResponse>;
