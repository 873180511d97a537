/*
 * MediatR request pairing a ScopedId with a nullable double for the solid infill extrusion
 * percent, answered by BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileInfillFSolidExtrusionFPercent(ScopedId Id, double? Value) : IRequest<BaseResponse>;
}
