/*
 * MediatR request to delete one plastic by its ScopedId, answered by BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

public record RequestDeletePlastic(ScopedId Id) : IRequest<BaseResponse>;
