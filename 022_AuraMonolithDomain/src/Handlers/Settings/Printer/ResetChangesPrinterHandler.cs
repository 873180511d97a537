// path: Aura.Monolith.Domain/Handlers/Settings/Printer/ResetChangesPrinterHandler.cs

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Monolith.API.Contract.Requests.Settings.Printer;
    using Aura.Monolith.Domain.Services.SettingServices;

    /// <summary>
    /// Handles RequestResetChangesPrinter by calling ResetHardAsync on the printer with the
    /// request's Id.
    /// </summary>
    public class ResetChangesPrinterHandler :
        IRequestHandler<RequestResetChangesPrinter, BaseResponse>
    {
        protected virtual PrinterPropertiesService _printerPropertiesService { get; }

        /// <summary>
        /// Leaves the service null, so Handle only works if a subclass overrides the virtual
        /// property.
        /// </summary>
        protected ResetChangesPrinterHandler()
        { }
        public ResetChangesPrinterHandler(PrinterPropertiesService printerPropertiesService)
        {
            _printerPropertiesService = printerPropertiesService;
        }

        public async Task<BaseResponse> Handle(RequestResetChangesPrinter request, CancellationToken cancellationToken)
        {
            try
            {
                await _printerPropertiesService.ResetHardAsync(request.Id);

                return new BaseResponse(true);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the reset, is returned as a failure carrying
                // only its message.
                return new BaseResponse(false, ex.Message);
            }
        }
        /// <summary>
        /// The string equals the property name and follows any rename.
        /// </summary>
        public static class PrivateNames
        {
            public static string _printerPropertiesService => nameof(_printerPropertiesService);
        }
    }
}
