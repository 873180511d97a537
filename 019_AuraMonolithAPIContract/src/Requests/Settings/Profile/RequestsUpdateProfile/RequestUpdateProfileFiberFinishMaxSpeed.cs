/*
 * A MediatR request sending a ScopedId and a nullable int, with a BaseResponse as reply.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberFinishMaxSpeed
    (ScopedId Id, int? Value) : IRequest<BaseResponse>;
