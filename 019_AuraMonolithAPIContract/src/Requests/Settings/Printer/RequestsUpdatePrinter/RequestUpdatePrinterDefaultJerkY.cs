/*
 * A MediatR request holding a ScopedId and a nullable double; as a record, it compares by value.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using FluentValidation;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterDefaultJerkY(
    ScopedId    Id,
    double? Value
) : IRequest<BaseResponse>;
