/*
 * MediatR request pairing a ScopedId with a nullable bool, so Value can be true, false or null.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterUseJerks
(
    ScopedId Id,
    bool? Value
) : IRequest<BaseResponse>;
