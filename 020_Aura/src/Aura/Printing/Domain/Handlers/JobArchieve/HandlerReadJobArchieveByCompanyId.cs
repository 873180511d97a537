/*
 * Reads one page of a company's archived jobs and maps them for the response. Paging and sorting
 * settings are copied from the doubly nested outer request into ArchieveJobQueryAdditions. The
 * inner request's NeedFields flag becomes the repository's isDeep argument. The repository result
 * is then passed with a mapping lambda to res.GR.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.JobArchieve;

/// <summary>
/// Обработчик события: Чтение архива задач по ID компании
/// </summary>
public class HandlerReadJobArchieveByCompanyId
    : IRequestHandler<RequestReadJobArchivesByCompanyIdInner, BaseResponse<ResponseJobArchieves>>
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
    public HandlerReadJobArchieveByCompanyId(IJobArchieveRepository jobArchieveRepository, IJobArchieveMapper jobArchieveMapper)
    {
        _jobArchieveRepository = jobArchieveRepository;
        _jobArchieveMapper = jobArchieveMapper;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobArchieves>> Handle(RequestReadJobArchivesByCompanyIdInner request, CancellationToken cancellationToken)
    {
        // The company ID sits on request.Outer, while Page, PageSize, SortBy and SortMode sit one
        // level deeper on request.Outer.Outer.
        var res = await _jobArchieveRepository.ReadByCompanyIdAsync(request.Outer.CompanyId,
            new ArchieveJobQueryAdditions
            {
                Page = request.Outer.Outer.Page,
                PageSize = request.Outer.Outer.PageSize,
                SortBy = request.Outer.Outer?.SortBy,
                SortMode = request.Outer.Outer?.SortMode
            },
            isDeep: request.NeedFields);

        // The archive mapper converts each record individually, so the response holds one item per
        // record the repository returned.
        return res.GR(() => new ResponseJobArchieves(res.Payload.Select(a => _jobArchieveMapper.Map(a))));
    }
}
