/*
 * Plain body object holding user and company ids; it implements no MediatR interface, so it cannot
 * be sent through the mediator.
 */
using Aura.API.Contract.Internal.BaseResponse;
using System;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class RemoveProjectCacheRequest
    {
        public Guid UserId { get; }
        public Guid CompanyId { get; }

        /// <summary>
        /// Lets System.Text.Json set the get-only properties through this constructor, matching
        /// parameter names to property names case-insensitively.
        /// </summary>
        [JsonConstructor]
        public RemoveProjectCacheRequest(Guid userId, Guid companyId)
        {
            UserId = userId;
            CompanyId = companyId;
        }
    }
}
