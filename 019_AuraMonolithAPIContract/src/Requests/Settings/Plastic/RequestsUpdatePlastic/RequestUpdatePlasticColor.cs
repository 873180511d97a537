using MediatR;
using Aura.API.Contract.Internal.BaseResponse;
using Microsoft.AspNetCore.Mvc;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

/// <summary>
/// Запрос обновление цвета филамента
/// </summary>
/// <param name="Id">Уникальный идентификатор</param>
/// <param name="Value">Значение</param>
public record RequestUpdatePlasticColor(ScopedId Id, string Value) : IRequest<BaseResponse>;
