/*
 * MediatR request naming one printer by Id; its handler answers with
 * BaseResponse<ResponsePrinterId> rather than a full printer response.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestDeletePrinter: IRequest<BaseResponse<ResponsePrinterId>>
    {
        public Guid Id { get; }

        [JsonConstructor]
        public RequestDeletePrinter(Guid id)
        {
            Id = id;
        }
    }
}
