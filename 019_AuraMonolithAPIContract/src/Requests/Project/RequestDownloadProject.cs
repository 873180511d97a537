/*
 * MediatR request for downloading a project by Id, scoped by company and user and optionally
 * carrying a token, that answers with an OpenProjectResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using System;
using System.Text.Json.Serialization;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class RequestDownloadProject : IRequest<BaseResponse<OpenProjectResponse>>
    {
        public string Token { get; }

        /// <summary>
        /// Id, CompanyId and UserId have public setters, so they can be overwritten after
        /// deserialization, whereas Token and IncludeThreeMF are fixed once constructed.
        /// </summary>
        public Guid Id { get; set; }

        public Guid CompanyId { get; set; }

        public Guid UserId { get; set; }

        /// <summary>
        /// Whether the downloaded project includes its 3MF data. Defaults to true.
        /// </summary>
        public bool IncludeThreeMF { get; }

        /// <summary>
        /// Every parameter is optional; omitted Guids become Guid.Empty, the token becomes null and
        /// IncludeThreeMF becomes true.
        /// </summary>
        [JsonConstructor]
        public RequestDownloadProject(Guid id=default, Guid companyId=default, Guid userId=default, bool includeThreeMF=true, string token = null) => (Token, Id, CompanyId,UserId, IncludeThreeMF) = ( token, id, companyId, userId, includeThreeMF);
    }
}
