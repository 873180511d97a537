/*
 * Declares how a global notification entity is converted into its API response contract.
 */
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers;

public interface IGlobalNotificationMapper
{
    API.Contract.Responses.ResponseGlobalNotification Map(GlobalNotification gn);
}
