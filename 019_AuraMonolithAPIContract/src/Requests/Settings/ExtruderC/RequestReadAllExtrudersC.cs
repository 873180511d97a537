/*
 * A MediatR request scoped by company and user ids, answered by a BaseResponse that carries
 * ExtruderCDTOs.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;

public record RequestReadAllExtrudersC(Guid CompanyId, Guid UserId) : IRequest<BaseResponse<ExtruderCDTOs>>;
