/*
 * Asks to validate a printer, pairing the client id with the code to check.
 */
namespace Aura.API.Contract.Internal;

public class ValidatePrinter
{
    public string ClientId { get; }
    
    public string Code { get; }

    public ValidatePrinter(string clientId, string code)
    {
        ClientId = clientId;
        Code = code;
    }
}
