using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;

/// <summary>
/// Запрос на фиксацию изменения настройки, которая включает нагрев филамента перед его загрузкой
/// </summary>
/// <param name="Id">Уникальный идентификатор</param>
public record RequestCommitPlasticEnablePreheat(ScopedId Id) : IRequest<BaseResponse>;
