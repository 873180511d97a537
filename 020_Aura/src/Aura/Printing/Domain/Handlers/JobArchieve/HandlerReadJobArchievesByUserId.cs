/*
 * Reads one page of a user's archived jobs and maps them for the response. It follows the same
 * path as the company and printer lookups: paging and sorting values from the nested outer request
 * go into ArchieveJobQueryAdditions, NeedFields sets isDeep, and the repository result is passed
 * with a mapping lambda to res.GR.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.JobArchieve;

/// <summary>
/// Обработчик события: Чтение архива задач по ID пользователя
/// </summary>
public class HandlerReadJobArchievesByUserId
    : IRequestHandler<RequestReadJobArchievesByUserIdInner, BaseResponse<ResponseJobArchieves>>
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
    public HandlerReadJobArchievesByUserId(IJobArchieveRepository jobArchieveRepository, IJobArchieveMapper jobArchieveMapper)
    {
        _jobArchieveRepository = jobArchieveRepository;
        _jobArchieveMapper = jobArchieveMapper;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobArchieves>> Handle(RequestReadJobArchievesByUserIdInner request, CancellationToken cancellationToken)
    {
        // The user ID is read from request.Outer, while Page, PageSize, SortBy and SortMode are
        // read from request.Outer.Outer.
        var res = await _jobArchieveRepository.ReadByUserIdAsync(request.Outer.UserId,
            new ArchieveJobQueryAdditions
            {
                Page = request.Outer.Outer.Page,
                PageSize = request.Outer.Outer.PageSize,
                SortBy = request.Outer.Outer.SortBy,
                SortMode = request.Outer.Outer.SortMode
            },
            isDeep: request.NeedFields);

        // The archive mapper converts each record separately, so the response holds one item per
        // record the repository returned.
        return res.GR(() => new ResponseJobArchieves(res.Payload.Select(a => _jobArchieveMapper.Map(a))));
    }
}
