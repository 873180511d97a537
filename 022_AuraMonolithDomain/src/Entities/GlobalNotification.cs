/*
 * A notification holding a message, a user id and a display window. Id is fixed at construction;
 * every other field can be changed later.
 */
namespace Aura.Monolith.Domain.Entities;

public class GlobalNotification(Guid id, string message, Guid userId, DateTime startShowing, DateTime endShowing)
{
    private readonly Guid _id = id;

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    private string _message = message;

    public virtual string Message
    {
        get => _message;
        set => _message = value;
    }

    private Guid _userId = userId;

    public virtual Guid UserId
    {
        get => _userId;
        set => _userId = value;
    }

    private DateTime _startShowing = startShowing;

    public virtual DateTime StartShowing
    {
        get => _startShowing;
        set => _startShowing = value;
    }

    private DateTime _endShowing = endShowing;

    public virtual DateTime EndShowing
    {
        get => _endShowing;
        set => _endShowing = value;
    }

    /// <summary>
    /// DateTime comparison ignores Kind, so StartShowing and EndShowing must hold UTC values for
    /// this check against UtcNow to match the intended window. Both ends are inclusive: with a
    /// window from 10:00 to 12:00, a call at exactly 12:00 returns true.
    /// </summary>
    public bool IsRelevant()
    {
        DateTime utcNow = DateTime.UtcNow;
        return StartShowing <= utcNow && EndShowing >= utcNow;
    }
}
