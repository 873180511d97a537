/*
 * Immutable MediatR request with a ScopedId and nullable bool, whose handler yields a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateSupportBottomInterface(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
