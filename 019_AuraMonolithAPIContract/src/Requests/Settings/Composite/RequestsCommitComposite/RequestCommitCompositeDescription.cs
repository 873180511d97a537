using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

/// <summary>
/// MediatR request committing the Description setting of the Composite identified by Id.
/// </summary>
public record RequestCommitCompositeDescription(ScopedId Id) : IRequest<BaseResponse>;
