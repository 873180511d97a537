/*
 * MediatR request keyed by company and user, answered by a BaseResponse wrapping PlasticDTOs.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

public record RequestReadAllPlastics(Guid CompanyId, Guid UserId) : IRequest<BaseResponse<PlasticDTOs>>;
