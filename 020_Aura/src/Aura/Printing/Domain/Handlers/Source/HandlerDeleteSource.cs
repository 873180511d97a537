/*
 * Deletes a source by id and then lowers the file count of the group it belonged to. The group is
 * updated only after the deletion returns the removed source, so the entity's GroupId is what
 * chooses which group to adjust. This mirrors the increment done when a source is created.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;


using MediatR;
using Microsoft.Extensions.Configuration;


namespace Aura.Printing.Domain.Handlers.Source
{
    public class HandlerDeleteSource : IRequestHandler<RequestDeleteSource, BaseResponse<ResponseSource>>
    {
        private readonly ISourceMapper _sourceMapper;
        private readonly ISourceServiceM _sourceService;
        private readonly ISourceGroupRepository _sourceGroupRepository;
        private readonly ISourceGroupServiceM _sourceGroupService;

        public HandlerDeleteSource(
            ISourceMapper sourceMapper,
            ISourceServiceM sourceService,
            ISourceGroupRepository sourceGroupRepository,
            ISourceGroupServiceM sourceGroupService
            )
        {
            _sourceMapper = sourceMapper;
            _sourceService = sourceService;
            _sourceGroupRepository = sourceGroupRepository;
            _sourceGroupService = sourceGroupService;

        }

        public async Task<BaseResponse<ResponseSource>> Handle(RequestDeleteSource request, CancellationToken cancellationToken)
        {
            var res = await _sourceService.DeleteAsync(request.Id);
            // A failed delete, or one that returns no source, ends the request with the service's
            // own message. No group is touched in that case.
            if (!res.IsOk() || res.Payload == null)
            {
                return new BaseResponse<ResponseSource>(false, null, res.AdditionalMessage);
            }
            var src = res.Payload;
            // A source with no group needs no count change.
            if(src.GroupId != null)
            {
                var group = await _sourceGroupRepository.ReadByIdAsync(src.GroupId.Value, cancellationToken);
                if (group.IsOk() && group.Payload != null)
                {
                    var p = group.Payload;
                    // Decrements the stored count by one. A missing group, or a failed read, is
                    // skipped silently and the deletion still succeeds.
                    p.FileCount--;
                    await _sourceGroupService.UpdategAsync(p);
                }
            }
            // The response reflects only the delete result, whatever happened to the group update.
            return DBRequestWorker.GR(res, () =>
            {
                return _sourceMapper.Map(res.Payload);
            });
        }
    }
}
