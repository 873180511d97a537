/*
 * Reads one page of a single printer's archived jobs and maps them for the response. Paging and
 * sorting values from the nested outer request go into ArchieveJobQueryAdditions. NeedFields on
 * the inner request becomes the repository's isDeep flag. The repository result is passed with a
 * mapping lambda to res.GR.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.JobArchieve;

/// <summary>
/// Обработчик события: Чтение архива задач конкретного принтера
/// </summary>
public class HandlerReadJobArchievesByPrinterId
    : IRequestHandler<RequestReadJobArchievesByPrinterIdInner, BaseResponse<ResponseJobArchieves>>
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
    public HandlerReadJobArchievesByPrinterId(IJobArchieveRepository jobArchieveRepository, IJobArchieveMapper jobArchieveMapper)
    {
        _jobArchieveRepository = jobArchieveRepository;
        _jobArchieveMapper = jobArchieveMapper;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobArchieves>> Handle(RequestReadJobArchievesByPrinterIdInner request, CancellationToken cancellationToken)
    {
        // The printer ID comes from request.Outer, while the paging and sorting values come from
        // request.Outer.Outer, the list query wrapped inside it.
        var res = await _jobArchieveRepository.ReadByPrinterIdAsync(request.Outer.PrinterId, 
            new ArchieveJobQueryAdditions
            {
                Page = request.Outer.Outer.Page,
                PageSize = request.Outer.Outer.PageSize,
                SortBy = request.Outer.Outer?.SortBy,
                SortMode = request.Outer.Outer?.SortMode
            },
            isDeep: request.NeedFields);

        // The archive mapper turns each record in the payload into a response item, keeping the
        // order in which the repository returned them.
        return res.GR(() => new ResponseJobArchieves(res.Payload.Select(a => _jobArchieveMapper.Map(a))));
    }
}
