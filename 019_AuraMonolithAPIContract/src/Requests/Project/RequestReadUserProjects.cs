using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на получения всех проектов пользователя
/// </summary>
public class RequestReadUserProjects : IRequest<BaseResponse<ResponseProjects>>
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
    public RequestReadUserProjects(Guid userId, Guid companyId)
    {
        UserId = userId;
        CompanyId = companyId;
    }
}
