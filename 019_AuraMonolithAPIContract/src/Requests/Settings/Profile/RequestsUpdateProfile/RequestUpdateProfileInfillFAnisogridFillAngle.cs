/*
 * A MediatR request carrying a ScopedId and a nullable int for InfillFAnisogridFillAngle, answered
 * with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFAnisogridFillAngle(ScopedId Id, int? Value)
  : IRequest<BaseResponse> { };
