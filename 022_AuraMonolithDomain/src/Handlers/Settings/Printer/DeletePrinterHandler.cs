/*
 * Deletes one printer by the request's id through the properties service and reports the outcome
 * as a BaseResponse. Any exception becomes a failure that carries its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    public class DeletePrinterHandler : IRequestHandler<RequestDeletePrinter, BaseResponse>
    {
        protected virtual PrinterPropertiesService _printerPropertiesService { get; }

        /// <summary>
        /// Leaves the service unset, so Handle then only works in subclasses that override the
        /// virtual property.
        /// </summary>
        protected DeletePrinterHandler()
        {
        }

        public DeletePrinterHandler(PrinterPropertiesService printerPropertiesService)
        {
            _printerPropertiesService = printerPropertiesService;
        }

        public async Task<BaseResponse> Handle(RequestDeletePrinter request, CancellationToken cancellationToken)
        {
            try
            {
                // Success is reported whenever DeleteAsync returns without throwing, and the
                // handler inspects no result.
                await _printerPropertiesService.DeleteAsync(request.Id);
                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                return new BaseResponse(false, ex.Message, null,null);
            }
        }
    }
}
