using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.RuleLimits;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.RuleLimits;

/// <summary>
/// 🟩 Компонент слоя Domain.Handlers
/// Назначение: Обработчик для получения ограничений параметров маски
/// Архитектурная роль: Обработчик MediatR запросов получения ограничений по маскам
/// Взаимодействует с: RequestGetMaskRuleLimits, MaskRuleLimits
/// </summary>
public sealed class GetMaskRuleLimitsHandler : IRequestHandler<RequestGetMaskRuleLimits, BaseResponse<MaskRuleLimits>>
{
	/// <summary>
	/// Обработка запроса получения ограничений параметров маски
	/// </summary>
	/// <param name="request">Запрос получения ограничений</param>
	/// <param name="cancellationToken">Токен отмены операции</param>
	/// <returns>
	/// Успешный ответ с экземпляром MaskRuleLimits по умолчанию
	/// </returns>
	public Task<BaseResponse<MaskRuleLimits>> Handle(RequestGetMaskRuleLimits request, CancellationToken cancellationToken)
	{
		// The limits come only from the type's default construction; the request carries nothing
		// that changes them, and there is no try/catch here.
		var limits = new MaskRuleLimits();
		// Completes synchronously, so no work is queued and the cancellation token is never
		// observed.
		return Task.FromResult(new BaseResponse<MaskRuleLimits>(true, limits));
	}
}
