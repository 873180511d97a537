/*
 * Body pairing a printer id with a string Payload, both set only through the JSON constructor;
 * RequestSendPayloadInner wraps it for dispatch.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestSendPayload
    {
        public Guid PrinterId { get; }
        public string Payload{ get; }
        
        [JsonConstructor]
        public RequestSendPayload(Guid printerId, string payload)
        {
            PrinterId = printerId;
            Payload = payload;
        }
    }
}
