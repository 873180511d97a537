/*
 * Defines a MediatR request carrying a ScopedId and a nullable double, and its handler replies
 * with BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileSupportFillDensity(
      ScopedId Id,
      double? Value
  ) : IRequest<BaseResponse>;
}
