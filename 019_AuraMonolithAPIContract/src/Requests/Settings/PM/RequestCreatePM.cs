/*
 * Declares a MediatR request answered with BaseResponse, carrying target, profile group, company
 * and user ids, with nullable PlasticID and CompositeId.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.PM
{
    public record RequestCreatePM(ScopedId TargetId,System.Guid ProfileGroupId,System.Guid? PlasticID,System.Guid? CompositeId,System.Guid CompanyId,System.Guid UserId) : IRequest<BaseResponse>;
}
