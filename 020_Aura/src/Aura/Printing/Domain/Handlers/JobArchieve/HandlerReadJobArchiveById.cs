using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.JobArchieve;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.JobArchieve;

/// <summary>
/// Обработчик события: Чтение задачи из архива по ID
/// </summary>
public class HandlerReadJobArchiveById
    : IRequestHandler<RequestReadJobArchieveByIdInner, BaseResponse<ResponseJobArchieve>>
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
    public HandlerReadJobArchiveById(IJobArchieveRepository jobArchieveRepository, IJobArchieveMapper jobArchieveMapper)
    {
        _jobArchieveRepository = jobArchieveRepository;
        _jobArchieveMapper = jobArchieveMapper;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobArchieve>> Handle(RequestReadJobArchieveByIdInner request, CancellationToken cancellationToken)
    {
        // The needFields flag from the request controls how much of the archive record the
        // repository loads.
        var res = await _jobArchieveRepository.ReadAsync(request.Outer.Id, isDeep: request.NeedFields);

        // Map receives Payload only inside GR, so a missing record reaches the caller as the
        // repository failure, not as a mapper exception.
        return res.GR(() => _jobArchieveMapper.Map(res.Payload));
    }
}
