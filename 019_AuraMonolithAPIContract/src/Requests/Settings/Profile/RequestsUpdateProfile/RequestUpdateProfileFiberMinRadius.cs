/*
 * Defines a MediatR request that pairs a ScopedId with a nullable double and expects a
 * BaseResponse reply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileFiberMinRadius(
      ScopedId Id,
      double? Value
  ) : IRequest<BaseResponse>;
}
