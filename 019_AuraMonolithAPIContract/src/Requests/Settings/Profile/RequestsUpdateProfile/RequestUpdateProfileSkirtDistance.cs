/*
 * Defines a MediatR request pairing a ScopedId with a nullable double, answered with BaseResponse
 * through MediatR.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileSkirtDistance(
      ScopedId Id,
      double? Value
  ) : IRequest<BaseResponse>;
}
