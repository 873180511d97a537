/*
 * Diagnostic output hooks whose calls the compiler drops, arguments included, unless
 * SLICING_DIAGNOSTICS is defined at the call site. Even when it is defined, the empty bodies write
 * nothing.
 */
namespace Aura2.Aura.Util.Extensions;

public static class SlicingDiagnosticsOutput // hash=b9fb500ea7ad72bc0dc7cf9f004c7e77
{
    [System.Diagnostics.Conditional("SLICING_DIAGNOSTICS")]
    public static void DebugWriteLine(string message)
    {
    }

    [System.Diagnostics.Conditional("SLICING_DIAGNOSTICS")]
    public static void DebugWrite(string message)
    {
    }

    [System.Diagnostics.Conditional("SLICING_DIAGNOSTICS")]
    public static void ConsoleWriteLine(string message)
    {
    }

    [System.Diagnostics.Conditional("SLICING_DIAGNOSTICS")]
    public static void ConsoleWrite(string message)
    {
    }
}
