/*
 * A MediatR request holding a ScopedId and a nullable int; the handler replies with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberFinishMinLimitSpeed
    (ScopedId Id, int? Value) : IRequest<BaseResponse>;
