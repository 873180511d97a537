/*
 * Defines a MediatR request whose Value is a nullable int rather than a double, sent with a
 * ScopedId.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileWipeTowerLoopsCount(
      ScopedId Id,
      int? Value
  ) : IRequest<BaseResponse>;
}
