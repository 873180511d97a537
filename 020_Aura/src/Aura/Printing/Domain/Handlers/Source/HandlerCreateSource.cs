/*
 * Creates a stored source for a company, but first checks that the company's total stored size
 * plus the new content stays within a configured limit. The limit and the two file extensions come
 * from settings that are read once, when the handler is built. After the service stores the
 * source, the handler raises the file count of the target group, if the request names one. The
 * response is built from the create result alone.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Configurations;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;


using MediatR;
using Microsoft.Extensions.Configuration;


namespace Aura.Printing.Domain.Handlers.Source
{
    public class HandlerCreateSource : IRequestHandler<RequestCreateSourceInner, BaseResponse<ResponseSource>>
    {
        private readonly ISourceMapper _sourceMapper;
        /// <summary>
        /// Holds the size limit and the two extensions passed on to the service for every request
        /// this handler serves.
        /// </summary>
        private readonly MonolithSettings _monolithSettings;
        private readonly ISourceServiceM _sourceService;
        private readonly ISourceRepository _sourceRepository;
        private readonly ISourceGroupRepository _sourceGroupRepository;
        private readonly ISourceGroupServiceM _sourceGroupService;


        public HandlerCreateSource(
            ISourceMapper sourceMapper
            , IMonolithConfigurationService monolithConfigurationService
            , IConfiguration configuration
            , ISourceServiceM sourceService
            , ISourceRepository sourceRepository
            , ISourceGroupRepository sourceGroupRepository
            , ISourceGroupServiceM sourceGroupService
            )
        {
            _sourceMapper = sourceMapper;
            // Settings are resolved once here, so a change to configuration reaches this handler
            // only when a new instance is built.
            _monolithSettings = monolithConfigurationService.GetSectionMonolithSettings(configuration);
            _sourceService = sourceService;
            _sourceRepository = sourceRepository;
            _sourceGroupRepository = sourceGroupRepository;
            _sourceGroupService = sourceGroupService;

        }

        public async Task<BaseResponse<ResponseSource>> Handle(RequestCreateSourceInner request, CancellationToken cancellationToken)
        {
            // A failed read stops the request before any size check or write happens.
            var totalBytesRes = await _sourceRepository.ReadTotalSizeByCompanyIdAsync(request.CompanyId, cancellationToken);
            if (!totalBytesRes.IsOk())
            {
                return new BaseResponse<ResponseSource>(false, null, "Could not get total bytes for company");
            }

            // A null project adds 0. For example, 900 already stored plus a code length of 80 and
            // a project length of 20 gives 1000.
            long fileSizeInBytes = totalBytesRes.Payload + request.ContentCode.Length + (request.ContentProject?.Length ?? 0);
            // The check is strictly greater, so a total exactly equal to the limit is still
            // accepted. With a limit of 1000, the 1000 above passes and 1001 would fail.
            if (fileSizeInBytes > _monolithSettings.SourceTotalLimitInBytes)
            {
                return new BaseResponse<ResponseSource>(false, null, "Exceeding size limit");
            }

            var inp = new CreateSourceData(
                request.CompanyId,
                request.UserId,
                request.ContentCode,
                request.ContentProject,
                request.Outer.GroupId,
                _monolithSettings.GCodeExtension,
                _monolithSettings.AuProjExtension
                );
            var res = await _sourceService.CreateAsync(inp);

            // The group count is raised only once the source is stored; a missing group leaves the
            // count unchanged.
            if (res.IsOk() && request.Outer.GroupId != null)
            {
                var group = await _sourceGroupRepository.ReadByIdAsync(request.Outer.GroupId.Value, cancellationToken);
                if (group.IsOk() && group.Payload != null)
                {
                    var p = group.Payload;
                    // The count is changed on the loaded entity and then written back. The outcome
                    // of this update does not change the response, which depends only on res.
                    p.FileCount++;
                    
                    await _sourceGroupService.UpdategAsync(p);
                }
            }

            return DBRequestWorker.GR(res, () =>
            {
                return _sourceMapper.Map(res.Payload);
            });
        }
    }
}
