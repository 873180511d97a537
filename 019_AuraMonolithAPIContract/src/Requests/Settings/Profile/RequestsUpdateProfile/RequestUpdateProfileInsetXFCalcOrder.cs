/*
 * A MediatR request carrying a ScopedId and a nullable int Value; equality compares both Id and
 * Value, and a BaseResponse comes back from the handler.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInsetXFCalcOrder(ScopedId Id, int? Value) : IRequest<BaseResponse>;
