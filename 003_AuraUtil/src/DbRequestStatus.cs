namespace Aura.Util;

/// <summary>
/// Outcome of a database request; zero means not set.
/// </summary>
public enum DbRequestStatus
{
    UNDEFINED = 0,
    OK,
    OPERATION_STOPPED,
    CANCELLED,
    Ok = OK,
    Success = OK,
    Canceled = CANCELLED,
    NotFound,
    NoContent,
    Missing,
    ValueIsMissing,
    Aborted,
    Invalid,
    BadParameters,
    ErrDifferentUsers,
    Error,
}
