/*
 * MediatR request with a company, a user and a file path, answered by a BaseResponse wrapping
 * ImportPlasticResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

public record RequestImportPlasticAp(Guid CompanyId, Guid UserId, string FilePath) : IRequest<BaseResponse<ImportPlasticResponse>>;
