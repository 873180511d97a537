/*
 * Wraps a sequence of notifications and stores the given reference as is. A lazy query is
 * therefore enumerated again on each read.
 */
namespace Aura.Monolith.API.Contract.Responses
{ 
    public class ResponseGlobalNotifications
    {
        public IEnumerable<ResponseGlobalNotification> GlobalNotifications { get; }

        public ResponseGlobalNotifications(
            IEnumerable<ResponseGlobalNotification> globalNotifications
            )
        {
            GlobalNotifications = globalNotifications;
        }
    }
}
