/*
 * Defines a MediatR request that pairs a ScopedId with a nullable bool flag, answered with
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileDoZHop(
      ScopedId Id,
      bool? Value
  ) : IRequest<BaseResponse>;
}
