/*
 * MediatR request naming a printer by Id, its only constructor argument. FirmwareVersion,
 * FirmwareType and HardwareVersion are optional setters that stay null when left out; the handler
 * answers with BaseResponse<ResponsePrinter>.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestUpdatePrinterHard: IRequest<BaseResponse<ResponsePrinter>>
    {
        public Guid Id { get; }
        public string? FirmwareVersion { get; set; }
        public string? FirmwareType { get; set; }
        public string? HardwareVersion { get; set; }

        [JsonConstructor]
        public RequestUpdatePrinterHard(Guid id)
        {
            Id = id;
        }
    }
}
