/*
 * A MediatR request carrying a profile ScopedId and a nullable double, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileWipeTowerPosX(ScopedId Id, double? Value) : IRequest<BaseResponse>;
