/*
 * Paging body scoped to a printer: PrinterId plus the shared RequestReadMoreJobs paging and sort
 * options in Outer. RequestReadMoreForPrinterInner wraps it for dispatch.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadMoreForPrinter
    {
        public Guid PrinterId { get; }
        public RequestReadMoreJobs Outer { get; }

        [JsonConstructor]
        public RequestReadMoreForPrinter(Guid printerId, RequestReadMoreJobs outer)
        {
            PrinterId = printerId;
            Outer = outer;
        }
    }
}
