/*
 * MediatR request pairing a ScopedId with a nullable bool Value, answered with BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
public record RequestUpdateProfileGenerateSupport(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
