/*
 * Returns one source by id. The id comes from request.Outer and the field set from the inner
 * request. The lambda given to DBRequestWorker.GR maps the entity that was read to a
 * ResponseSource.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerReadSourceById : IRequestHandler<RequestReadSourceByIdInner, BaseResponse<ResponseSource>>
{
    private readonly ISourceRepository _sourceRepository;
    private readonly ISourceMapper _sourceMapper;

    public HandlerReadSourceById(ISourceRepository sourceRepository, ISourceMapper sourceMapper)
    {
        _sourceRepository = sourceRepository;
        _sourceMapper = sourceMapper;
    }

    public async Task<BaseResponse<ResponseSource>> Handle(RequestReadSourceByIdInner request, CancellationToken cancellationToken)
    {
        var readlRes = await _sourceRepository.ReadAsync(request.Outer.Id, cancellationToken, request.NeedFields);
        var res = readlRes;
        return DBRequestWorker.GR(res, () =>
        {
            // The lambda asserts that Payload is non-null with ! and maps a single entity rather
            // than a sequence.
            return _sourceMapper.Map(res.Payload!);
        });
    }
}
