namespace Aura2.Aura.Models.Entities.Total;

// The printer's fallbacks for its text fields (the only ones a printer record can leave null): the
// defaults a new printer gets (PrinterLimits, as Printer.Create takes them).

internal static class PrinterNameFallback
{
    public static string Get(Printer printer) => new Aura2.Aura.Models.Limits.PrinterLimits().Name.DefaultValue;
}

internal static class PrinterStartGCodeFallback
{
    public static string Get(Printer printer) => new Aura2.Aura.Models.Limits.PrinterLimits().StartGCode.DefaultValue;
}

internal static class PrinterEndGCodeFallback
{
    public static string Get(Printer printer) => new Aura2.Aura.Models.Limits.PrinterLimits().EndGCode.DefaultValue;
}
