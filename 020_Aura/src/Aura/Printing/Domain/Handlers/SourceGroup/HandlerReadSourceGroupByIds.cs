/*
 * Reads several source groups by a list of ids in one repository call and maps each into a
 * combined response. The status comes from the repository result. The payload is filled only on
 * success with a non-null list, and ids that match no group simply produce fewer items.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;


using MediatR;

namespace Aura.Printing.Domain.Handlers.SourceGroup
{
    public class HandlerReadSourceGroupByIds : IRequestHandler<RequestReadSourceGroupByIdsInner, BaseResponse<ResponseSourceGroups>>
    {
        private readonly ISourceGroupRepository _sourceGroupRepository;
        private readonly ISourceGroupMapper _sourceGroupMapper;

        public HandlerReadSourceGroupByIds(
            ISourceGroupRepository sourceGroupRepository, 
            ISourceGroupMapper sourceGroupMapper)
        {
            _sourceGroupRepository = sourceGroupRepository;
            _sourceGroupMapper = sourceGroupMapper;
        }

        public async Task<BaseResponse<ResponseSourceGroups>> Handle(RequestReadSourceGroupByIdsInner request, CancellationToken cancellationToken)
        {
            var res = await _sourceGroupRepository.ReadByIdsAsync(request.Outer.Ids, cancellationToken, request.NeedFields);
            // Select is deferred, so each group is mapped when the response is enumerated, not
            // here.
            return DBRequestWorker.Fill(DBRequestWorker.GetBaseResponse(res),
                res.IsOk() && res.Payload != null ?
                new ResponseSourceGroups (res.Payload.Select(a => _sourceGroupMapper.Map(a))) : null);
        }
    }
}
