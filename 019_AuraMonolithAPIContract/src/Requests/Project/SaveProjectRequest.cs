using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings.TypedProfiles;
using Aura.Models.Entities;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.Project;

/// <summary>
/// Запрос на сохранение проекта
/// </summary>
public class SaveProjectRequest
{
    /// <summary>
    /// Id проекта
    /// </summary>
    public Guid ProjectId { get; init; }
    /// <summary>
    /// Название проекта
    /// </summary>
    public string ProjectName { get; init; }
    /// <summary>
    /// Id пользователя
    /// </summary>
    public Guid UserId { get; init; }
    /// <summary>
    /// Id компании
    /// </summary>
    public Guid CompanyId { get; init; }

    /// <summary>
    /// Параметры проекта
    /// </summary>
    public ProjectSettingsDTO ProjectSettings { get; init; }
    /// <summary>
    /// Быстрый профиль
    /// </summary>
    public IEnumerable<SpeedyProfileDTO> SpeedyProfiles { get; init; }
    /// <summary>
    /// Усиленный профиль
    /// </summary>
    public IEnumerable<ReinForcedProfileDTO> ReinForcedProfiles { get; init; }
    /// <summary>
    /// Фортифицированный профиль
    /// </summary>
    public IEnumerable<FortifiedProfileDTO> FortifiedProfiles { get; init; }

    /// <summary>
    /// Данные проекта
    /// </summary>
    public ProjectDataDTO ProjectData { get; init; }
    /// <summary>
    /// Результат сегментации
    /// </summary>
    public IGenerationResult SlicingResult { get; init; }

    /// <summary>
    /// Миниатюра 56
    /// </summary>
    public string Thumbnail56 { get; init; }
    /// <summary>
    /// Миниатюра 80
    /// </summary>
    public string Thumbnail80 { get; init; }
    /// <summary>
    /// Миниатюра 256
    /// </summary>
    public string Thumbnail256 { get; init; }

    /// <summary>
    /// Режим печати
    /// </summary>
    public string PrintMode { get; init; }

    /// <summary>
    /// Версия проекта
    /// </summary>
    public long Version { get; init; }

    /// <summary>
    /// UserId and CompanyId are not constructor parameters, so this constructor never assigns them.
    /// Thumbnails, PrintMode and the three profile lists default to null rather than empty, and
    /// Version defaults to 0.
    /// </summary>
    [JsonConstructor]
    public SaveProjectRequest(Guid projectId, string projectName, ProjectSettingsDTO projectSettings, ProjectDataDTO projectData, IGenerationResult slicingResult,
        string thumbnail56 = null, string thumbnail80 = null, string thumbnail256 = null, string printMode = null, long version = 0, 
        IEnumerable<SpeedyProfileDTO> speedyProfiles = null, IEnumerable<ReinForcedProfileDTO> reinForcedProfiles = null, IEnumerable<FortifiedProfileDTO> fortifiedProfiles = null)
    {
        ProjectId = projectId;
        ProjectName = projectName;
        ProjectSettings = projectSettings;
        // Any of these profile lists may be null when absent from the body, so readers must treat
        // null as no profiles of that kind.
        SpeedyProfiles = speedyProfiles;
        ReinForcedProfiles = reinForcedProfiles;
        FortifiedProfiles = fortifiedProfiles;
        ProjectData = projectData;
        SlicingResult = slicingResult;
        Thumbnail56 = thumbnail56;
        Thumbnail80 = thumbnail80;
        Thumbnail256 = thumbnail256;
        PrintMode = printMode;
        Version = version;
    }
}

/// <summary>
/// Запрос на сохранения проекта
/// </summary>
public class SaveProjectRequestInner : IRequest<BaseResponse>
{
    /// <summary>
    /// Внешний объект запроса
    /// </summary>
    public SaveProjectRequest Outer { get;}
    /// <summary>
    /// Id пользователя
    /// </summary>
    public Guid UserId { get; }
    /// <summary>
    /// Id компании
    /// </summary>
    public Guid CompanyId { get; }
    /// <summary>
    /// Pairs the deserialized body with user and company ids supplied separately. These are the ids
    /// this request exposes, and they need not equal Outer.UserId or Outer.CompanyId, which the
    /// outer constructor leaves unset.
    /// </summary>
    public SaveProjectRequestInner(SaveProjectRequest outer, Guid userId, Guid companyId)
    {
        Outer = outer;
        UserId = userId;
        CompanyId = companyId;
    }
}
