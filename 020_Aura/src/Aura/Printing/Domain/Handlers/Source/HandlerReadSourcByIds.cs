/*
 * Fetches the sources for the outer request's id list through the repository, limited to the
 * requested fields, then passes the result to DBRequestWorker.GR with a callback that maps each
 * payload entity into a ResponseSources list.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Mappers;
using Aura.Util;

namespace Aura.Printing.Domain.Handlers.Source;

/// <summary>
/// Looks up several sources by id at once and maps each one found.
/// </summary>
public class HandlerReadSourcByIds : IRequestHandler<RequestReadSourcesByIdsInner, BaseResponse<ResponseSources>>
{
    private readonly ISourceRepository _sourceRepository;
    private readonly ISourceMapper _sourceMapper;
    /// <summary>
    /// Supplies the cancellation token for the repository read; the token passed to Handle is not
    /// used.
    /// </summary>
    private readonly ICancellationService _cancellationService;

    public HandlerReadSourcByIds(ISourceRepository sourceRepository, ISourceMapper sourceMapper, ICancellationService cancellationService)
    {
        _sourceRepository = sourceRepository;
        _sourceMapper = sourceMapper;
        _cancellationService = cancellationService;
    }

    public async Task<BaseResponse<ResponseSources>> Handle(RequestReadSourcesByIdsInner request, CancellationToken cancellationToken)
    {
        // Uses the service's token rather than the handler's; NeedFields limits which columns are
        // loaded.
        var readlRes = await _sourceRepository.ReadByIdsAsync(request.Outer.Ids, _cancellationService.CancellationToken, request.NeedFields);
        var res = readlRes;
        return DBRequestWorker.GR(res, () =>
        {
            // Select is deferred, so each Map call runs only when this sequence is enumerated, not
            // when the callback returns it.
            return new ResponseSources(res.Payload!.Select(a =>
            {
                return _sourceMapper.Map(a);
            }));
        });
    }
}
