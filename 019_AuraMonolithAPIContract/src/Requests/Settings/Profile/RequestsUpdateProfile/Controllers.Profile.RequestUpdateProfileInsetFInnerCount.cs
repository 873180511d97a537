/*
 * Record for MediatR holding a ScopedId and nullable int, expecting a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInsetFInnerCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
