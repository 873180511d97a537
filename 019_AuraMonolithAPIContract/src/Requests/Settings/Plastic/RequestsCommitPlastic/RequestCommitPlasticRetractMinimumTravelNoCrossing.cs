using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;

/// <summary>
/// Запрос на фиксацию изменения минимальной длины пути перед ретрактом без пересечения
/// </summary>
/// <param name="Id">Уникальный идентификатор</param>
public record RequestCommitPlasticRetractMinimumTravelNoCrossing(ScopedId Id) : IRequest<BaseResponse>;
