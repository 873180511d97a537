/*
 * MediatR request bundling a ScopedId with a nullable int Value; its response type is
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileMinLayerTimeForSlowing(ScopedId Id, int? Value)
    : IRequest<BaseResponse>;
