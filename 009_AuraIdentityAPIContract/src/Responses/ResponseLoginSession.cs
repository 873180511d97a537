/*
 * Login session reply holding the session id, the owning user id, a device IP string and a
 * LastSeen time, all fixed at construction.
 */
namespace Aura.Identity.API.Contract.Responses
{
	public class ResponseLoginSession
	{
		public Guid Id { get; }
		public Guid UserId { get; }
		public string DeviceIP { get; }
		public DateTime LastSeen { get; }

		public ResponseLoginSession(Guid id, Guid userId, string deviceIp, DateTime lastSeen)
		{
			Id = id;
			UserId = userId;
			DeviceIP = deviceIp;
			LastSeen = lastSeen;
		}
	}
}
