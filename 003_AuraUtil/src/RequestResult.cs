/*
 * Result wrapper pairing a DbRequestStatus with an optional message and, in the generic form, a
 * payload.
 */
namespace Aura.Util;

public class RequestResult
{
    public DbRequestStatus Status { get; }
    
    public string AdditionalMessage { get; }

    public RequestResult(DbRequestStatus status, string? additionalMessage = null)
    {
        Status = status;
        AdditionalMessage = additionalMessage;
    }

    public virtual bool IsOk()
    {
        return Status == DbRequestStatus.OK;
    }
}

public class RequestResult<T> : RequestResult
{
    public T? Payload { get; }

    public RequestResult(DbRequestStatus status, T? payload = default, string? additionalMessage = null)
        : base(status, additionalMessage)
    {
        Payload = payload;
    }

    /// <summary>
    /// OK only when the status is OK and a payload is present, e.g. OK with a null string payload
    /// is not OK; for a value-type payload the null test always passes.
    /// </summary>
    public override bool IsOk()
    {
        return base.IsOk() && Payload != null;
    }
} 
