/*
 * A MediatR request made of a ScopedId and a nullable bool, whose handler returns a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileIsUniversal(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
