/*
 * MediatR request scoped by company and user ids, answered with PrinterDTOs in BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer;

public record RequestReadAllPrinters
(
    Guid CompanyId,
    Guid UserId
) : IRequest<BaseResponse<PrinterDTOs>>;
