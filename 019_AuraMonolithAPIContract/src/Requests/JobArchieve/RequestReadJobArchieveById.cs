/*
 * Body holding one archive Id; it does not implement IRequest and is wrapped by
 * RequestReadJobArchieveByIdInner.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchieveById
    {
        public Guid Id { get; set; }

        public RequestReadJobArchieveById(Guid id)
        {
            Id = id;
        }
    }
}
