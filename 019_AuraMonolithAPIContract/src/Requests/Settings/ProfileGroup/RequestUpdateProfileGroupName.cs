/*
 * Declares a MediatR request carrying a ScopedId and a new string Value, answered with a
 * payload-free BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.ProfileGroup
{
    public record RequestUpdateProfileGroupName(ScopedId Id, string Value) : MediatR.IRequest<BaseResponse>;


}
