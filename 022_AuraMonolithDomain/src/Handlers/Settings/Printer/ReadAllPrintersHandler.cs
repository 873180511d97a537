// path: Aura.Monolith.Domain/Handlers/Settings/Printer/ReadAllPrintersHandler.cs

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using MediatR;
    using Aura.API.Contract.Internal.BaseResponse;
    using Aura.Models.DTO.Settings;
    using Aura.Monolith.API.Contract.Requests.Settings.Printer;
    using Aura.Monolith.Domain.Mappers;
    using Aura.Monolith.Domain.Repositories;

    /// <summary>
    /// Handles RequestReadAllPrinters by returning every printer the repository finds for the
    /// request's company and user, each mapped to a DTO.
    /// </summary>
    public class ReadAllPrintersHandler :
        IRequestHandler<RequestReadAllPrinters, BaseResponse<PrinterDTOs>>
    {
        protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }
        protected virtual PrinterPropertiesMapper _printerPropertiesMapper { get; }

        /// <summary>
        /// Leaves both dependencies null, so Handle only works if a subclass overrides the virtual
        /// properties.
        /// </summary>
        protected ReadAllPrintersHandler()
        { }
        public ReadAllPrintersHandler(IPrinterPropertiesRepository printerPropertiesRepository, PrinterPropertiesMapper printerPropertiesMapper)
        {
            _printerPropertiesRepository = printerPropertiesRepository;
            _printerPropertiesMapper = printerPropertiesMapper;
        }

        /// <summary>
        /// Gets all printers for user and company
        /// </summary>
        public async Task<BaseResponse<PrinterDTOs>> Handle(RequestReadAllPrinters request, CancellationToken cancellationToken)
        {
            try
            {
                // ToList runs the mapping inside the try, so a mapper exception is also reported
                // as a failed response. An empty result still succeeds, with an empty list.
                var printers = (await _printerPropertiesRepository.ReadByCompanyAndUserIdAsync(request.CompanyId, request.UserId))
                    .Select(a => _printerPropertiesMapper.Map(a))
                    .ToList();

                return new BaseResponse<PrinterDTOs>(true, new PrinterDTOs(printers));
            }
            catch (Exception ex)
            {
                // Any exception becomes a failure with no data and only the exception message.
                return new BaseResponse<PrinterDTOs>(false, null, ex.Message);
            }
        }

        /// <summary>
        /// The strings equal the property names, so renaming a property changes what these return.
        /// </summary>
        public static class PrivateNames
        {
            public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
            public static string _printerPropertiesMapper => nameof(_printerPropertiesMapper);
        }
    }
}
