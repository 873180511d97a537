/*
 * Replaces the project content of a source while enforcing a per-company storage limit. The source
 * is loaded first, and a failed or empty read is returned at once. When new content is supplied,
 * the company's stored total is read and the projected total is checked against the configured
 * limit. Only then does the source service store the content, and its result is mapped to the
 * response contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Configurations;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MediatR;
using Microsoft.Extensions.Configuration;
using IConfiguration = Microsoft.Extensions.Configuration.IConfiguration;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerUpdateSourceContentProject : IRequestHandler<RequestUpdateSourceContentProject, BaseResponse<ResponseSource>>
{
    private readonly ISourceMapper _sourceMapper;

    /// <summary>
    /// Read once in the constructor, so the size limit and project extension stay fixed for the
    /// lifetime of this handler instance.
    /// </summary>
    private readonly MonolithSettings _monolithSettings;

    private readonly ISourceServiceM _sourceService;
    private readonly ISourceRepository _sourceRepository;

    public HandlerUpdateSourceContentProject(ISourceMapper sourceMapper, IMonolithConfigurationService monolithConfigurationService, IConfiguration configuration, ISourceServiceM sourceService, ISourceRepository sourceRepository)
    {
        _sourceMapper = sourceMapper;
        _monolithSettings = monolithConfigurationService.GetSectionMonolithSettings(configuration);
        _sourceService = sourceService;
        _sourceRepository = sourceRepository;
    }

    public async Task<BaseResponse<ResponseSource>> Handle(RequestUpdateSourceContentProject request, CancellationToken cancellationToken)
    {
        // NeedFields is false; only CompanyId and ProjectFileSize of the loaded source are needed
        // below.
        RequestResult<Entities.Source> rrSource = await _sourceRepository.ReadAsync(request.Id, cancellationToken, false);

        if (!rrSource.IsOk() || rrSource.Payload == null)
        {
            return rrSource.GR<Entities.Source, ResponseSource>(() =>
            {
                return null;
            });
        }
        // The size check runs only when new content is sent; null content skips it and goes
        // straight to the service.
        if (request.ContentProject != null)
        {
            // The company's current total is needed to work out the total after the replacement.
            RequestResult<long> rrTotalSize = await _sourceRepository.ReadTotalSizeByCompanyIdAsync(rrSource.Payload.CompanyId, cancellationToken);
            if (!rrTotalSize.IsOk())
            {
                return rrTotalSize.GR<long, ResponseSource>(() =>
                {
                    return null;
                });
            }
            // The source's old size is removed from the total, with null treated as 0. Example:
            // total 900, old size 100 and new content 300 give 900 - 100 + 300 = 1100, which a
            // limit of 1000 rejects.
            long? thiss = rrTotalSize.Payload - (rrSource.Payload.ProjectFileSize ?? 0);
            long other = request.ContentProject.Length;
            thiss += other;
            // The comparison is strict, so a projected total exactly equal to the limit is
            // allowed.
            if (thiss > _monolithSettings.SourceTotalLimitInBytes)
            {
                return new BaseResponse<ResponseSource>(false, null, "Exceeding size limit");
            }
        }
        // The configured project extension is passed with the id and content, and the content may
        // be null here.
        UpdateProjectData file = new UpdateProjectData(request.Id, request.ContentProject, _monolithSettings.AuProjExtension);
        // rrSource is reused for the service result, which replaces the earlier read result.
        rrSource = await _sourceService.UpdateProjectAsync(file);
        RequestResult<Entities.Source> res = rrSource;
        return res.GR<Entities.Source, ResponseSource>(() =>
        {
            return _sourceMapper.Map(res.Payload);
        });
    }
}
