/*
 * A MediatR request carrying a ScopedId and a nullable int for Inset0Speed, answered with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInset0Speed(ScopedId Id, int? Value)
  : IRequest<BaseResponse> { };
