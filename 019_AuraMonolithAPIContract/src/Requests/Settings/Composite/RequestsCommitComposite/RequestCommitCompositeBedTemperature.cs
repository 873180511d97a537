/*
 * Immutable MediatR request that holds only a ScopedId and is sent to a handler that returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

public record RequestCommitCompositeBedTemperature(ScopedId Id) : IRequest<BaseResponse>;
