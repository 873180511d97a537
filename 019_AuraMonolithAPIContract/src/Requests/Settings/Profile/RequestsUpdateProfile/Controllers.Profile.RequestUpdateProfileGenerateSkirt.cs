/*
 * MediatR request carrying a ScopedId and a nullable bool, answered with BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateSkirt(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
