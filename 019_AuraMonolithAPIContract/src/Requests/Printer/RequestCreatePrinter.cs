/*
 * Body for creating a printer: PrinterModelId and Name come through the JSON constructor, while
 * the optional Description is filled through its setter and stays null when absent.
 * RequestCreatePrinterInner wraps it.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestCreatePrinter
    {
        public Guid PrinterModelId { get; }
        public string Name { get; }
        public string? Description { get; set; }

        [JsonConstructor]
        public RequestCreatePrinter(Guid printerModelId, string name)
        {
            PrinterModelId = printerModelId;
            Name = name;
        }
    }
}
