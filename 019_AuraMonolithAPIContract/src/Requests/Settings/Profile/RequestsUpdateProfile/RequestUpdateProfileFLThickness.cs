/*
 * MediatR request record that carries a ScopedId and a nullable double, and whose handler replies
 * with a BaseResponse.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFLThickness(ScopedId Id, double? Value) : IRequest<BaseResponse>;
