/*
 * Value-equality record bundling a ScopedId with a nullable double, sent through MediatR for a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInset0EWCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
