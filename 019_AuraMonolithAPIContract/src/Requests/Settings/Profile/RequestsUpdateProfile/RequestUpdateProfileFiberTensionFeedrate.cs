/*
 * MediatR request pairing a ScopedId with a fiber tension feedrate as a nullable double.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileFiberTensionFeedrate(ScopedId Id, double? Value) : IRequest<BaseResponse>;
}
