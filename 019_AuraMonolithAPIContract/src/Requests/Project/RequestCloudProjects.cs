/*
 * MediatR request carrying only a token string and answering with ResponseProjects.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using System.Text.Json.Serialization;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class RequestCloudProjects : IRequest<BaseResponse<ResponseProjects>>
    {
        public string Token { get; }

        /// <summary>
        /// Because the token defaults to null, JSON without a token still deserializes and leaves
        /// Token null.
        /// </summary>
        [JsonConstructor]
        public RequestCloudProjects(string token = null) => Token = token;

    }
}
