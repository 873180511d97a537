/*
 * MediatR request pairing a ScopedId with a nullable whole-number value for the anisogrid ribs
 * angle.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileInfillFAnisogridRibsAngle(ScopedId Id, int? Value) : IRequest<BaseResponse>;
}
