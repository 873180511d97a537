/*
 * A marker exception with no message; ConfigureRetry in MassTransitExtensions excludes it from
 * message retries.
 */
namespace Aura.Util.Exceptions;

public class ToDeclineException : Exception
{
    public ToDeclineException()
    {
    }
}
