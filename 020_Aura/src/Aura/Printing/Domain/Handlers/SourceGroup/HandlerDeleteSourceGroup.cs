/*
 * Deletes a source group by id through the service and maps whatever the service returns into the
 * response. Nothing here looks at, moves or deletes the sources that point to the group, and no
 * counts are adjusted.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;

using MediatR;



namespace Aura.Printing.Domain.Handlers.SourceGroup
{
    public class HandlerDeleteSourceGroup : IRequestHandler<RequestDeleteSourceGroup, BaseResponse<ResponseSourceGroup>>
    {
        private readonly ISourceGroupMapper _sourceGroupMapper;
        private readonly ISourceGroupServiceM _sourceGroupService;

        public HandlerDeleteSourceGroup(
            ISourceGroupMapper sourceGroupMapper,
            ISourceGroupServiceM sourceGroupService
        )
        {
            _sourceGroupMapper = sourceGroupMapper;
            _sourceGroupService = sourceGroupService;
        }

        public async Task<BaseResponse<ResponseSourceGroup>> Handle(RequestDeleteSourceGroup request, CancellationToken cancellationToken)
        {
           
            // The id comes straight from the request. Scoping by company, if any, happens outside
            // this handler.
            var res = await _sourceGroupService.DeleteAsync(request.Id);
            return DBRequestWorker.GR(res, () =>
            {
                return _sourceGroupMapper.Map(res.Payload);
            });
        }
    }
}
