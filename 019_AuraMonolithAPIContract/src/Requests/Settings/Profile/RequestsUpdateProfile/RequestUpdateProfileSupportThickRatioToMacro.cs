/*
 * Pairs a ScopedId with a nullable int Value as a MediatR request that returns BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportThickRatioToMacro(ScopedId Id, int? Value)
    : IRequest<BaseResponse>;
