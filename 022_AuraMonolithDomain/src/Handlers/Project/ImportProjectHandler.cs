/*
 * Imports an uploaded project by writing its stream to a randomly named .auprojx file and handing
 * that file to the project service. The file goes under the folder from the ELECTRON_USER_DATA
 * environment variable plus the AuraFolder value bound from the "DbConnection" configuration
 * section. The file path becomes a "Data Source=" connection string, and the service imports from
 * it for the request's company and user. An imported entity is mapped to an OpenProjectResponse.
 * Any exception becomes a failed response carrying its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Util;
using MediatR;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using System.Buffers;
using System.Threading;
using System.Threading.Tasks;
using Aura.DB;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public class ImportProjectHandler : IRequestHandler<ImportProjectRequest, BaseResponse<OpenProjectResponse>>
    {

        protected virtual IProjectService _projectService { get; } = null!;
        private const string FILE_EXTENSION = ".auprojx";
        protected virtual ProjectMapper _projectMapper { get; } = null!;
        protected virtual DbConnection _dbConnection { get; } = null!;

        /// <summary>
        /// Leaves every dependency at its null! default, so a subclass built this way has to
        /// override the virtual properties before Handle can work.
        /// </summary>
        protected ImportProjectHandler() { }

        public ImportProjectHandler(ProjectMapper ProjectMapper, IProjectService projectService, IConfiguration configuration)
        {
            _projectMapper = ProjectMapper;
            _projectService = projectService;
            _dbConnection = new DbConnection();
            // Binding fills AuraFolder, which becomes the subfolder for the temporary project file
            // below.
            configuration.GetSection("DbConnection").Bind(_dbConnection);
        }

        public async Task<BaseResponse<OpenProjectResponse>> Handle(ImportProjectRequest request, CancellationToken cancellationToken)
        {
            OpenProjectResponse? response = null;
            try
            {
                var electronDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
                Console.WriteLine("ImportProjectHandler: electronDataPath: " + electronDataPath);
                // Create temp file in Electron data folder
                var tempProjectPath = Path.Combine(electronDataPath, _dbConnection.AuraFolder, Path.GetRandomFileName() + FILE_EXTENSION);
                
                // Disposing the stream closes the file before the import opens it through the
                // connection string.
                using (var file = File.Create(tempProjectPath))
                {
                    await request.Project.CopyToAsync(file);
                }
                
                // Build connection string from temp file path
                string connectionString = $"Data Source={tempProjectPath};";
                
                // Import project using the ProjectService
                RequestResult<Entities.Project> result = await _projectService
                    .ImportProjectAsync(request.CompanyId, request.UserId, request.Project.FileName, connectionString);
                
                // A result that is not ok raises nothing, so the handler still returns success
                // with a null payload.
                if (result.IsOk())
                {
                    response = _projectMapper.Map(result.Payload!);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ImportProject exception: " + e.Message);
                return new BaseResponse<OpenProjectResponse>(false, null, e.Message);
            }

            return new BaseResponse<OpenProjectResponse>(true, response);
        }
        
        /// <summary>
        /// Gives the property names as strings, so _projectService yields "_projectService" and so
        /// on.
        /// </summary>
        public static class PrivateNames
        {
            public static string _projectService => nameof(_projectService);
            public static string _projectMapper => nameof(_projectMapper);
            public static string _dbConnection => nameof(_dbConnection);
        }
    }
}
