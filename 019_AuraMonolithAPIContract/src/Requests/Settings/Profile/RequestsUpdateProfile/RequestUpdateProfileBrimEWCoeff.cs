/*
 * Defines a MediatR request that carries a ScopedId and a nullable double, answered with
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileBrimEWCoeff(
      ScopedId Id,
      double? Value
  ) : IRequest<BaseResponse>;
}
