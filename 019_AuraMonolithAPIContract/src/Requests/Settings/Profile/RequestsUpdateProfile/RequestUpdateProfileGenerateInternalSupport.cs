/*
 * Immutable MediatR request that carries a ScopedId and a nullable bool; its reply type is
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateInternalSupport(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
