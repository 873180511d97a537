/*
 * An exception type with the three usual constructors, each passing its arguments straight to the
 * base Exception.
 */
namespace Aura.Util.Exceptions;

public class EmailSenderException : Exception
{
    public EmailSenderException()
        : base()
    {
    }

    public EmailSenderException(string message)
        : base(message)
    {
    }

    public EmailSenderException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
