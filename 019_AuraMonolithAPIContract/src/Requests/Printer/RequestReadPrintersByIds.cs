/*
 * Body holding a sequence of printer ids, stored as given; it does not implement IRequest and is
 * wrapped by RequestReadPrintersByIdsInner.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestReadPrintersByIds
    {
        public IEnumerable<Guid> Ids { get; }

        [JsonConstructor]
        public RequestReadPrintersByIds(IEnumerable<Guid> ids)
        {
            Ids = ids;
        }
    }
}
