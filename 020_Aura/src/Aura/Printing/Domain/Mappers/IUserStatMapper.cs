/*
 * Contract for turning a UserStat entity into a ResponseUserStat.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Entities;

namespace Aura.Printing.Domain.Mappers;

public interface IUserStatMapper
{
    ResponseUserStat Map(UserStat userStat);
}
