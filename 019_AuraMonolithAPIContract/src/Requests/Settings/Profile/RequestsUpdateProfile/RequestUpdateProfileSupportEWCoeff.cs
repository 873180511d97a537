/*
 * A MediatR request pairing a profile ScopedId with a nullable double value, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportEWCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
