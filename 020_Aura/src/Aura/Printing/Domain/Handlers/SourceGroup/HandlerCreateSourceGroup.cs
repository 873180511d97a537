/*
 * Creates a source group from a request that carries the name and description in its outer part
 * and the company and user ids in its inner part. The group is created by the service, and the
 * mapper turns the stored group into the response.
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
    public class HandlerCreateSourceGroup : IRequestHandler<RequestCreateSourceGroupInner, BaseResponse<ResponseSourceGroup>>
    {
        private readonly ISourceGroupMapper _sourceGroupMapper;
        private readonly ISourceGroupServiceM _sourceGroupService;

        public HandlerCreateSourceGroup(
            ISourceGroupMapper sourceGroupMapper,
            ISourceGroupServiceM sourceGroupService
        )
        {
            _sourceGroupMapper = sourceGroupMapper;
            _sourceGroupService = sourceGroupService;
        }

        public async Task<BaseResponse<ResponseSourceGroup>> Handle(RequestCreateSourceGroupInner request, CancellationToken cancellationToken)
        {
           
            // Only the name and description come from the client-facing part, while ownership
            // comes from the inner envelope. Nothing sets a file count here.
            var inp = new CreateSourceGroupData(request.Outer.Name, request.Outer.Description, request.CompanyId, request.UserId);
            var res = await _sourceGroupService.CreateAsync(inp);
            return DBRequestWorker.GR(res, () =>
            {
                return _sourceGroupMapper.Map(res.Payload);
            });
        }
    }
}
