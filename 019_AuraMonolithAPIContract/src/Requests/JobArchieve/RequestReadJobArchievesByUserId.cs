/*
 * Archive listing body for one user: UserId plus RequestReadMoreJobArchieves paging options in
 * Outer. It lacks IRequest and is wrapped by RequestReadJobArchievesByUserIdInner.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchievesByUserId
    {
        public Guid UserId { get; set; }
        public RequestReadMoreJobArchieves Outer { get; }

        public RequestReadJobArchievesByUserId(
            Guid userId,
            RequestReadMoreJobArchieves outer)
        {
            UserId = userId;
            Outer = outer;
        }
    }
}
