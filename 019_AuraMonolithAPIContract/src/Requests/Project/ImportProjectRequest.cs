/*
 * MediatR request that carries an uploaded project file with user and company ids and answers with
 * an OpenProjectResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using Microsoft.AspNetCore.Http;
using System;
using System.Text.Json.Serialization;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class ImportProjectRequest : IRequest<BaseResponse<OpenProjectResponse>>
    {
        public Guid UserId { get; }
        public Guid CompanyId { get; }

        /// <summary>
        /// The getter is virtual, so a derived class can supply a different file.
        /// </summary>
        public virtual IFormFile Project { get; }

        /// <summary>
        /// Stores all three arguments unchanged; a null file is accepted here.
        /// </summary>
        public ImportProjectRequest(Guid userId, Guid companyId, IFormFile project) => (UserId, CompanyId, Project) = (userId, companyId, project);
    }
}
