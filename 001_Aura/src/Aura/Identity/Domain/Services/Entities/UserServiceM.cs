/*
 * Stores and updates local monolith user records through the repository, converting the service's
 * input records into MonolithUser entities. Each repository call uses the token currently held by
 * the cancellation service. ReadFirstUserAsync gives callers one user without knowing its id.
 * UpdateTokenAsync is the only update here that writes the Token, RefreshToken and CloudUserId
 * fields.
 */
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Util;
namespace Aura.Identity.Domain.Services.Entities;

/// <summary>
/// Input for UpdateTokenAsync, where every field is copied onto the entity sent to the repository.
/// </summary>
public record UpdateUserTokenData(Guid UserId, Guid CompanyId, string Email,
	string FirstName, string SecondName, string Token,
	string RefreshToken, string CloudUserId, int RoleLevel);
public record DeleteUserServiceData(Guid UserId, Guid NewUserId);
public class UserServiceM : IUserServiceM
{
	private readonly ICancellationService _cancellationService;
	private readonly IMonolithUserRepository _monolithUserRepository;
	/// <summary>
	/// Read on each access, so every call picks up the cancellation service's current token.
	/// </summary>
	private CancellationToken CancellationToken => _cancellationService.CancellationToken;
	public UserServiceM(ICancellationService cancellationService,
		IMonolithUserRepository monolithUserRepository)
	{
		_cancellationService = cancellationService;
		_monolithUserRepository = monolithUserRepository;
	}

	public async Task<RequestResult<MonolithUser>> ReadFirstUserAsync()
	{
		RequestResult<IEnumerable<Guid>> result = await _monolithUserRepository
			.ReadAllIdsAsync(_cancellationService.CancellationToken);
		// A null or empty id list gives NotFound with a null payload, so callers must check IsOk
		// before using Payload.
		if (result.Payload == null || !result.Payload.Any())
		{
			return new RequestResult<MonolithUser>(DbRequestStatus.NotFound, null);
		}
		// Which user comes first depends on the order in which the repository returns ids.
		Guid Id = result.Payload.First();
		return await _monolithUserRepository.ReadByIdAsync(Id, CancellationToken, false);
	}
	public async Task CreateAsync(CreateUserData data)
	{
		MonolithUser monothUser = new(data.Id, data.CompanyId, data.Email)
		{
			FirstName = data.FirstName,
			SecondName = data.SecondName,
			RoleLevel = data.RoleLevel
		};
		RequestResult<MonolithUser> createResult = await _monolithUserRepository.CreateAsync(monothUser,
			CancellationToken);
		if (createResult.IsOk())
		{
			MonolithUser? user = createResult.Payload;
		}
	}
	public async Task CreateAsync(IEnumerable<CreateUserData> datas)
	{
		var list = datas.ToList();
		// Select is lazy, so the entities are built when the repository enumerates the sequence.
		var converted = list.Select(a => new MonolithUser(a.Id, a.CompanyId, a.Email)
		{
			FirstName = a.FirstName,
			SecondName = a.SecondName,
			RoleLevel = a.RoleLevel
		});
		var createResult =
				await _monolithUserRepository.CreateManyAsync(converted, CancellationToken);
		if (!createResult.IsOk()) return;
	}
	public async Task UpdateAsync(UpdateUserData data)
	{
		MonolithUser monothUser = new MonolithUser(data.UserId, data.CompanyId, data.Email)
		{
			FirstName = data.FirstName,
			SecondName = data.SecondName,
			RoleLevel = data.RoleLevel
		};
		await _monolithUserRepository.UpdateAsync(monothUser, CancellationToken);
	}
	public async Task UpdateTokenAsync(UpdateUserTokenData data)
	{
		MonolithUser monothUser = new MonolithUser(data.UserId, data.CompanyId, data.Email)
		{
			FirstName = data.FirstName,
			SecondName = data.SecondName,
			Token = data.Token,
			RefreshToken = data.RefreshToken,
			CloudUserId = data.CloudUserId,
			RoleLevel = data.RoleLevel
		};
		await _monolithUserRepository.UpdateAsync(monothUser, CancellationToken);
	}
}
