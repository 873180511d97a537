/*
 * MediatR request message pairing a ScopedId with a nullable bool; its handler answers with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateFiberPerimeters(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
