/*
 * Parameterless MediatR query record whose handler returns a sequence of OperateMode entities
 * wrapped in BaseResponse.
 */
using Aura.Models.Entities.Project;
using MediatR;
using System.Collections.Generic;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    public record RequestGetOperateModeLists():IRequest<BaseResponse<IEnumerable<OperateMode>>>;
}
