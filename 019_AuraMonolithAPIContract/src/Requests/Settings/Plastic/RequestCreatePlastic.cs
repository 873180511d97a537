/*
 * MediatR request that creates a plastic from a RequestCreateSettings payload plus user and
 * company ids, returning the PlasticDTO.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

/// <summary>
/// OriginalApTemplateId defaults to null, so callers may leave it out.
/// </summary>
public record RequestCreatePlastic
(
    Guid UserId,
    Guid CompanyId,
    RequestCreateSettings Outer,
    Guid? OriginalApTemplateId = null
) : IRequest<BaseResponse<PlasticDTO>>;
