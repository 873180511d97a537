/*
 * Record request carrying a ScopedId and a nullable double, resolved by a MediatR handler that
 * produces a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillPCellularExtrusionMultP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
