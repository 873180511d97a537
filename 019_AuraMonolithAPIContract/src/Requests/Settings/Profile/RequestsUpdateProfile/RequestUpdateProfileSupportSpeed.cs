/*
 * A MediatR request carrying a profile ScopedId and a nullable integer, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
