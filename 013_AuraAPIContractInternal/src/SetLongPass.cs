/*
 * Carries a client id and a LongTimePass value, both fixed at construction.
 */
namespace Aura.API.Contract.Internal;

public class SetLongPass
{
    public string ClientId { get; }
    
    public string LongTimePass { get; }

    public SetLongPass(string clientId, string longTimePass)
    {
        ClientId = clientId;
        LongTimePass = longTimePass;
    }
}
