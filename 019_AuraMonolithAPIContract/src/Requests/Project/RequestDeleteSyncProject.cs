/*
 * MediatR delete request carrying an Id and a token string; its reply is a BaseResponse with no
 * payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System;
using System.Text.Json.Serialization;


namespace Aura.Monolith.API.Contract.Requests.Project
{
    public class RequestDeleteSyncProject : IRequest<BaseResponse>
    {
        public string Token { get; }
        public Guid Id { get; }

        /// <summary>
        /// The parameter order (id, token) differs from the tuple order (Token, Id), but each value
        /// is still paired with the matching property; an omitted id becomes Guid.Empty.
        /// </summary>
        [JsonConstructor]
        public RequestDeleteSyncProject(Guid id=default, string token=null) => (Token,Id) = (token, id);
    }
}
