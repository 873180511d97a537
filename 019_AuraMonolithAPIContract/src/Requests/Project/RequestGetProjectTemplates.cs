/*
 * MediatR request with no parameters, answered with a BaseResponse wrapping a sequence of
 * ProjectTemplateDTO.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Engine;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Project;

public record RequestGetProjectTemplates() : IRequest<BaseResponse<IEnumerable<ProjectTemplateDTO>>>;
