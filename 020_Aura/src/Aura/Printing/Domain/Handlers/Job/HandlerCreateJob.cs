/*
 * Creates a print-queue job for a MediatR request: it builds CreateRemoteJobData from the request
 * IDs, calls the job service, and passes the service result with a mapping lambda to res.GR.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Services.Entities;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

/// <summary>
/// Обработчик события: Создание задачи
/// </summary>
/// <param name="jobService">Cервис задач для очереди печати</param>
/// <param name="jobMapper">Маппер задачи задачи для очереди печати</param>
public class HandlerCreateJob(IJobServiceM jobService, IJobMapper jobMapper)
    : IRequestHandler<RequestCreateJobInner, BaseResponse<ResponseJob>>
{
    #region Методы

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJob>> Handle(RequestCreateJobInner request, CancellationToken cancellationToken)
    {
        // The printer and job source IDs come from the wrapped Outer request, while the company
        // and user IDs sit on the inner request itself.
        var requestCreateData = new CreateRemoteJobData(request.Outer.PrinterId, request.CompanyId, request.UserId, request.Outer.JobSourceId);

        var res = await jobService.CreateRemoteJobAsync(requestCreateData);

        return res.GR(() => jobMapper.Map(res.Payload));
    }

    #endregion
}
