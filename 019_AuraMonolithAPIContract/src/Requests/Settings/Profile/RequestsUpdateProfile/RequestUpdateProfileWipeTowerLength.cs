/*
 * A MediatR request with a ScopedId and a nullable double Value, resolved to a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileWipeTowerLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;
