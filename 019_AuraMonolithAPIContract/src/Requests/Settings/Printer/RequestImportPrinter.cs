/*
 * MediatR request carrying company, user, file path and an Overwrite flag, answered by its handler
 * with ImportPrinterResponse inside BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer;

public record RequestImportPrinter
(
    Guid CompanyId,
    Guid UserId,
    string FilePath,
    bool Overwrite
) : IRequest<BaseResponse<ImportPrinterResponse>>;
