/*
 * MediatR request pairing a ScopedId with a string Value, handled into a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterName(ScopedId Id, string Value) : IRequest<BaseResponse>;
