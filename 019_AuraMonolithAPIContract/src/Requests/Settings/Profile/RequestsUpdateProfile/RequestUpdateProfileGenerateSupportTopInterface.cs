/*
 * A MediatR request pairing a profile ScopedId with a nullable boolean value, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateSupportTopInterface(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
