/*
 * Resolves a profile for a project and mode through the project service and maps it to a
 * ProfileDTO. The request supplies company, user, project, mode, plastic and composite ids, which
 * are passed through unchanged. A result that is not ok, or has no payload, becomes a failed
 * response with "Profile not found". An exception becomes a failed response with the exception
 * message. Only the service and the profile mapper take part in Handle.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;
using Aura.Monolith.Domain.Services;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public class ReadGetProfileByModeHandler : IRequestHandler<RequestGetProfileByMode, BaseResponse<ProfileDTO>>
    {
        protected virtual IProfileRepository _profileRepository { get; } = null!;
        protected virtual ProjectMapper _projectMapper { get; } = null!;
        protected virtual ProfileMapper _profileMapper { get; } = null!;
        protected virtual IProjectService _projectService { get; } = null!; 
        
        /// <summary>
        /// Leaves all four dependencies at null!, so a subclass built this way must override the
        /// virtual properties before Handle runs.
        /// </summary>
        protected ReadGetProfileByModeHandler(){}
        
        public ReadGetProfileByModeHandler(IProfileRepository profileRepository,
            ProjectMapper projectMapper,
            ProfileMapper profileMapper, IProjectService projectService)
        {
            _profileRepository = profileRepository;
            _projectMapper = projectMapper;
            _profileMapper = profileMapper;
            _projectService = projectService;
        }

        public async Task<BaseResponse<ProfileDTO>> Handle(RequestGetProfileByMode request,
            CancellationToken cancellationToken)
        {
            try
            {
                var profileResult = await _projectService.GetProfileByMode(
                    request.CompanyId,
                    request.UserId,
                    request.ProjectId,
                    request.Mode,
                    request.PlasticId,
                    request.CompositeId);

                // Both checks are needed: an ok result with a null payload is treated the same as
                // a failure.
                if (profileResult.IsOk() && profileResult.Payload is not null)
                {
                    var profileDTO = _profileMapper.Map(profileResult.Payload);
                    return new BaseResponse<ProfileDTO>(true, profileDTO);
                }

                // This single message covers both a failed lookup and an empty payload, so callers
                // cannot tell them apart.
                return new BaseResponse<ProfileDTO>(false, null, "Profile not found");
            }
            catch (Exception e)
            {
                return new BaseResponse<ProfileDTO>(false, null, e.Message);
            }
        }
        
        /// <summary>
        /// Gives each property name as a string, so _profileRepository yields "_profileRepository".
        /// </summary>
        public static class PrivateNames
        {
            public static string _profileRepository => nameof(_profileRepository);
            public static string _projectMapper => nameof(_projectMapper);
            public static string _profileMapper => nameof(_profileMapper);
            public static string _projectService => nameof(_projectService);
        }
    }
}
