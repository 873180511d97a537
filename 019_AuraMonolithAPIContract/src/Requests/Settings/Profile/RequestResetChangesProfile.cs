using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Reset changes about Profile
    /// </summary>
    public record RequestResetChangesProfile(ScopedId Id) : IRequest<BaseResponse>;
}
