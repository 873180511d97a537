/*
 * Returns archived-job counts for a list of IDs. It asks the archive repository for counts for the
 * given IDs and turns each returned pair into a ResponseJobArchieveCount inside the response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.JobArchieve;

/// <summary>
/// Обработчик события: Чтение колличества архива задач для списка пользователей
/// </summary>
public class HandlerReadJobArchieveCountForUserIds
    : IRequestHandler<RequestReadJobArchievesCount, BaseResponse<ResponseJobArchieveCounts>>
{
    #region Поля
    /// <summary>
    /// Репозиторий архива задач
    /// </summary>
    private readonly IJobArchieveRepository _jobArchieveRepository;

    #endregion

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="jobArchieveRepository">Репозиторий архива задач</param>
    public HandlerReadJobArchieveCountForUserIds(IJobArchieveRepository jobArchieveRepository)
    {
        _jobArchieveRepository = jobArchieveRepository;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobArchieveCounts>> Handle(RequestReadJobArchievesCount request,
        CancellationToken cancellationToken)
    {
        var res = await _jobArchieveRepository.ReadCountsAsync(request.Ids);

        // Item1 and Item2 are passed positionally as the first and second constructor arguments of
        // ResponseJobArchieveCount, so the repository's tuple layout must match that constructor's
        // parameter order.
        return res.GR(() => new ResponseJobArchieveCounts(res.Payload.Select(a => new ResponseJobArchieveCount(a.Item1, a.Item2))));
    }
}
