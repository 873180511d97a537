/*
 * Defines a MediatR request holding a ScopedId and a nullable double, which may be null, with a
 * BaseResponse reply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileHolesExpansion(
      ScopedId Id,
      double? Value
  ) : IRequest<BaseResponse>;
}
