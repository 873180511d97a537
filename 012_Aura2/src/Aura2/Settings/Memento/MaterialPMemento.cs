using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Drawing;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento;

/// <summary>
/// The stored, editable values of one plastic material. Each change is raised through
/// PropertyChanged (the extruder-material pairing forwards it).
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class MaterialPMemento : IMaterialPMemento, INotifyPropertyChanged
{
    private string _name;
    private string _plasticType;
    private Color _color;
    private double _filamentDiameter;
    private double _extruderMultiplierPercentage;
    private int _temperaturePrint;
    private int _temperatureOnFLs;
    private double _firstLayerHeightMM;
    private bool _enablePreheat;
    private int _temperaturePreheat;
    private int _temperatureWait;
    private int _bedHeatupTemperature;
    private int _bedHeatupOnFLs;
    private int _retractionSpeed;
    private double _retractionLengthMMOnTravel;
    private double _retractionLengthMMOnChangingExtruder;
    private double _retractMinimumTravelMMOnCrossing;
    private double _retractMinimumTravelMMNoCrossing;
    private double _coastBeforeRetractLengthMM;
    private double _wipeNozzleLengthMM;
    private int _extraSpeedPercentage;
    private double _extraLengthPercentage;
    private double _extraLengthPercentageOnToolChange;
    private double _zHop;
    private bool _enablePrintCooling;
    private double _firstLayersFanHeightMM;
    private int _firstLayersFanSpeed;
    private int _minimumFanSpeed;
    private int _maximumFanSpeed;
    private double _minLayerTimeForCooling;
    private double _density;
    private double _costPerSpool;
    private double _spoolWeight;
    private string _description;
    private int _version;

    [JsonProperty]
    public string Name
    {
        get => _name;
        set => Set(ref _name, value);
    }

    [JsonProperty]
    public string PlasticType
    {
        get => _plasticType;
        set => Set(ref _plasticType, value);
    }

    [JsonProperty]
    public Color Color
    {
        get => _color;
        set => Set(ref _color, value);
    }

    [JsonProperty]
    public double FilamentDiameter
    {
        get => _filamentDiameter;
        set => Set(ref _filamentDiameter, value);
    }

    [JsonProperty]
    public double ExtruderMultiplierPercentage
    {
        get => _extruderMultiplierPercentage;
        set => Set(ref _extruderMultiplierPercentage, value);
    }

    [JsonProperty]
    public int TemperaturePrint
    {
        get => _temperaturePrint;
        set => Set(ref _temperaturePrint, value);
    }

    [JsonProperty]
    public int TemperatureOnFLs
    {
        get => _temperatureOnFLs;
        set => Set(ref _temperatureOnFLs, value);
    }

    [JsonProperty]
    public double FirstLayerHeightMM
    {
        get => _firstLayerHeightMM;
        set => Set(ref _firstLayerHeightMM, value);
    }

    [JsonProperty]
    public bool EnablePreheat
    {
        get => _enablePreheat;
        set => Set(ref _enablePreheat, value);
    }

    [JsonProperty]
    public int TemperaturePreheat
    {
        get => _temperaturePreheat;
        set => Set(ref _temperaturePreheat, value);
    }

    [JsonProperty]
    public int TemperatureWait
    {
        get => _temperatureWait;
        set => Set(ref _temperatureWait, value);
    }

    [JsonProperty]
    public int BedHeatupTemperature
    {
        get => _bedHeatupTemperature;
        set => Set(ref _bedHeatupTemperature, value);
    }

    [JsonProperty]
    public int BedHeatupOnFLs
    {
        get => _bedHeatupOnFLs;
        set => Set(ref _bedHeatupOnFLs, value);
    }

    [JsonProperty]
    public int RetractionSpeed
    {
        get => _retractionSpeed;
        set => Set(ref _retractionSpeed, value);
    }

    [JsonProperty]
    public double RetractionLengthMMOnTravel
    {
        get => _retractionLengthMMOnTravel;
        set => Set(ref _retractionLengthMMOnTravel, value);
    }

    [JsonProperty]
    public double RetractionLengthMMOnChangingExtruder
    {
        get => _retractionLengthMMOnChangingExtruder;
        set => Set(ref _retractionLengthMMOnChangingExtruder, value);
    }

    [JsonProperty]
    public double RetractMinimumTravelMMOnCrossing
    {
        get => _retractMinimumTravelMMOnCrossing;
        set => Set(ref _retractMinimumTravelMMOnCrossing, value);
    }

    [JsonProperty]
    public double RetractMinimumTravelMMNoCrossing
    {
        get => _retractMinimumTravelMMNoCrossing;
        set => Set(ref _retractMinimumTravelMMNoCrossing, value);
    }

    [JsonProperty]
    public double CoastBeforeRetractLengthMM
    {
        get => _coastBeforeRetractLengthMM;
        set => Set(ref _coastBeforeRetractLengthMM, value);
    }

    [JsonProperty]
    public double WipeNozzleLengthMM
    {
        get => _wipeNozzleLengthMM;
        set => Set(ref _wipeNozzleLengthMM, value);
    }

    [JsonProperty]
    public int ExtraSpeedPercentage
    {
        get => _extraSpeedPercentage;
        set => Set(ref _extraSpeedPercentage, value);
    }

    [JsonProperty]
    public double ExtraLengthPercentage
    {
        get => _extraLengthPercentage;
        set => Set(ref _extraLengthPercentage, value);
    }

    [JsonProperty]
    public double ExtraLengthPercentageOnToolChange
    {
        get => _extraLengthPercentageOnToolChange;
        set => Set(ref _extraLengthPercentageOnToolChange, value);
    }

    [JsonProperty]
    public double ZHop
    {
        get => _zHop;
        set => Set(ref _zHop, value);
    }

    [JsonProperty]
    public bool EnablePrintCooling
    {
        get => _enablePrintCooling;
        set => Set(ref _enablePrintCooling, value);
    }

    [JsonProperty]
    public double FirstLayersFanHeightMM
    {
        get => _firstLayersFanHeightMM;
        set => Set(ref _firstLayersFanHeightMM, value);
    }

    [JsonProperty]
    public int FirstLayersFanSpeed
    {
        get => _firstLayersFanSpeed;
        set => Set(ref _firstLayersFanSpeed, value);
    }

    [JsonProperty]
    public int MinimumFanSpeed
    {
        get => _minimumFanSpeed;
        set => Set(ref _minimumFanSpeed, value);
    }

    [JsonProperty]
    public int MaximumFanSpeed
    {
        get => _maximumFanSpeed;
        set => Set(ref _maximumFanSpeed, value);
    }

    [JsonProperty]
    public double MinLayerTimeForCooling
    {
        get => _minLayerTimeForCooling;
        set => Set(ref _minLayerTimeForCooling, value);
    }

    [JsonProperty]
    public double Density
    {
        get => _density;
        set => Set(ref _density, value);
    }

    [JsonProperty]
    public double CostPerSpool
    {
        get => _costPerSpool;
        set => Set(ref _costPerSpool, value);
    }

    [JsonProperty]
    public double SpoolWeight
    {
        get => _spoolWeight;
        set => Set(ref _spoolWeight, value);
    }

    [JsonProperty]
    public string Description
    {
        get => _description;
        set => Set(ref _description, value);
    }

    [JsonProperty]
    public int Version
    {
        get => _version;
        set => Set(ref _version, value);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void Set<T>(ref T field, T value, [CallerMemberName] string? name = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return;
        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
