using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Job;

/// <summary>
/// Обработчик события Чтение смежных задач на печать
/// </summary>
/// <param name="jobRepository">Репозиторий задач на печать</param>
/// <param name="jobMapper">Маппер задач на печать</param>
public class HandlerReadAdjacentJobs(IJobRepository jobRepository, IJobMapper jobMapper)
    : IRequestHandler<RequestReadAdjacentJobs, BaseResponse<ResponseJobs>>
{
    #region Поля

    /// <summary>
    /// Репозиторий задач на печать
    /// </summary>
    private IJobRepository _jobRepository = jobRepository;

    /// <summary>
    /// Маппер задач на печать
    /// </summary>
    private IJobMapper _jobMapper = jobMapper;

    #endregion

    #region Методы

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseJobs>> Handle(RequestReadAdjacentJobs request, CancellationToken cancellationToken)
    {
        try
        {
            //Получить список задач
            var result = await _jobRepository.ReadAdjacent(request.JobId, request.Count);

            //Отобразить список задач
            return new BaseResponse<ResponseJobs>(true, new ResponseJobs(result.Select(_jobMapper.Map)));
        }
        catch (Exception ex)
        {
            // The error goes only to the console, and the response carries no message, unlike the
            // handlers that return ex.Message.
            Console.WriteLine($"Read adjacent jobs failed: {ex.Message}");
            return new BaseResponse<ResponseJobs>(false, null);
        }
    }

    #endregion
}
