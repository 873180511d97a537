/*
 * Handles a create-printer request: it picks a target id, then either duplicates an existing
 * printer or creates a new one through the properties service. It can set the printer's type with
 * a second update call, then maps the entity to a DTO. Any exception along the way becomes an
 * unsuccessful BaseResponse carrying the exception message instead of propagating to the caller.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Printer;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer
{
    public class CreatePrinterHandler : IRequestHandler<RequestCreatePrinter, BaseResponse<PrinterDTO>>
    {
        /// <summary>
        /// These dependencies are virtual and get-only. The protected parameterless constructor
        /// leaves them unset, so Handle only works on instances built through the public
        /// constructor or on subclasses that override these properties.
        /// </summary>
        protected virtual PrinterPropertiesService _printerPropertiesService { get; }
        protected virtual PrinterPropertiesMapper _printerPropertiesMapper { get; }
        protected virtual ISlotExtruderMaterialRepository _slotExtruderMaterialRepository { get; }

        protected CreatePrinterHandler()
        {
        }

        public CreatePrinterHandler(
            PrinterPropertiesService printerPropertiesService,
            PrinterPropertiesMapper printerPropertiesMapper,
            ISlotExtruderMaterialRepository slotExtruderMaterialRepository)
        {
            _printerPropertiesService = printerPropertiesService;
            _printerPropertiesMapper = printerPropertiesMapper;
            _slotExtruderMaterialRepository = slotExtruderMaterialRepository;
        }

        public async Task<BaseResponse<PrinterDTO>> Handle(RequestCreatePrinter request, CancellationToken cancellationToken)
        {
            try
            {
                // A caller-supplied TargetId wins. Otherwise a new id is built from a fresh Guid
                // plus the request's company and user, with UserId asserted non-null.
                var targetId = request.Outer.TargetId ?? new ScopedId(Guid.NewGuid(), request.CompanyId, request.UserId!);
                // duplicate when OriginId present
                Entities.PrinterProperties newPrinter;
                // A non-null OriginId selects duplication of that printer into the target id.
                // Without one, a new printer is created under the target id.
                if (request.Outer.OriginId != null)
                {
                    newPrinter = await _printerPropertiesService.DuplicateAsync(request.Outer.OriginId, targetId, request.OriginalApTemplateId);
                }
                else
                {
                    newPrinter = await _printerPropertiesService.CreateAsync(targetId, request.OriginalApTemplateId);
                }


                // Type is applied after the create or duplicate step has returned, so an exception
                // from UpdateAsync still yields a failure response.
                if (request.Outer.Type.HasValue)
                {
                    newPrinter.Type = request.Outer.Type.Value;
                    await _printerPropertiesService.UpdateAsync(newPrinter);
                }

                var dto = _printerPropertiesMapper.Map(newPrinter);
                return new BaseResponse<PrinterDTO>(true, dto);
            }
            catch (Exception ex)
            {
                return new BaseResponse<PrinterDTO>(false, null, errorMessage: ex.Message);
            }
        }
    }
}
