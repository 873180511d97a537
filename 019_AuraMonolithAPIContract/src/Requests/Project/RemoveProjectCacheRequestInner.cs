/*
 * MediatR request carrying the same two ids as RemoveProjectCacheRequest; its handler answers with
 * a BaseResponse that has no payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class RemoveProjectCacheRequestInner : IRequest<BaseResponse>
    {
        public Guid UserId { get; }
        public Guid CompanyId { get; }

        public RemoveProjectCacheRequestInner(Guid userId, Guid companyId) => (UserId, CompanyId) = (userId, companyId);
    }
}
