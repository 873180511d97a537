using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Identity.API.Contract.Requests.User
{
	/// <summary>
	/// Indicates that the current billing account holder requests to transfer account ownership to another user within the company.
	/// </summary>
	/// <param name="FromUserId">The identifier of the current billing account owner.</param>
	/// <param name="ToUserId">The identifier of the user to whom ownership is being transferred.</param>
	public class RequestChangeBillingAccountOwner : IRequest<BaseResponse>
	{
		public Guid FromUserId { get; }
		public Guid ToUserId { get; }

		/// <summary>
		/// Initializes a new instance of the RequestChangeBillingAccountOwner class.
		/// </summary>
		/// <param name="fromUserId">The unique identifier of the user changing the billing account owner. Cannot be empty.</param>
		/// <param name="toUserId">The unique identifier of the user who will become the new billing account owner. Cannot be empty.</param>
		public RequestChangeBillingAccountOwner(Guid fromUserId, Guid toUserId)
		{
			FromUserId = fromUserId;
			ToUserId = toUserId;
		}
	}
}
