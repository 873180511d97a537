/*
 * Declares a MediatR request carrying user and company Guids plus settings input, answered with a
 * BaseResponse wrapping a PrinterDTO.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models;
using Aura.Models.DTO;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer
{
    /// <summary>
    /// OriginalApTemplateId defaults to null, so callers may leave it out.
    /// </summary>
    public record RequestCreatePrinter(Guid UserId, Guid CompanyId, RequestCreateSettings Outer, Guid? OriginalApTemplateId = null) : IRequest<BaseResponse<PrinterDTO>>;
}
