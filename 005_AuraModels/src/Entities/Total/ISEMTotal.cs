/*
 * Read-only contract pairing a Slot with heat-up speed, fan and first-layer-height settings; its
 * temperature, preheat, cooling and length members share names and types with those on IMaterial.
 */
namespace Aura.Models.Entities.Total;

public interface ISEMTotal
{
    Slot Slot { get; }
    double HeatupSpeed { get; }
    bool HasFan { get; }
    int FanIndex { get; }
    double FirstLayersHeight { get; }
    int TemperatureOnFLs { get; }
    int TemperaturePrint { get; }
    bool EnablePreheat { get; }
    int TemperaturePreheat { get; }
    int TemperatureWait { get; }
    double ExtraLengthPOnToolChange { get; }
    double RetractionLengthOnTravel { get; }
    bool EnablePrintCooling { get; }
    int ChamberTemperature { get; }
}
