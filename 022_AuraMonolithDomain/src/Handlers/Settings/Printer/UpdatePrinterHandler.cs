// path: Aura.Monolith.Domain/Handlers/Settings/Printer/UpdatePrinterHandler.cs

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Monolith.API.Contract.Requests.Settings.Printer;
    using Aura.Monolith.Domain.Mappers;
    using Aura.Monolith.Domain.Services.SettingServices;

    /// <summary>
    /// Handles RequestUpdatePrinter by mapping the whole submitted profile and passing it to the
    /// service's UpdateAsync.
    /// </summary>
    public class UpdatePrinterHandler :
        IRequestHandler<RequestUpdatePrinter, BaseResponse>
    {
        protected virtual PrinterPropertiesService _printerPropertiesService { get; }
        protected virtual PrinterPropertiesMapper _printerPropertiesMapper { get; }

        /// <summary>
        /// Leaves both dependencies null, so Handle only works if a subclass overrides the virtual
        /// properties.
        /// </summary>
        protected UpdatePrinterHandler()
        { }
        public UpdatePrinterHandler(PrinterPropertiesService printerPropertiesService, PrinterPropertiesMapper printerPropertiesMapper)
        {
            _printerPropertiesService = printerPropertiesService;
            _printerPropertiesMapper = printerPropertiesMapper;
        }

        public async Task<BaseResponse> Handle(RequestUpdatePrinter request, CancellationToken cancellationToken)
        {
            try
            {
                // Mapping happens inside the try, so a mapping failure is reported the same way as
                // a failed update.
                await _printerPropertiesService.UpdateAsync(_printerPropertiesMapper.Map(request.Printer));

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Every exception becomes a failure response carrying only its message.
                return new BaseResponse(false, ex.Message);
            }
        }

        public static class PrivateNames
        {
            public static string _printerPropertiesService => nameof(_printerPropertiesService);
            public static string _printerPropertiesMapper => nameof(_printerPropertiesMapper);
        }
    }
}
