/*
 * MediatR request that pairs a ScopedId with a nullable AnisogridRibPlacement value and is
 * answered with a BaseResponse; two instances are equal when both fields match.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFAnisogridRibPlacement(ScopedId Id, AnisogridRibPlacement? Value)
	: IRequest<BaseResponse>;
