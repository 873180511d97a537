using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.RuleLimits;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.RuleLimits;

/// <summary>
/// 🟩 Компонент слоя Domain.Handlers
/// Назначение: Обработчик для получения ограничений параметров пласта (удаление основы)
/// Архитектурная роль: Обработчик MediatR запросов получения ограничений по пластам
/// Взаимодействует с: RequestGetLayupRuleLimits, LayupRuleLimits
/// </summary>
public sealed class GetLayupRuleLimitsHandler : IRequestHandler<RequestGetLayupRuleLimits, BaseResponse<LayupRuleLimits>>
{
	/// <summary>
	/// Обработка запроса получения ограничений параметров пласта (удаление основы)
	/// </summary>
	/// <param name="request">Запрос получения ограничений</param>
	/// <param name="cancellationToken">Токен отмены операции</param>
	/// <returns>
	/// Успешный ответ с экземпляром LayupRuleLimits по умолчанию
	/// </returns>
	public Task<BaseResponse<LayupRuleLimits>> Handle(RequestGetLayupRuleLimits request, CancellationToken cancellationToken)
	{
		// The limits come only from the type's default construction, and the request's contents
		// are ignored.
		var limits = new LayupRuleLimits();
		// Returns an already completed task, so cancellation is never checked and a constructor
		// exception propagates to the caller.
		return Task.FromResult(new BaseResponse<LayupRuleLimits>(true, limits));
	}
}
