/*
 * Record pairing a nullable double with a ScopedId as a MediatR request; its handler returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSelfSupportDistanceCoeff(ScopedId Id, double? Value) :
    IRequest<BaseResponse>;
