/*
 * Read-only contract for a material's print settings: its name, print, preheat, wait, bed and
 * chamber temperatures, preheat and cooling switches, and travel-retraction and tool-change
 * lengths.
 */
namespace Aura.Models.Entities;

public interface IMaterial
{
    string Name { get; }

    double ExtraLengthPOnToolChange { get; }
    bool EnablePrintCooling { get; }
    double RetractionLengthOnTravel { get; }
    bool EnablePreheat { get; }
    int TemperaturePreheat { get; }
    int TemperatureWait { get; }
    int BedTemperatureOnFLs { get; }
    int BedTemperature { get; }
    int ChamberTemperature { get; }
    int TemperatureOnFLs { get; }
    int TemperaturePrint { get; }
}
