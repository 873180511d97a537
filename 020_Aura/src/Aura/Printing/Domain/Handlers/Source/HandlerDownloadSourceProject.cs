/*
 * Serves a source's optional project file as a download. It follows the same path as the G-code
 * download but uses ProjectPath and ProjectFileName. A source with no project path fails before
 * any file is read, so the message distinguishes a missing project from an unreadable one.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Aura.Util.Services.Files;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerDownloadSourceProject : IRequestHandler<RequestDownloadSourceProject, BaseResponse<ResponseSourceFile>>
{
    private readonly ISourceRepository _repository;
    private readonly IFileService _fileService;

    public HandlerDownloadSourceProject(Repositories.ISourceRepository repository, IFileService fileService)
    {
        _repository = repository;
        _fileService = fileService;
    }

    public async Task<API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>> Handle(RequestDownloadSourceProject request, CancellationToken cancellationToken)
    {
        var readSourceRes = await _repository.ReadAsync(request.SourceId, cancellationToken);
        if (!readSourceRes.IsOk())
        {
            return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>(false, null, $"Could not find source with id {request.SourceId}");
        }
        var source = readSourceRes.Payload!;
        // ProjectPath is treated as nullable here, unlike CodePath in the G-code handler, so a
        // source without a project stops at this point.
        if (source.ProjectPath == null)
        {
            return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>(false, null, $"Source with id {request.SourceId} doesn't have a project file");
        }
        var projectBytes = await _fileService.ReadAsBytesAsync(source.ProjectPath, cancellationToken);
        if (projectBytes == null)
        {
            return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>(false, null, $"Could not read file byte at path {source.ProjectPath}");
        }
        // The ! on ProjectFileName relies on the name being set whenever ProjectPath is; only the
        // path is checked above.
        return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>(true, new ResponseSourceFile(projectBytes, source.ProjectFileName!, "application/octet-stream"));
    }
}
