/*
 * MediatR delete request identified only by Id, with no user or company scope; the reply has no
 * payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using System;
using System.Text.Json.Serialization;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class RequestDeleteProject : IRequest<BaseResponse>
    {
        public Guid Id { get; }

        /// <summary>
        /// This is a plain assignment; the parentheses have no effect.
        /// </summary>
        [JsonConstructor]
        public RequestDeleteProject(Guid id) => (Id) = (id);
    }
}
