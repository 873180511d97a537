using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

/// <summary>
/// MediatR request committing the ExtrusionSpeedF setting of the Composite identified by Id.
/// </summary>
public record RequestCommitCompositeExtrusionSpeedF(ScopedId Id) : IRequest<BaseResponse>;
