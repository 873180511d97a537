/*
 * MediatR request record that carries a ScopedId and a nullable double, and whose handler must
 * produce a BaseResponse.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileOverhangInfillPExtrusionMult(ScopedId Id, double? Value) : IRequest<BaseResponse>;
