/*
 * A MediatR request that carries a profile's ScopedId and a nullable boolean, answered with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileDoRetractOnlyWhenCrossingPerimeters(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
