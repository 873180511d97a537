/*
 * Body holding one printer Id; it does not implement IRequest, so RequestReadPrinterByIdInner
 * wraps it for dispatch.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestReadPrinterById
    {
        public Guid Id { get; }

        [JsonConstructor]
        public RequestReadPrinterById(Guid id)
        {
            Id = id;
        }
    }
}
