/*
 * A MediatR request carrying a ScopedId and a nullable bool, handled to produce a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateFiberInfill(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
