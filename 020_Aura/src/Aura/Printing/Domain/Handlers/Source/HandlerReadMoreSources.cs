/*
 * Returns one page of a company's sources. The company id and the wanted field set come from the
 * inner request, while page, page size, sort and search come from request.Outer. The repository
 * result is handed to DBRequestWorker.GR together with a lambda that maps each entity to a
 * response item.
 */
using Aura.API.Contract.Internal;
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
    public class HandlerReadMoreSources : IRequestHandler<RequestReadMoreSourcesInner, BaseResponse<ResponseSources>>
    {
        private readonly ISourceRepository _sourceRepository;
        private readonly ICancellationService _cancellationService;
        private readonly ISourceMapper _sourceMapper;

        public HandlerReadMoreSources(ISourceRepository sourceRepository, ICancellationService cancellationService, ISourceMapper sourceMapper)
        {
            _sourceRepository = sourceRepository;
            _cancellationService = cancellationService;
            _sourceMapper = sourceMapper;
        }

        public async Task<BaseResponse<ResponseSources>> Handle(RequestReadMoreSourcesInner request, CancellationToken cancellationToken)
        {
            // The token passed down is the one held by ICancellationService, not the
            // cancellationToken parameter of Handle.
            var readlRes = await _sourceRepository.ReadMoreByCompanyIdAsync(request.CompanyId, request.Outer.Page, request.Outer.PageSize, request.NeedFields, request.Outer.SortBy, request.Outer.SortMode, request.Outer.Search, _cancellationService.CancellationToken);
            var res = readlRes;
            return DBRequestWorker.GR(res, () =>
            {
                // Select is lazy, so _sourceMapper.Map runs only when the sequence is enumerated.
                return new ResponseSources(res.Payload!.Select(a =>
                {
                    return _sourceMapper.Map(a);
                }));
            });
        }
    }
}
