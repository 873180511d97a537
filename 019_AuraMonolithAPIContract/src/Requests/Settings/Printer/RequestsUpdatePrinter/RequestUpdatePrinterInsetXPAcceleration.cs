using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

/// <summary>
/// Request to update the inset x p acceleration
/// </summary>
public record RequestUpdatePrinterInsetXPAcceleration(ScopedId Id, int? Value) : IRequest<BaseResponse>;
