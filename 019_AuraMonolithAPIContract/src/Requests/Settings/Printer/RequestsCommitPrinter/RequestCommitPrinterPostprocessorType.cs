using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter;

/// <summary>
/// MediatR request committing the PostprocessorType setting of the Printer identified by Id.
/// </summary>
public record RequestCommitPrinterPostprocessorType(ScopedId Id) : IRequest<BaseResponse>;
