/*
 * Handles a project export request: it puts the request's project URL into a connection string as
 * its Data Source and passes that, with the company, user and project ids, to the project
 * service's export. The outcome becomes a success flag in a BaseResponse. Any exception is written
 * to the console and returned as a failed response carrying its message.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Microsoft.Extensions.Configuration;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using Aura.DB;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.Domain.Handlers.Project
{

    public class ExportProjectHandler : IRequestHandler<ExportProjectRequest, BaseResponse>
    {
        const string FILE_EXTENSION = ".auprojx";

        protected virtual IProjectService _projectService { get; }
        protected virtual ProjectMapper _projectMapper { get; }
        protected virtual DbConnection _dbConnection { get; }


        /// <summary>
        /// Leaves every property null; only subclasses can call it, and the virtual getters let
        /// them supply values.
        /// </summary>
        protected ExportProjectHandler() { }
        public ExportProjectHandler(ProjectMapper ProjectMapper, IProjectService projectService, IConfiguration configuration)
        {
            _projectMapper = ProjectMapper;
            _projectService = projectService;
            _dbConnection = new DbConnection();
            // Copies matching keys from the "DbConnection" configuration section onto the new
            // instance.
            configuration.GetSection("DbConnection").Bind(_dbConnection);
        }

        public async Task<BaseResponse> Handle(ExportProjectRequest request, CancellationToken cancellationToken)
        {
            try
            {
                var connectionStringBuilder = new System.Data.Common.DbConnectionStringBuilder();
                // The builder quotes the value, so a URL containing ';' stays one Data Source
                // entry.
                connectionStringBuilder["Data Source"] = request.ProjctUrl;
                string dbConnectionString = connectionStringBuilder.ConnectionString;

                var result = await _projectService.ExportProjectAsync(request.CompanyId, request.UserId, request.Id, dbConnectionString);
                // Only the result's success flag is passed on.
                return new BaseResponse(result.IsOk());
            }
            catch (Exception ex)
            {
                Console.WriteLine($"ExportProject exception: {ex.Message}");
                // The exception is not rethrown; its message becomes the response's error text.
                return new BaseResponse(false, ex.Message);
            }
        }

        /// <summary>
        /// Each member returns its property's name as text, e.g. "_projectService".
        /// </summary>
        public static class PrivateNames
        {
            public static string _projectService => nameof(_projectService);
            public static string _projectMapper => nameof(_projectMapper);
            public static string _dbConnection => nameof(_dbConnection);
        }
    }
}
