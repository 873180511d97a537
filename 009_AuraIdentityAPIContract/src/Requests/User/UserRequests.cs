/*
 * User sort keys and caller kinds; the PascalCase names alias existing values, and BY_PRINTS has
 * no alias.
 */
namespace Aura.Identity.API.Contract.Requests.User;

public enum UserSortBy
{
    BY_EMAIL,
    BY_FULL_NAME,
    BY_PRINTS,
    BY_LAST_SEEN,
    Email = BY_EMAIL,
    FullName = BY_FULL_NAME,
    LastSeen = BY_LAST_SEEN
}

public enum ActionCaller
{
    Me, Admin,
    Client = Me
}
