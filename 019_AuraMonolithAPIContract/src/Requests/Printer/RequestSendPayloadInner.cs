/*
 * MediatR request wrapping a RequestSendPayload body with a user id; its handler returns
 * ResponseSendMessage directly, not inside a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestSendPayloadInner: IRequest<ResponseSendMessage>
    {
        public RequestSendPayload Outer { get; }
        public Guid UserId { get; }

        public RequestSendPayloadInner(RequestSendPayload outer, Guid userId)
        {
            Outer = outer;
            UserId = userId;
        }
    }
}
