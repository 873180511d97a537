/*
 * Defines the persisted identity user, keyed by Guid, on top of ASP.NET Core Identity's user. It
 * adds a display name, a required company link and role links, the registration time, the
 * password-reset state and the blocking state.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Identity;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.Domain.Entities
{
    public class User : IdentityUser<Guid>
    {
        public string? FirstName { get; set; } = null!;

        public string?SecondName { get; set; } = null!;

        public Guid CompanyId { get; set; }

        public virtual Company Company { get; set; } = null!;

        public virtual ICollection<UserRole> UserRoles { get; set; } = null!;

        public DateTime RegisterDate { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Holds the pending reset code. UserServiceI clears it to an empty string once a new
        /// password is set.
        /// </summary>
        public string? ForgotPasswordCode { get; set; } = null!;

        /// <summary>
        /// The expiry check compares against this value. A null value never counts as expired,
        /// while DateTime.MinValue always does.
        /// </summary>
        public DateTime? ForgotPasswordAskTime { get; set; }

        /// <summary>
        /// Raised on every code check and compared against the maximum number of attempts.
        /// </summary>
        public int? ForgotPasswordAttemptCount { get; set; }

        public bool IsActive { get; set; }

        public bool IsBlocked { get; set; }

        public DateTime? BlockingTime { get; set; }

        public Guid? BlockedBy { get; set; }

        public BlockType? BlockType { get; set; }

        public string? BlockReason { get; set; }
    }

}
