/*
 * MediatR request that sends a ScopedId and a nullable double Value, expecting a BaseResponse
 * back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
public record RequestUpdateProfileFiberMaxArcSegmentLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;
