/*
 * Defines a MediatR request carrying a ScopedId and a nullable double, and its handler returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileInfillPCellularFillAngle(
      ScopedId Id,
      double? Value
  ) : IRequest<BaseResponse>;
}
