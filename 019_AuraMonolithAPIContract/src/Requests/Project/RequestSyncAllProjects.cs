using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на синхронизацию проектов пользователя
/// </summary>
public class RequestSyncAllProjects : IRequest<BaseResponse>
{
    /// <summary>
    /// Токен
    /// </summary>
    public string Token { get; }
	/// <summary>
	/// Id пользователя
	/// </summary>
	public Guid UserId { get; }
	/// <summary>
	/// Id компании
	/// </summary>
	public Guid CompanyId { get; }
    /// <summary>
    /// Тип синхронизации
    /// </summary>
    public int Type { get; }
    /// <summary>
    /// Every parameter has a default, so a body missing any field still deserializes. Missing ids
    /// become Guid.Empty, Type becomes 0 and Token becomes null.
    /// </summary>
    [JsonConstructor]
    public RequestSyncAllProjects(Guid userId = default, Guid companyId = default, int type = 0, string token = null)
    {
        Token = token;
        UserId = userId;
        CompanyId = companyId;
        Type = type;
    }
}
