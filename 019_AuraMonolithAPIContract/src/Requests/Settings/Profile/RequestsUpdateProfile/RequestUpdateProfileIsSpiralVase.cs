/*
 * A MediatR request holding a ScopedId and a nullable bool Value, answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileIsSpiralVase(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
