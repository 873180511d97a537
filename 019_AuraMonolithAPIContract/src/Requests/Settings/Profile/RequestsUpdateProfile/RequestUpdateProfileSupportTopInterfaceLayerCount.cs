/*
 * MediatR request pairing a ScopedId with a nullable integer count of top support interface
 * layers.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
    public record RequestUpdateProfileSupportTopInterfaceLayerCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
}
