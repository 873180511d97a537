/*
 * MediatR request deleting one profile group by scoped id, answered with a plain BaseResponse.
 */
using MediatR;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;


namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup;

public record RequestDeleteProfileGroup(ScopedId Id) : IRequest<BaseResponse>;
