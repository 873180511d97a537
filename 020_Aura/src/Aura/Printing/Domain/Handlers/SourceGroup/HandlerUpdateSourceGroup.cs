/*
 * Renames a source group and changes its description through one service call, then maps the
 * updated group into the response. Only the name and description are passed on, so the file count,
 * owner and other fields cannot be changed through this handler. The service result alone decides
 * success.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;


using MediatR;

namespace Aura.Printing.Domain.Handlers.SourceGroup
{
    public class HandlerUpdateSourceGroup : IRequestHandler<RequestUpdateSourceGroup, BaseResponse<ResponseSourceGroup>>
    {
        private readonly ISourceGroupServiceM _sourceGroupService;
        private readonly ISourceGroupMapper _sourceGroupMapper;

        public HandlerUpdateSourceGroup(
            ISourceGroupServiceM sourceGroupService, 
            ISourceGroupMapper sourceGroupMapper)
        {
            _sourceGroupService = sourceGroupService;
            _sourceGroupMapper = sourceGroupMapper;
        }

        public async Task<BaseResponse<ResponseSourceGroup>> Handle(RequestUpdateSourceGroup request, CancellationToken cancellationToken)
        {
         
            // Count changes go through a separate group update used by the source handlers, not
            // through this naming update.
            var res = await _sourceGroupService.UpdateNamingAsync(request.Id, request.Name, request.Description);
            return DBRequestWorker.GR(res, () =>
            {
                return _sourceGroupMapper.Map(res.Payload);
            });
        }
    }
}
