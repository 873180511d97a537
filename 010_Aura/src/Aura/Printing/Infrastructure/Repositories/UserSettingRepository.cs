/*
 * Creates, updates and reads user settings through PrintingDbContext, wrapping each outcome in a
 * RequestResult. Cancellation is checked once on entry and, if requested, reported as a Canceled
 * status instead of an exception; the token is still passed to the EF calls, which may throw if
 * cancellation happens during them.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;

namespace Aura.Printing.Infrastructure.Repositories;

public class UserSettingRepository : IUserSettingRepository
{
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;

    CancellationToken _cancellationToken => _cancellationService.CancellationToken;

    public UserSettingRepository(PrintingDbContext monolithDbContext, ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<RequestResult<UserSetting>> CreateAsync(UserSettingData data)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<UserSetting>(DbRequestStatus.Canceled);
        }

        Guid id = Guid.NewGuid();

        // Fields beyond the values taken from the data start as two nulls and three empty strings.
        UserSetting userSetting = new UserSetting(id, data.UserId, data.CompanyId, data.IsGuide,
            data.OperateMode, data.MachineId, null, null, string.Empty, string.Empty, string.Empty);

        await _monolithDbContext.UserSettings.AddAsync(userSetting, _cancellationToken);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // The created row is read back by its id, so the result comes from a query; if
        // cancellation is requested after the save, this returns Canceled even though the row was
        // stored.
        return await ReadAsync(id);
    }

    public async Task<RequestResult<UserSetting>> UpdateAsync(UserSetting userSetting)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<UserSetting>(DbRequestStatus.Canceled);
        }

        var updatedEntity = _monolithDbContext.UserSettings.Update(userSetting);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);

        // Returns Ok with the entry's entity, which is the instance passed in.
        return new RequestResult<UserSetting>(DbRequestStatus.Ok, updatedEntity.Entity);
    }

    public async Task<RequestResult<UserSetting>> ReadAsync(Guid id)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<UserSetting>(DbRequestStatus.Canceled);
        }
        
        // SingleOrDefaultAsync gives Ok with a null value when no row matches and throws if more
        // than one does.
        UserSetting? userSetting = await _monolithDbContext.UserSettings
            .SingleOrDefaultAsync(a => a.Id == id, _cancellationToken);

        return new RequestResult<UserSetting>(DbRequestStatus.Ok, userSetting);
    }

    public async Task<RequestResult<UserSetting>> ReadByUserIdAsync(Guid userId)
    {
        if (_cancellationToken.IsCancellationRequested)
        {
            return new RequestResult<UserSetting>(DbRequestStatus.Canceled);
        }
        
        // Same rule by user id: a user with two setting rows makes this throw.
        UserSetting? userSetting = await _monolithDbContext.UserSettings
            .SingleOrDefaultAsync(a => a.UserId == userId, _cancellationToken);

        return new RequestResult<UserSetting>(DbRequestStatus.Ok, userSetting);
    }
}
