/*
 * Outcome of a database request; UNDEFINED is the zero default.
 */
namespace Aura.Util;

public enum DbRequestStatus
{
    UNDEFINED = 0,
    OK,
    OPERATION_STOPPED,
    CANCELLED,
}
