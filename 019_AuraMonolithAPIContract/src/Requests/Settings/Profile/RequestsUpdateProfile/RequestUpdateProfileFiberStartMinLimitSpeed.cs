/*
 * MediatR request holding a ScopedId and a nullable int Value; its handler replies with
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberStartMinLimitSpeed
    (ScopedId Id, int? Value)
    : IRequest<BaseResponse>;
