/*
 * MediatR request that names one profile by its scoped id and gets a BaseResponse with no payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile;

public record RequestDeleteProfile(ScopedId Id)
	: IRequest<BaseResponse>;
