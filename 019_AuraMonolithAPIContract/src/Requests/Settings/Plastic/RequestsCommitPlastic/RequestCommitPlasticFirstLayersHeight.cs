using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;

/// <summary>
/// Запрос на фиксацию изменения высоты первого слоя
/// </summary>
/// <param name="Id">Уникальный идентификатор</param>
public record RequestCommitPlasticFirstLayersHeight(ScopedId Id) : IRequest<BaseResponse>;
