/*
 * Immutable record carrying a GlobalNotification's fields except its Id.
 */
namespace Aura.Monolith.Domain.Entities;

public record GlobalNotificationData(string Message, Guid UserId, DateTime StartShowing, DateTime EndShowing);
