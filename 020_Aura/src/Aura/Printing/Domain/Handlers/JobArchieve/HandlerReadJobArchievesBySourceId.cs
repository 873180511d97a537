/*
 * Reads one page of archived jobs for a job source and maps them for the response. Unlike the
 * company, printer and user variants, this request is not an inner wrapper: SourceId sits on the
 * request itself, and the paging settings sit on its single Outer level.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.JobArchieve;

/// <summary>
/// Обработчик события: Чтение архива задач по ID источника
/// </summary>
public class HandlerReadJobArchievesBySourceId
    : IRequestHandler<RequestReadJobArchievesBySourceId, BaseResponse<ResponseJobArchieves>>
{
    #region Поля
    /// <summary>
    /// Репозиторий архива задач
    /// </summary>
    private readonly IJobArchieveRepository _jobArchieveRepository;

    /// <summary>
    /// Маппер архива задач
    /// </summary>
    private readonly IJobArchieveMapper _jobArchieveMapper;

    #endregion

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="jobArchieveRepository">Репозиторий архива задач</param>
    /// <param name="jobArchieveMapper">Маппер архива задач</param>
    public HandlerReadJobArchievesBySourceId(IJobArchieveRepository jobArchieveRepository, IJobArchieveMapper jobArchieveMapper)
    {
        _jobArchieveRepository = jobArchieveRepository;
        _jobArchieveMapper = jobArchieveMapper;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobArchieves>> Handle(RequestReadJobArchievesBySourceId request, CancellationToken cancellationToken)
    {
        // isDeep is fixed to false, so this lookup never asks for the deep read that the
        // NeedFields-driven handlers can request.
        var res = await _jobArchieveRepository.ReadBySourceIdAsync(request.SourceId, new ArchieveJobQueryAdditions
        {
            Page = request.Outer.Page,
            PageSize = request.Outer.PageSize,
            SortBy = request.Outer.SortBy,
            SortMode = request.Outer.SortMode
        },
        isDeep: false);

        // The archive mapper converts each archived record in turn into an item of
        // ResponseJobArchieves.
        return res.GR(() => new ResponseJobArchieves(res.Payload.Select(a => _jobArchieveMapper.Map(a))));
    }
}
