/*
 * MediatR request pairing a ScopedId with a nullable integer for the infill ratio to macro
 * setting.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileInfillRatioToMacro(ScopedId Id, int? Value) : IRequest<BaseResponse>;
}
