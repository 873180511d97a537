using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Engine;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на получение шаблонов проектов
/// </summary>
public class RequestProjectTemplateEntitys : IRequest<BaseResponse<IEnumerable<ProjectTemplateDTO>>>
{
    /// <summary>
    /// Id пользователя
    /// </summary>
    public Guid UserId { get; }
    /// <summary>
    /// Id компании
    /// </summary>
    public Guid CompanyId { get; }

    /// <summary>
    /// System.Text.Json builds the object through this constructor. Parameter names must match the
    /// property names, ignoring case, or the ids stay Guid.Empty.
    /// </summary>
    [JsonConstructor]
    public RequestProjectTemplateEntitys(Guid userId, Guid companyId)
    {
        UserId = userId;
        CompanyId = companyId;
    }
}
