/*
 * Asks the project service for the current database version and returns it as a string inside a
 * BaseResponse. A failed service result returns the failure flag with an empty string. Any
 * exception is written to the console and returned as a failed response carrying the exception
 * message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Services;
using MediatR;
using System;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public class GetDbVersionHandler : IRequestHandler<GetDbVersionRequest, BaseResponse<string>>
    {
        protected virtual IProjectService _projectService { get; }
        protected virtual ProjectMapper _projectMapper { get; }

        protected GetDbVersionHandler()
        { }
        public GetDbVersionHandler(IProjectService projectService)
        {
            _projectService = projectService;
        }

        public async Task<BaseResponse<string>> Handle(GetDbVersionRequest request, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                Util.RequestResult<int> serviceResponse = await _projectService.CurrentDbVersion();
                if (serviceResponse.IsOk())
                {
                    // Payload is an int, so ToString renders it as digits; for example, version 42
                    // becomes "42".
                    BaseResponse<string> response = new BaseResponse<string>(serviceResponse.IsOk(), serviceResponse.Payload.ToString());
                    return response;
                }
                else
                {
                    BaseResponse<string> response = new BaseResponse<string>(serviceResponse.IsOk(), "");
                    return response;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("get db version exception: " + e.Message);
                BaseResponse<string> exceptionResponse = new BaseResponse<string>(false, "", errorMessage: e.Message);
                return exceptionResponse;
            }
        }

        /// <summary>
        /// Each property returns the literal name of the matching protected member.
        /// </summary>
        public static class PrivateNames
        {
            public static string _projectService { get { return "_projectService"; } }
        }
    }
}
