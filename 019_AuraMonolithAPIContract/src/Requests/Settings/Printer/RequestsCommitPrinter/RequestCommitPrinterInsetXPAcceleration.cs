using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter;

/// <summary>
/// MediatR request committing the InsetXPAcceleration setting of the Printer identified by Id.
/// </summary>
public record RequestCommitPrinterInsetXPAcceleration(ScopedId Id) : IRequest<BaseResponse>;
