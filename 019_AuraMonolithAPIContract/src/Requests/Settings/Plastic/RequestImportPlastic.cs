/*
 * MediatR request that imports a plastic from a file path for a company and user, returning an
 * ImportPlasticResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

/// <summary>
/// CompanyId comes before UserId, and Overwrite is a required flag with no default.
/// </summary>
public record RequestImportPlastic
(
    Guid CompanyId,
    Guid UserId,
    string FilePath,
    bool Overwrite
) : IRequest<BaseResponse<ImportPlasticResponse>>;
