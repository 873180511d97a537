/*
 * A MediatR request carrying a ScopedId and a nullable int; its handler produces a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportBottomInterfaceLayerCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
