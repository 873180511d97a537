/*
 * Replaces a project's settings set. The request's settings DTO is mapped synchronously by
 * SettingsSetMapper, and the result is written by the project repository's
 * UpdateProjectSettingsSetByIdAsync for the given project id, with the cancellation token passed
 * along. The outcome becomes a plain success flag. Exceptions, including any thrown by the mapper,
 * are logged to the console and returned as a failed response with the exception message.
 */
namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Models.Mappers;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;
using Aura.Util;

public class UpdateProjectSettingsSetHandler : IRequestHandler<UpdateProjectSettingsSetRequest, BaseResponse>
{
    /// <summary>
    /// Dependencies are protected virtual get-only properties that a subclass may override.
    /// </summary>
    protected virtual IProjectService _projectService { get; }
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual SettingsSetMapper _settingsSetMapper { get; }
    protected virtual ISettingSetRepository _settingsSetRepository { get; }
    protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }

    /// <summary>
    /// Leaves every dependency null; a derived type must supply them by overriding the properties.
    /// </summary>
    protected UpdateProjectSettingsSetHandler() { }

    public UpdateProjectSettingsSetHandler(
        IProjectService projectService,
        IProjectRepository projectRepository,
        SettingsSetMapper settingsSetMapper,
        ISettingSetRepository settingsSetRepository,
        IPrinterPropertiesRepository printerPropertiesRepository)
    {
        _projectService = projectService;
        _projectRepository = projectRepository;
        _settingsSetMapper = settingsSetMapper;
        _settingsSetRepository = settingsSetRepository;
        _printerPropertiesRepository = printerPropertiesRepository;
    }

    public async Task<BaseResponse> Handle(UpdateProjectSettingsSetRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Mapping sits inside the try, so a DTO that makes the mapper throw becomes a failed
            // response instead of an exception leaving the handler.
            var settingsSet = _settingsSetMapper.Map(request.SettingsSet);
            // The mapped settings set is written against request.ProjectId; the cancellation token
            // is forwarded so the repository can stop early.
            var result = await _projectRepository.UpdateProjectSettingsSetByIdAsync(request.ProjectId, settingsSet, cancellationToken);
            // Only the OK state of the repository result is reported back, with no payload.
            return new BaseResponse(result.IsOk());
        }
        catch (Exception ex)
        {
            // The same message goes to the console and into the response's errorMessage.
            Console.WriteLine($"UpdateProjectSettingsSetHandler exception: {ex.Message}");
            return new BaseResponse(false, errorMessage: ex.Message);
        }
    }

    /// <summary>
    /// Returns each protected property name as a string via nameof, so the strings track renames.
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectRepository => nameof(_projectRepository);
        public static string _settingsSetMapper => nameof(_settingsSetMapper);
        public static string _settingsSetRepository => nameof(_settingsSetRepository);
        public static string _printerPropertiesRepository => nameof(_printerPropertiesRepository);
    }
}
