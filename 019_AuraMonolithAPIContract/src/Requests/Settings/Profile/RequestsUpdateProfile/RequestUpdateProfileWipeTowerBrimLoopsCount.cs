/*
 * A MediatR request pairing a profile ScopedId with a nullable integer value, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileWipeTowerBrimLoopsCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
