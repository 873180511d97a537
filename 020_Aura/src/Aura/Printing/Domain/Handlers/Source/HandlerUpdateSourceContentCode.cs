/*
 * Replaces a source's G-code content while keeping the company within its storage limit. The
 * source is read for its company id and current CodeFileSize, and then the company total is read.
 * The new total is checked against SourceTotalLimitInBytes before UpdateCodeData, which carries
 * the configured GCodeExtension, is passed to ISourceServiceM.UpdateCodeAsync. Each failure
 * returns early, and the final result is mapped to a ResponseSource through DBRequestWorker.GR.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using MediatR;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Microsoft.Extensions.Configuration;
using Aura.Printing.Domain.Configurations;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerUpdateSourceContentCode : IRequestHandler<RequestUpdateSourceContentCode, BaseResponse<ResponseSource>>
{
    private readonly ISourceMapper _sourceMapper;
    private readonly MonolithSettings _monolithSettings;
    private readonly ISourceServiceM _sourceService;
    private readonly ISourceRepository _sourceRepository;

    public HandlerUpdateSourceContentCode(ISourceMapper sourceMapper, IMonolithConfigurationService monolithConfigurationService, IConfiguration configuration, ISourceServiceM sourceService, ISourceRepository sourceRepository)
    {
        _sourceMapper = sourceMapper;
        _monolithSettings = monolithConfigurationService.GetSectionMonolithSettings(configuration);
        _sourceService = sourceService;
        _sourceRepository = sourceRepository;
    }

    public async Task<BaseResponse<ResponseSource>> Handle(RequestUpdateSourceContentCode request, CancellationToken cancellationToken)
    {
        var readRes = await _sourceRepository.ReadAsync(request.Id, cancellationToken);
        if (!readRes.IsOk() || readRes.Payload == null)
        {
            // The explicit type arguments are required because a lambda that only returns null
            // gives the compiler nothing to infer ResponseSource from.
            return DBRequestWorker.GR<Entities.Source, ResponseSource>(readRes, () =>
            {
                return null;
            });
        }
        var readSourceTotalSizeRes = await _sourceRepository.ReadTotalSizeByCompanyIdAsync(readRes.Payload.CompanyId, cancellationToken);
        if (!readSourceTotalSizeRes.IsOk())
        {
            return DBRequestWorker.GR<long, ResponseSource>(readSourceTotalSizeRes, () =>
            {
                return null;
            });
        }
        // The current file's size is subtracted so that content being replaced is not counted
        // twice. For example, a total of 1000 with CodeFileSize 200 and new content of length 300
        // gives 1100, which fails against a limit of 1000. A new length of 200 gives exactly 1000
        // and passes, because only a strictly greater value is rejected.
        if (readSourceTotalSizeRes.Payload - readRes.Payload!.CodeFileSize + request.ContentCode.Length > _monolithSettings.SourceTotalLimitInBytes)
        {
            return new BaseResponse<ResponseSource>(false, null, "Exceeding size limit");
        }
        var data = new UpdateCodeData(request.Id, request.ContentCode, _monolithSettings.GCodeExtension);
        var updateSourceResult = await _sourceService.UpdateCodeAsync(data);
        var res = updateSourceResult;
        return DBRequestWorker.GR(res, () =>
        {
            return _sourceMapper.Map(res.Payload!);
        });
    }
}
