/*
 * Carries only the boolean outcome of a printer validation.
 */
namespace Aura.API.Contract.Internal;

public class PrinterValidated
{
    public bool Result { get; }

    public PrinterValidated(bool result)
    {
        Result = result;
    }
}
