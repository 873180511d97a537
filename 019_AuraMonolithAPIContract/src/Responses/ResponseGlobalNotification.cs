/*
 * Immutable notification with a message, a user id and a StartShowing/EndShowing window. The
 * constructor does not check that start precedes end, nor the DateTime kind of either value.
 */
namespace Aura.Monolith.API.Contract.Responses
{
    public class ResponseGlobalNotification
    {
        public Guid Id { get; }
        public string Message { get; }
        public Guid UserId { get; }
        public DateTime StartShowing { get; }
        public DateTime EndShowing { get; }

        public ResponseGlobalNotification(
            Guid id,
            string message,
            Guid userId,
            DateTime startShowing,
            DateTime endShowing
            )
        {
            Id = id;
            Message = message;
            UserId = userId;
            StartShowing = startShowing;
            EndShowing = endShowing;
        }
    }
}
