/*
 * Wraps a sequence of printer models and keeps the reference passed in rather than copying it.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponsePrinterModels
{
    public IEnumerable<ResponsePrinterModel> PrinterModels { get; }
    
    public ResponsePrinterModels(IEnumerable<ResponsePrinterModel> printerModels)
    {
        PrinterModels = printerModels;
    }
}
