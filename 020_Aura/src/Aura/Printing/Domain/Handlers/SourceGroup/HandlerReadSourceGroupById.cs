/*
 * Reads one source group by id, limited to the requested fields, and maps it into a response. The
 * repository status is copied into the base response first. The mapped group is attached only when
 * the read succeeded and actually found an entity, so a missing group yields a null payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;


using MediatR;

namespace Aura.Printing.Domain.Handlers.SourceGroup
{
    public class HandlerReadSourceGroupById : IRequestHandler<RequestReadSourceGroupByIdInner, BaseResponse<ResponseSourceGroup>>
    {

        private readonly ISourceGroupRepository _sourceGroupRepository;
        private readonly ISourceGroupMapper _sourceGroupMapper;

        public HandlerReadSourceGroupById(ISourceGroupRepository sourceGroupRepository,
            ISourceGroupMapper sourceGroupMapper)
        {
            _sourceGroupRepository = sourceGroupRepository;
            _sourceGroupMapper = sourceGroupMapper;
        }

        public async Task<BaseResponse<ResponseSourceGroup>> Handle(RequestReadSourceGroupByIdInner request, CancellationToken cancellationToken)
        {
            var res = await _sourceGroupRepository.ReadByIdAsync(request.Outer.Id, cancellationToken, request.NeedFields);
            // The mapper is never called with null, because the condition is checked before Map.
            return DBRequestWorker.Fill(DBRequestWorker.GetBaseResponse(res),
                res.IsOk() && res.Payload != null ?
                _sourceGroupMapper.Map(res.Payload) : null);
        }
    }
}
