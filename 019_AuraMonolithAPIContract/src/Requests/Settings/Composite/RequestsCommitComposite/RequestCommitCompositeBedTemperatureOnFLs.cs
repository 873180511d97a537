/*
 * MediatR request with the same shape as the bed temperature commit: just a ScopedId, answered
 * with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;

public record RequestCommitCompositeBedTemperatureOnFLs(ScopedId Id) : IRequest<BaseResponse>;
