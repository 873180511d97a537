/*
 * MediatR request carrying a ScopedId and a nullable int Value, answered with BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
public record RequestUpdateProfileFLSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
