/*
 * MediatR request that targets a profile by scoped id and gets a plain BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile;

public record RequestFixChangesProfile(ScopedId Id)
	: IRequest<BaseResponse>;
