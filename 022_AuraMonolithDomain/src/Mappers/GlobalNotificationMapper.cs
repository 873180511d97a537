/*
 * Turns a global notification entity into its API response, copying the id, message, user and
 * showing window.
 */
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    public class GlobalNotificationMapper : IGlobalNotificationMapper
    {
        public ResponseGlobalNotification Map(GlobalNotification gn) => new(gn.Id, gn.Message, gn.UserId, gn.StartShowing, gn.EndShowing);
    }
}
