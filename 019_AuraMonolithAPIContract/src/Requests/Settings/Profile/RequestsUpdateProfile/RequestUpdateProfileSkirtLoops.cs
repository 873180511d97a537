/*
 * A record holding a ScopedId and a nullable int, dispatched as a MediatR request that returns a
 * BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSkirtLoops(ScopedId Id, int? Value) : IRequest<BaseResponse>;
