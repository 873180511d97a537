/*
 * Carries a ScopedId and a nullable int Value as a MediatR request whose reply is BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberNormalMaxSpeed(ScopedId Id, int? Value)
    : IRequest<BaseResponse>;
