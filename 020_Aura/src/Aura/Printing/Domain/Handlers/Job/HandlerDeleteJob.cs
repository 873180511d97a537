using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

/// <summary>
/// Обработчик события: Удаления задачи по ID
/// </summary>
/// <param name="jobRepository">Репозиторий задач для печати</param>
/// <param name="jobMapper">Маппер задачи задачи для очереди печати</param>
/// <param name="cancellationService">Сервис проверки отмеены работы сервиса</param>
/// <param name="jobService">Сервис задач принтера</param>
public class HandlerDeleteJob(
    IJobRepository jobRepository,
    IJobMapper jobMapper,
    ICancellationService cancellationService,
    IJobServiceM jobService)
    : IRequestHandler<RequestDeleteJob, BaseResponse<ResponseJob>>
{
    #region Методы

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJob>> Handle(RequestDeleteJob request, CancellationToken cancellationToken)
    {
        // Reads with the service-wide cancellation token instead of the request token, and with
        // the last flag false.
        var readRes = await jobRepository.ReadAsync(request.Id, cancellationService.CancellationToken, false);

        // A failed read and a missing job both return the read status with a null payload, so a
        // missing id does not count as an error here.
        if (!readRes.IsOk() || readRes.Payload == null)
        {
            return readRes.GR(() => null as ResponseJob);
        }

        // Only jobs with an Order value are deleted; a job without one gets a bare failure with no
        // message.
        if (!readRes.Payload!.Order.HasValue)
        {
            return new BaseResponse<ResponseJob>(false, null);
        }

        // Deletion goes through the job service, not the repository, with the entity already read.
        var res = await jobService.DeleteAsync(readRes.Payload);

        return res.GR(() => jobMapper.Map(res.Payload));
    }

    #endregion
}
