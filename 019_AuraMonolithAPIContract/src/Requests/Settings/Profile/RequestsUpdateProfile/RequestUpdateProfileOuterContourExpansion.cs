/*
 * Positional MediatR request record that carries a ScopedId and a nullable double and returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileOuterContourExpansion(ScopedId Id, double? Value) : IRequest<BaseResponse>;
