/*
 * Holds a message bus host, user name and password, each defaulting to an empty string rather than
 * null.
 */
namespace Aura.Util.Bus;

public class MessageBusSettings
{
    public string Host { get; set; } = "";
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
}
