/*
 * Immutable MediatR request holding a ScopedId and a nullable int value, sent to a handler that
 * returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFIsogridFillAngle(ScopedId Id, int? Value) : IRequest<BaseResponse>;
