/*
 * Looks up a source group by its name within the requesting company, reading only the requested
 * fields. The repository status fills the base response, and the mapped group is attached only
 * when the read succeeded and returned an entity. The same name under another company is not
 * matched, because the company id is passed to the lookup.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;


using MediatR;




namespace Aura.Printing.Domain.Handlers.SourceGroup
{
    public class HandlerReadSourceGroupByName : IRequestHandler<RequestReadSourceGroupByNameInner, BaseResponse<ResponseSourceGroup>>
    {

        private readonly ISourceGroupRepository _sourceGroupRepository;
        private readonly ISourceGroupMapper _sourceGroupMapper;

        public HandlerReadSourceGroupByName(ISourceGroupRepository sourceGroupRepository,
            ISourceGroupMapper sourceGroupMapper)
        {
            _sourceGroupRepository = sourceGroupRepository;
            _sourceGroupMapper = sourceGroupMapper;
        }

        public async Task<BaseResponse<ResponseSourceGroup>> Handle(RequestReadSourceGroupByNameInner request, CancellationToken cancellationToken)
        {
            // The name comes from the client-facing part, and the company id comes from the inner
            // envelope.
            var res = await _sourceGroupRepository.ReadSourceGroupByNameAsync(request.Outer.Name, request.CompanyId, cancellationToken, request.NeedFields);
            return DBRequestWorker.Fill(DBRequestWorker.GetBaseResponse(res),
                res.IsOk() && res.Payload != null ?
                _sourceGroupMapper.Map(res.Payload) : null);
        }
    }
}
