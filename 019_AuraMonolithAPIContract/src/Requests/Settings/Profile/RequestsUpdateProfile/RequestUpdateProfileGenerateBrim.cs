/*
 * A MediatR request that carries a ScopedId and a nullable bool; its handler returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateBrim(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
