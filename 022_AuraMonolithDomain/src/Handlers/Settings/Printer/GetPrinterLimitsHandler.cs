/*
 * Fetches the printer limits from the properties service and wraps them in a BaseResponse,
 * returning a failure with the exception message when the lookup throws.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Models.DTO.Settings;
using Aura.Models;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using MediatR;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Services.SettingServices;
using System.Threading;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    public class GetPrinterLimitsHandler : IRequestHandler<RequestGetPrinterLimits, BaseResponse<PrinterLimits>>
    {
        protected virtual PrinterPropertiesService _printerPropertiesService { get; }

        protected GetPrinterLimitsHandler()
        {
        }

        public GetPrinterLimitsHandler(PrinterPropertiesService printerPropertiesService)
        {
            _printerPropertiesService = printerPropertiesService;
        }

        public async Task<BaseResponse<PrinterLimits>> Handle(RequestGetPrinterLimits request, CancellationToken cancellationToken)
        {
            try
            {
                // GetPrinterLimits is synchronous, so Task.Run moves it onto the thread pool. The
                // token only keeps the work from starting if it is already cancelled, and that
                // cancellation surfaces as a caught exception and a failure response.
                var limits = await Task.Run(() => _printerPropertiesService.GetPrinterLimits(), cancellationToken);
                return new BaseResponse<PrinterLimits>(true, limits);
            }
            catch (Exception ex)
            {
                return new BaseResponse<PrinterLimits>(false, null, ex.Message, null, null);
            }
        }
    }
}
