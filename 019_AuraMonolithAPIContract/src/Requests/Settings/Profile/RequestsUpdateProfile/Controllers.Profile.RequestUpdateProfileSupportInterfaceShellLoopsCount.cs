/*
 * Immutable MediatR request carrying a ScopedId and nullable int, answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportInterfaceShellLoopsCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
