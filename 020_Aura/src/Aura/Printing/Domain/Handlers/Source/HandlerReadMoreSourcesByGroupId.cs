/*
 * Returns one page of the sources in a group, with paging, sort and search taken from
 * request.Outer as in the company listing. Unlike that listing, no company id or field set is
 * passed to the repository; the group id alone selects the rows.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Source
{
    public class HandlerReadMoreSourcesByGroupId : IRequestHandler<RequestReadMoreSourcesByGroupId, BaseResponse<ResponseSources>>
    {
        private readonly ISourceRepository _sourceRepository;
        private readonly ICancellationService _cancellationService;
        private readonly ISourceMapper _sourceMapper;

        public HandlerReadMoreSourcesByGroupId(ISourceRepository sourceRepository, ICancellationService cancellationService, ISourceMapper sourceMapper)
        {
            _sourceRepository = sourceRepository;
            _cancellationService = cancellationService;
            _sourceMapper = sourceMapper;
        }

        public async Task<BaseResponse<ResponseSources>> Handle(RequestReadMoreSourcesByGroupId request, CancellationToken cancellationToken)
        {
            // As in the company listing, the cancellation token comes from ICancellationService
            // rather than from the Handle parameter.
            var readlRes = await _sourceRepository.ReadMoreByGroupIdAsync(request.GroupId, request.Outer.Page, request.Outer.PageSize, request.Outer.SortBy, request.Outer.SortMode, request.Outer.Search, _cancellationService.CancellationToken);
            var res = readlRes;
            return DBRequestWorker.GR(res, () =>
            {
                // Payload is asserted non-null with !, and each entity is mapped through
                // _sourceMapper only as the lazy sequence is enumerated.
                return new ResponseSources(res.Payload!.Select(a =>
                {
                    return _sourceMapper.Map(a);
                }));
            });
        }
    }
}
