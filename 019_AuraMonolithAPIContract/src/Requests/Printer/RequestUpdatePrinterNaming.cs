/*
 * MediatR request naming a printer by Id, with optional PrinterModelId, Name and Description
 * setters that stay null when not given; its handler answers with BaseResponse<ResponsePrinter>.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestUpdatePrinterNaming: IRequest<BaseResponse<ResponsePrinter>>
    {
        public Guid Id { get; }
        public Guid? PrinterModelId { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }

        public RequestUpdatePrinterNaming(Guid id)
        {
            Id = id;
        }
    }
}
