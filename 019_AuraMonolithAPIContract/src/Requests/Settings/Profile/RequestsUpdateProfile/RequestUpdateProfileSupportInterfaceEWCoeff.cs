/*
 * Immutable MediatR request that pairs a ScopedId with a nullable double and yields a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportInterfaceEWCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
