/*
 * Reads the material consumption entries linked to one archive record and maps each entry into a
 * response item. Unlike the job archive handlers, this repository returns a plain sequence, so the
 * handler treats the read as successful unless an exception is thrown.
 */
using MediatR;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Mappers;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.API.Contract.Requests.MaterialConsumptionArchive;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Printing.Domain.Handlers.MaterialConsumptionArchive;

/// <summary>
/// Обработчик события: Чтение расходов материала по ID архива
/// </summary>
public class HandlerReadMaterialConsumptionsByArchiveId :
    IRequestHandler<RequestReadMaterialConsumptionsByArchiveId, BaseResponse<ResponseMaterialConsumptionArchives>>
{
    #region Поля

    private readonly IMaterialConsumptionArchiveRepository _repo;
    private readonly IMaterialConsumptionArchiveMapper _mapper;

    #endregion 

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="repo">Репозиторий расходов материала по архивам</param>
    /// <param name="mapper">Маппер расхода материалов в архив</param>
    public HandlerReadMaterialConsumptionsByArchiveId(IMaterialConsumptionArchiveRepository repo, IMaterialConsumptionArchiveMapper mapper)
    {
        _repo = repo;
        _mapper = mapper;
    }

    /// <inheritdoc/>
    public async Task<BaseResponse<ResponseMaterialConsumptionArchives>> Handle(RequestReadMaterialConsumptionsByArchiveId request, CancellationToken cancellationToken)
    {
        // Any exception thrown by the repository read is caught below and turned into a failed
        // response, so it does not propagate to the caller.
        try
        {
            var readResult = await _repo.ReadByArchiveIdAsync(request.ArchiveId);

            return new BaseResponse<ResponseMaterialConsumptionArchives>(true,
                new ResponseMaterialConsumptionArchives(readResult.Select(a => _mapper.Map(a))));
        }
        catch (Exception ex)
        {
            // The failed response carries a null payload, with the exception message passed as the
            // third argument.
            return new BaseResponse<ResponseMaterialConsumptionArchives>(false, null, ex.Message);
        }
    }
}
