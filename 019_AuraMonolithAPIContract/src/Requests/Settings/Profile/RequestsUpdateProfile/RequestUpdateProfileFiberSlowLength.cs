/*
 * Record sent through MediatR with a ScopedId and a nullable double. Sending it yields a
 * BaseResponse.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberSlowLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;
