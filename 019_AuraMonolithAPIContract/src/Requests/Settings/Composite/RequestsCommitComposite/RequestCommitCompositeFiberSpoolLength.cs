using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

/// <summary>
/// MediatR request committing the FiberSpoolLength setting of the Composite identified by Id.
/// </summary>
public record RequestCommitCompositeFiberSpoolLength(ScopedId Id) : IRequest<BaseResponse>;
