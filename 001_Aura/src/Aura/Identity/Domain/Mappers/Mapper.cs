/*
 * Converts identity domain entities into response contracts and registers that converter for
 * dependency injection. Map(User) reuses Map(LoginSession) for each session, so session timestamps
 * inside a user response are also converted to local time.
 */
using Aura.Identity.API.Contract.Responses;
using Aura.Identity.Domain.Entities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
namespace Aura.Identity.Domain.Mappers;

public class Mapper : IMapper
{
	public ResponseCompany Map(Company company) => new(company.Id,
		company.Name, company.Country, company.Address, company.Email)
	{
		Description = company.Description
	};
	public ResponseUser Map(User user) => new(user.Id, user.CompanyId,
		user.UserRoles.Select(a => a.RoleId),
		user.LoginSessions.Select(Map),
		user.FirstName, user.SecondName, user.Email, user.PhoneNumber, user.RoleLevel, null);
	public ResponseUserId Simplify(ResponseUser response) => new(response.Id);
	public ResponseRole Map(Role role) => new(role.Id, role.Name,
		role.IsAdmin, role.IsSuperAdmin, role.IsBillingAccountAdmin, role.IsBillingAccountOwner,
		role.IsConnectUser);
	public ResponseUserRole Map(User user, Role role) => new(user.Id, role.Id);
	public ResponseUserRole Map(User user, Guid roleId) => new(user.Id, roleId);
	/// <summary>
	/// LastSeen is converted with ToLocalTime, so the result depends on the server's time zone.
	/// </summary>
	public ResponseLoginSession Map(LoginSession loginSession) =>
		new(loginSession.Id, loginSession.UserId,
		loginSession.DeviceIP, loginSession.LastSeen.ToLocalTime());
	public ResponseLoginSessionId Simplify(ResponseLoginSession response) => new(response.Id);
}
public static class MapperExtension
{
	public static IServiceCollection AddMappers(this IServiceCollection services)
	{
		// TryAddSingleton leaves an existing IMapper registration in place, so calling AddMappers
		// twice still registers one mapper.
		services.TryAddSingleton<IMapper, Mapper>();
		return services;
	}
}
