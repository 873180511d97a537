/*
 * Same shape as RequestImportPrinter minus the Overwrite flag, answered with the same
 * ImportPrinterResponse type.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer;

public record RequestImportPrinterAp
(
    Guid CompanyId,
    Guid UserId,
    string FilePath
) : IRequest<BaseResponse<ImportPrinterResponse>>;
