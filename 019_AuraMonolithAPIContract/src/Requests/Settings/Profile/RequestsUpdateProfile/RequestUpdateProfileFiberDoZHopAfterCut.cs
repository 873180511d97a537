/*
 * Defines a MediatR request holding a ScopedId and a nullable bool, so the record accepts null,
 * with a BaseResponse reply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileFiberDoZHopAfterCut(
      ScopedId Id,
      bool? Value
  ) : IRequest<BaseResponse>;
}
