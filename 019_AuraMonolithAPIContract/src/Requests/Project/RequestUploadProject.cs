using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на загрузку проекта
/// </summary>
public class RequestUploadProject : IRequest<BaseResponse>
{ 
    /// <summary>
    /// Токен
    /// </summary>
    public string Token { get; }
    /// <summary>
    /// Id проекта
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Id компании
    /// </summary>
    public Guid CompanyId { get; set; }
    /// <summary>
    /// Id пользователя
    /// </summary>
    public Guid UserId { get; set; }
    /// <summary>
    /// Использовать 3mf для печати
    /// </summary>
    public bool IncludeThreeMF { get; }
    /// <summary>
    /// Defaults let a partial body deserialize. A missing includeThreeMF becomes true, not false,
    /// and missing ids become Guid.Empty. Id, CompanyId and UserId can still be set after
    /// construction.
    /// </summary>
    [JsonConstructor]
    public RequestUploadProject(Guid id = default, Guid companyId = default, Guid userId = default, bool includeThreeMF = true, string token = null)
    {
        Token = token;
        Id = id;
        CompanyId = companyId;
        UserId = userId;
        IncludeThreeMF = includeThreeMF;
    }
}
