using System.Drawing;

namespace Aura2.Settings.Memento;

/// <summary>
/// The stored values of one plastic material that MaterialP is built from.
/// </summary>
public interface IMaterialPMemento
{
    string Name { get; }
    string PlasticType { get; }
    Color Color { get; }
    double FilamentDiameter { get; }
    double ExtruderMultiplierPercentage { get; }
    int TemperaturePrint { get; }
    int TemperatureOnFLs { get; }
    double FirstLayerHeightMM { get; }
    bool EnablePreheat { get; }
    int TemperaturePreheat { get; }
    int TemperatureWait { get; }
    int BedHeatupTemperature { get; }
    int BedHeatupOnFLs { get; }
    int RetractionSpeed { get; }
    double RetractionLengthMMOnTravel { get; }
    double RetractionLengthMMOnChangingExtruder { get; }
    double RetractMinimumTravelMMOnCrossing { get; }
    double RetractMinimumTravelMMNoCrossing { get; }
    double CoastBeforeRetractLengthMM { get; }
    double WipeNozzleLengthMM { get; }
    int ExtraSpeedPercentage { get; }
    double ExtraLengthPercentage { get; }
    double ExtraLengthPercentageOnToolChange { get; }
    double ZHop { get; }
    bool EnablePrintCooling { get; }
    double FirstLayersFanHeightMM { get; }
    int FirstLayersFanSpeed { get; }
    int MinimumFanSpeed { get; }
    int MaximumFanSpeed { get; }
    double MinLayerTimeForCooling { get; }
    double Density { get; }
    double CostPerSpool { get; }
    double SpoolWeight { get; }
    string Description { get; }
    int Version { get; }
}
