/*
 * MediatR request pairing a ScopedId with a nullable double for the cellular infill speed
 * coefficient.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileInfillFCellularSpeedCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
}
