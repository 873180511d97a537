/*
 * Company sort keys; Name is an alias of BY_NAME, both zero.
 */
namespace Aura.Identity.API.Contract.Requests.Company;

public enum CompanySortBy
{
    BY_NAME,
    Name = BY_NAME
}
