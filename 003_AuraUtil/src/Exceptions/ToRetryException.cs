/*
 * A marker exception with only a parameterless constructor and no message of its own.
 */
namespace Aura.Util.Exceptions;

public class ToRetryException : Exception
{
    public ToRetryException()
    {
    }
}
