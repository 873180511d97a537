/*
 * A record like the others here, but its value is a nullable int, so fractional values cannot be
 * sent; MediatR gets a BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberNormalMinLimitSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
