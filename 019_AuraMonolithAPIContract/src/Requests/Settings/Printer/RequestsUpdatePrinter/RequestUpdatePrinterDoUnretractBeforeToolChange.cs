/*
 * MediatR request pairing a ScopedId with a nullable bool, so Value may be null.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterDoUnretractBeforeToolChange(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
