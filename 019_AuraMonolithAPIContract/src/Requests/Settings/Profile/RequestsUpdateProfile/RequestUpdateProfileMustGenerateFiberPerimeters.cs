/*
 * A MediatR request bundling a ScopedId with a nullable bool Value; because Value is nullable,
 * null can be sent, and the handler's result is a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileMustGenerateFiberPerimeters(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
