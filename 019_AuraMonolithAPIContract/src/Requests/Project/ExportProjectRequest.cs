/*
 * MediatR request that carries user and company ids, an Id and a ProjctUrl string, and answers
 * with a BaseResponse that has no payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class ExportProjectRequest : IRequest<BaseResponse>
    {
        public Guid UserId { get; }

        public Guid CompanyId { get; }

        public Guid Id { get; }
        public string ProjctUrl { get; }

        /// <summary>
        /// Tuple deconstruction sets all four get-only properties in one statement; nothing is
        /// checked, so a null or empty URL is passed through as is.
        /// </summary>
        public ExportProjectRequest(Guid userId, Guid companyId, Guid id, string projctUrl) => (UserId, CompanyId, Id, ProjctUrl) = (userId, companyId, id, projctUrl);
    }
}
