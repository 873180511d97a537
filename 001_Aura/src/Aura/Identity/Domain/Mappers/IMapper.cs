/*
 * Converts identity entities into API response contracts; the Simplify overloads reduce a full
 * user or login session response to its id-only form.
 */
using Aura.Identity.API.Contract.Responses;
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Domain.Mappers;

public interface IMapper
{
    ResponseCompany Map(Company company);
    ResponseUser Map(User user);
    ResponseUserId Simplify(ResponseUser response);
    ResponseRole Map(Role role);
    ResponseUserRole Map(User user, Role role);
    ResponseUserRole Map(User user, Guid roleId);
    ResponseLoginSession Map(LoginSession loginSession);
    ResponseLoginSessionId Simplify(ResponseLoginSession response);
}
