/*
 * Request pair for opening a project. OpenProjectRequest is the JSON body with project, user and
 * company ids; OpenProjectRequestInner wraps it with its own user and company ids and is the one
 * sent through MediatR to obtain an OpenProjectResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using System;
using System.Text.Json.Serialization;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class OpenProjectRequest
    {
        public Guid Id { get; }
        public Guid UserId { get; }
        public Guid CompanyId { get; }

        /// <summary>
        /// Lets System.Text.Json set the three get-only ids through this constructor.
        /// </summary>
        [JsonConstructor]
        public OpenProjectRequest(Guid id, Guid userId, Guid companyId) => (Id, UserId, CompanyId) = (id, userId, companyId);
    }

    /// <summary>
    /// The Outer body and this wrapper each hold their own UserId and CompanyId, and nothing here
    /// requires the two pairs to match.
    /// </summary>
    public class OpenProjectRequestInner : IRequest<BaseResponse<OpenProjectResponse>>
    {
        public OpenProjectRequest Outer { get; }
        public Guid UserId { get; }
        public Guid CompanyId { get; }

        /// <summary>
        /// Stores the outer request by reference without checking it for null.
        /// </summary>
        public OpenProjectRequestInner(OpenProjectRequest outer, Guid userId, Guid companyId) => (Outer, UserId, CompanyId) = (outer, userId, companyId);
    }
}
