/*
 * Reads material consumption statistics for one company and maps each statistic row into a
 * response item. The repository returns a plain sequence, so the handler reports success whenever
 * the read completes. Any thrown exception is turned into a failed response that carries the
 * exception's message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.CompanyStat;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using MediatR;

namespace Aura.Printing.Domain.Handlers.MaterialConsumptionCompanyStat;

/// <summary>
/// Обработчик события: Чтение статистики по потреблению материала для компании
/// </summary>
public class HandlerReadMaterialConsumptionCompanyStatByCompanyId
    : IRequestHandler<RequestMaterialConsumptionCompanyStatByCompanyId, BaseResponse<ResponseMaterialConsumptionCompanyStats>>
{
    #region Поля

    private readonly IMaterialConsumptionCompanyStatRepository _repo;
    private readonly IMaterialConsumptionCompanyStatMapper _mapper;

    #endregion

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="repo">Репозиторий статистик потребления материала для компании</param>
    /// <param name="mapper">Маппер статистики потребления материала для компании</param>
    public HandlerReadMaterialConsumptionCompanyStatByCompanyId(IMaterialConsumptionCompanyStatRepository repo, IMaterialConsumptionCompanyStatMapper mapper)
    {
        _repo = repo;
        _mapper = mapper;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseMaterialConsumptionCompanyStats>> Handle(RequestMaterialConsumptionCompanyStatByCompanyId request, CancellationToken cancellationToken)
    {
        try
        {
            // Only the company ID from the request is used. No paging or sorting is applied, so
            // every row the repository returns for that company is mapped.
            var readResult = await _repo.ReadByCompanyIdAsync(request.CompanyId);

            return new BaseResponse<ResponseMaterialConsumptionCompanyStats>(true,
                new ResponseMaterialConsumptionCompanyStats(readResult.Select(a => _mapper.Map(a))));
        }
        catch (Exception ex)
        {
            // On failure the payload is null, and the exception's message is passed as the third
            // argument.
            return new BaseResponse<ResponseMaterialConsumptionCompanyStats>(false, null, ex.Message);
        }
    }
}
