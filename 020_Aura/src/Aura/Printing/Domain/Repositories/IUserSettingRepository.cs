/*
 * Declares storage for user settings: create from UserSettingData, update, and read by setting id
 * or user id, each wrapped in RequestResult.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IUserSettingRepository
{
    Task<RequestResult<UserSetting>> CreateAsync(UserSettingData userSettingData);
    Task<RequestResult<UserSetting>> UpdateAsync(UserSetting userSetting);
    Task<RequestResult<UserSetting>> ReadAsync(Guid id);
    Task<RequestResult<UserSetting>> ReadByUserIdAsync(Guid userId);
}
