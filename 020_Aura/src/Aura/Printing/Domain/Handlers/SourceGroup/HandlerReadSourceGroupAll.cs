/*
 * Lists every source group of the requesting company. The repository reads only the fields the
 * request asks for, and each entity is mapped into one combined response. When the read fails or
 * returns nothing, the base response still carries the repository's status, but the payload is
 * null.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;


using MediatR;

namespace Aura.Printing.Domain.Handlers.SourceGroup
{
    public class HandlerReadSourceGroupAll : IRequestHandler<RequestReadSourceGroupAllInner, BaseResponse<ResponseSourceGroups>>
    {

        private readonly ISourceGroupRepository _sourceGroupRepository;
        private readonly ISourceGroupMapper _sourceGroupMapper;

        public HandlerReadSourceGroupAll(ISourceGroupRepository sourceGroupRepository,
            ISourceGroupMapper sourceGroupMapper)
        {
            _sourceGroupRepository = sourceGroupRepository;
            _sourceGroupMapper = sourceGroupMapper;
        }

        public async Task<BaseResponse<ResponseSourceGroups>> Handle(RequestReadSourceGroupAllInner request, CancellationToken cancellationToken)
        {
            var res = await _sourceGroupRepository.ReadPrintJobSourceGroupAllAsync(request.CompanyId, cancellationToken, request.NeedFields);
            // The payload is built only when the read succeeded with a non-null list. An empty
            // list gives an empty collection, not null. Select is lazy, so mapping runs when the
            // collection is enumerated.
            return DBRequestWorker.Fill(DBRequestWorker.GetBaseResponse(res),
                res.IsOk() && res.Payload != null ?
                new ResponseSourceGroups(res.Payload.Select(a => _sourceGroupMapper.Map(a))) : null);
        }
    }
}
