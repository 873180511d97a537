/*
 * MediatR request that names one plastic by ScopedId for fixing changes, answered by BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

public record RequestFixChangesPlastic(ScopedId Id) : IRequest<BaseResponse>;
