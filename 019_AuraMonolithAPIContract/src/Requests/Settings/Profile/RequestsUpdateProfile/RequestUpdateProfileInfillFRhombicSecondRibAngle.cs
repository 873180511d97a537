/*
 * MediatR request whose Value is a nullable int rather than a double, paired with a ScopedId and
 * answered by BaseResponse.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFRhombicSecondRibAngle(ScopedId Id, int? Value) : IRequest<BaseResponse>;
