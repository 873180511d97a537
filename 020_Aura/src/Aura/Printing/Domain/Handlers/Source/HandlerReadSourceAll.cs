/*
 * Returns every source of a company in one response, with no paging, sorting or search. The
 * repository reads by company id with the requested field set. The lambda given to
 * DBRequestWorker.GR maps each entity through _sourceMapper.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using MediatR;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Mappers;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerReadSourceAll : IRequestHandler<RequestReadSourceAllInner, BaseResponse<ResponseSources>>
{
    private readonly ISourceRepository _sourceRepository;
    private readonly ISourceMapper _sourceMapper;

    public HandlerReadSourceAll(ISourceRepository sourceRepository, ISourceMapper sourceMapper)
    {
        _sourceRepository = sourceRepository;
        _sourceMapper = sourceMapper;
    }

    public async Task<BaseResponse<ResponseSources>> Handle(RequestReadSourceAllInner request, CancellationToken cancellationToken)
    {
        // Here the cancellationToken from Handle is passed, and in ReadByIdCompanyAsync it comes
        // before NeedFields in the argument order.
        var readlRes = await _sourceRepository.ReadByIdCompanyAsync(request.CompanyId, cancellationToken, request.NeedFields);
        var res = readlRes;
        return DBRequestWorker.GR(res, () =>
        {
            return new ResponseSources(res.Payload!.Select(a =>
            {
                return _sourceMapper.Map(a);
            }));
        });
    }
}
