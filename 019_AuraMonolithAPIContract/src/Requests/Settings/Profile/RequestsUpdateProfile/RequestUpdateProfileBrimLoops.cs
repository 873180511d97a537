/*
 * MediatR request record that carries a ScopedId and a nullable int and expects a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileBrimLoops(ScopedId Id, int? Value) : IRequest<BaseResponse>;
