using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;

/// <summary>
/// Запрос на фиксацию изменения скорости вентилятора при печати первых слоев
/// </summary>
/// <param name="Id">Уникальный идентификатор</param>
public record RequestCommitPlasticFirstLayersFanSpeed(ScopedId Id) : IRequest<BaseResponse>;
