using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Reset changes about profile's setup
    /// </summary>
    public record RequestResetChangesProfileSetup(ScopedId Id) : IRequest<BaseResponse>;
}
