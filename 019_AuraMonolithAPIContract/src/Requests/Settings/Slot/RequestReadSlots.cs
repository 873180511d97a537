/*
 * Declares an internal class with no members or base type that is visible only inside this
 * assembly.
 */
namespace Aura.Monolith.API.Contract.Requests.Settings.Slot;

internal class RequestReadSlots
{
}
