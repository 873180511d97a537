/*
 * Defines storage for global notifications. Every operation returns its entity or collection
 * wrapped in a RequestResult, so callers check that wrapper instead of getting the bare value.
 * Creation takes GlobalNotificationData rather than a finished entity, and the repository hands
 * back the resulting notification. Reads cover one id, all notifications, expired or relevant
 * ones, and lookups by user ids.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Util;

namespace Aura.Monolith.Domain.Repositories;

public interface IGlobalNotificationRepository
{
    Task<RequestResult<GlobalNotification>> CreateAsync(GlobalNotificationData data);
    Task<RequestResult<IEnumerable<GlobalNotification>>> CreateManyAsync(IEnumerable<GlobalNotificationData> data);

    Task<RequestResult<GlobalNotification>> UpdateAsync(GlobalNotification gn);
    Task<RequestResult<IEnumerable<GlobalNotification>>> UpdateAsync(IEnumerable<GlobalNotification> gn);
    Task<RequestResult<GlobalNotification>> DeleteAsync(GlobalNotification gn);
    Task<RequestResult<IEnumerable<GlobalNotification>>> DeleteAsync(IEnumerable<GlobalNotification> gn);

    Task<RequestResult<GlobalNotification>> ReadAsync(Guid id);
    Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllAsync();
    /// <summary>
    /// Returns a Task even though its name has no Async suffix, so callers still have to await it.
    /// </summary>
    Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllExpired();
    Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllRelevantAsync();
    /// <summary>
    /// This overload limits the relevant lookup to the window given by from and to.
    /// </summary>
    Task<RequestResult<IEnumerable<GlobalNotification>>> ReadAllRelevantAsync(DateTime from, DateTime to);
    Task<RequestResult<IEnumerable<GlobalNotification>>> ReadByIdsAsync(IEnumerable<Guid> ids);
    Task<RequestResult<IEnumerable<GlobalNotification>>> ReadByUserIdAsync(Guid userId);
    Task<RequestResult<IEnumerable<GlobalNotification>>> ReadByUserIdsAsync(IEnumerable<Guid> userIds);
}
