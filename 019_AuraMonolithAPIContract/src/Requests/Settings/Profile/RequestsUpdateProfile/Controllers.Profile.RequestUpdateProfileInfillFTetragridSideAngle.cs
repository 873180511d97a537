/*
 * MediatR request pairing a ScopedId with a nullable int, answered by one BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFTetragridSideAngle(ScopedId Id, int? Value) : IRequest<BaseResponse>;
