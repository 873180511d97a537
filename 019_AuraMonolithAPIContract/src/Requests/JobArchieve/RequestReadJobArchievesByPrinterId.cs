/*
 * Archive listing body for one printer: PrinterId plus RequestReadMoreJobArchieves paging options
 * in Outer. It lacks IRequest and is wrapped by RequestReadJobArchievesByPrinterIdInner.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchievesByPrinterId
    {
        public Guid PrinterId { get; set; }
        public RequestReadMoreJobArchieves Outer { get; }

        public RequestReadJobArchievesByPrinterId(Guid printerId, RequestReadMoreJobArchieves outer)
        {
            PrinterId = printerId;
            Outer = outer;
        }
    }
}
