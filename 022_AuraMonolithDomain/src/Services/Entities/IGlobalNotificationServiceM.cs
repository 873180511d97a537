/*
 * Declares create, update and delete for GlobalNotification, each in single and bulk form, with
 * deletion also by id or ids. Every method wraps its outcome in a RequestResult holding the
 * affected notification or notifications.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Util;

namespace Aura.Monolith.Domain.Services.Entities;

public interface IGlobalNotificationServiceM
{
    Task<RequestResult<GlobalNotification>> CreateAsync(GlobalNotificationData data);
    /// <summary>
    /// The bulk create is named CreateManyAsync instead of overloading CreateAsync.
    /// </summary>
    Task<RequestResult<IEnumerable<GlobalNotification>>> CreateManyAsync(IEnumerable<GlobalNotificationData> data);

    Task<RequestResult<GlobalNotification>> UpdateAsync(GlobalNotification gn);
    Task<RequestResult<IEnumerable<GlobalNotification>>> UpdateAsync(IEnumerable<GlobalNotification> gn);

    Task<RequestResult<GlobalNotification>> DeleteAsync(GlobalNotification gn);
    Task<RequestResult<IEnumerable<GlobalNotification>>> DeleteAsync(IEnumerable<GlobalNotification> gn);
    Task<RequestResult<GlobalNotification>> DeleteByIdAsync(Guid id);
    Task<RequestResult<IEnumerable<GlobalNotification>>> DeleteByIdsAsync(IEnumerable<Guid> ids);
}
