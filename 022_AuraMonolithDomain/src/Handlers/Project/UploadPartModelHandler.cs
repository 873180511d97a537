/*
 * Uploads a part's model text as a file. The request's model string is ASCII-encoded into a memory
 * stream and written through the file service to a path built from the company, user, project and
 * part ids, ending in part.STL. The write uses the token from the injected CancellationService,
 * not the cancellation token passed to Handle. A failed write returns a failure with the exception
 * message, and a successful one returns the written path.
 */
namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using MediatR;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Aura.Util;
using Util.Services.Files;
using System.Text;
using Aura.Monolith.Domain.Services.SettingServices;
using Monolith.Domain.Services.Entities;
using Services.Entities;
using Util.Services;

public class UploadPartModelHandler : IRequestHandler<UploadPartModelRequest, BaseResponse<UploadPartModelResponse>>
{
    /// <summary>
    /// These are plain readonly fields rather than virtual properties, so a subclass cannot replace
    /// them.
    /// </summary>
    private readonly ICompanyServiceM _companyService;
    private readonly IUserServiceM _userService;
    private readonly IDefaultSettingService _defaultSettingService;
    private readonly CancellationService _cancellationService;
    protected virtual IProjectService _projectService { get; }
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual ProjectMapper _projectMapper { get; }
    protected virtual IFileService _fileService { get; }

    /// <summary>
    /// Leaves every dependency null; derived types must supply the virtual properties by overriding
    /// them.
    /// </summary>
    protected UploadPartModelHandler() { }

    public UploadPartModelHandler(
        IProjectService projectService,
        IProjectRepository projectRepository,
        ICompanyServiceM companyService,
        IUserServiceM userService,
        IFileService fileService,
        IDefaultSettingService defaultSettingService,
        CancellationService cancellationService)
    {
        _projectService = projectService;
        _projectRepository = projectRepository;
        _companyService = companyService;
        _userService = userService;
        _fileService = fileService;
        _defaultSettingService = defaultSettingService;
        _cancellationService = cancellationService;
    }

    public async Task<BaseResponse<UploadPartModelResponse>> Handle(UploadPartModelRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Example: company 7, user 3, project 12 and part 5 give "7/3/12/5/part.STL"; the ids
            // are inserted verbatim with no escaping.
            var fileName = $"{request.companyId.ToString()}/{request.userId}/{request.projectId}/{request.partId}/part.STL";

            // Encoding.ASCII replaces any character outside the 7-bit range with '?', so only pure
            // ASCII model text is stored unchanged.
            var uploadTask = _fileService.WriteToAsync(fileName ?? "", new MemoryStream(Encoding.ASCII.GetBytes(request.model)),
                _cancellationService.Token);
            
            // The inner try catches upload failures and logs them with the target path, while the
            // outer catch handles exceptions raised before the await.
            try
            {
                await uploadTask;
            }
            catch (Exception e)
            {
                Console.WriteLine($"UploadPartModelResponse {fileName}: uploading  failed: {e.Message}");
                return new BaseResponse<UploadPartModelResponse>(false, errorMessage: e.Message);
            }

            // The response carries the same path string that was passed to WriteToAsync.
            return new BaseResponse<UploadPartModelResponse>(true, new UploadPartModelResponse(fileName));
            
        }
        catch (Exception ex)
        {
            // Catches failures before the upload is awaited, such as Encoding.ASCII.GetBytes
            // throwing on a null model or WriteToAsync throwing synchronously.
            Console.WriteLine($"UploadPartModelResponse exception: {ex.Message}");
            return new BaseResponse<UploadPartModelResponse>(false, errorMessage: ex.Message);
        }
    }

    /// <summary>
    /// Lists the virtual property names and the _cancellationService field name as strings via
    /// nameof.
    /// </summary>
    public static class PrivateNames
    {
        public static string _projectService => nameof(_projectService);
        public static string _projectRepository => nameof(_projectRepository);
        public static string _projectMapper => nameof(_projectMapper);
        public static string _fileService => nameof(_fileService);
        public static string _cancellationService => nameof(_cancellationService);
    }
}
