using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Fix changes about Profile's setup
    /// </summary>
    public record RequestFixChangesProfileSetup(ScopedId Id) : IRequest<BaseResponse>;
}
