/*
 * A MediatR request pairing a ScopedId with a nullable bool Value, so a sender can pass true,
 * false or null; the handler replies with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileEnableArcFitting(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
