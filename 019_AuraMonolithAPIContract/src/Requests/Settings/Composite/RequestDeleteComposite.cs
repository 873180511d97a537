/*
 * MediatR request keyed by a ScopedId, answered with an untyped BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite;

public record RequestDeleteComposite(ScopedId Id) : IRequest<BaseResponse>;
