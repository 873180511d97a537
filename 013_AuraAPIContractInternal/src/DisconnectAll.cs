/*
 * Has no members, so an instance carries nothing beyond its type.
 */
namespace Aura.API.Contract.Internal;

public class DisconnectAll
{
    public DisconnectAll()
    {
    }
}
