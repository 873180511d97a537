using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento;

/// <summary>
/// The stored, editable values of one fiber material. Each change is raised through
/// PropertyChanged (the extruder-material pairing forwards it).
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class MaterialFMemento : IMaterialFMemento, INotifyPropertyChanged
{
    private string _name;
    private string _fiberType;
    private double _fiberDiameter;
    private int _extraSpeedF;
    private double _zHopF;
    private double _zHopFPauseAdhesion;
    private double _endPolygonEmptyDistanceMM;
    private bool _doPlasticRetract;
    private int _fanSpeed;
    private double _linearDensity;
    private double _costPerSpool;
    private double _lengthPerSpool;
    private string _description;
    private int _version;
    private bool _isBelmetoApproved;

    [JsonProperty]
    public string Name
    {
        get => _name;
        set => Set(ref _name, value);
    }

    [JsonProperty]
    public string FiberType
    {
        get => _fiberType;
        set => Set(ref _fiberType, value);
    }

    [JsonProperty]
    public double FiberDiameter
    {
        get => _fiberDiameter;
        set => Set(ref _fiberDiameter, value);
    }

    [JsonProperty]
    public int ExtraSpeedF
    {
        get => _extraSpeedF;
        set => Set(ref _extraSpeedF, value);
    }

    [JsonProperty]
    public double ZHopF
    {
        get => _zHopF;
        set => Set(ref _zHopF, value);
    }

    [JsonProperty]
    public double ZHopFPauseAdhesion
    {
        get => _zHopFPauseAdhesion;
        set => Set(ref _zHopFPauseAdhesion, value);
    }

    [JsonProperty]
    public double EndPolygonEmptyDistanceMM
    {
        get => _endPolygonEmptyDistanceMM;
        set => Set(ref _endPolygonEmptyDistanceMM, value);
    }

    [JsonProperty]
    public bool DoPlasticRetract
    {
        get => _doPlasticRetract;
        set => Set(ref _doPlasticRetract, value);
    }

    [JsonProperty]
    public int FanSpeed
    {
        get => _fanSpeed;
        set => Set(ref _fanSpeed, value);
    }

    [JsonProperty]
    public double LinearDensity
    {
        get => _linearDensity;
        set => Set(ref _linearDensity, value);
    }

    [JsonProperty]
    public double CostPerSpool
    {
        get => _costPerSpool;
        set => Set(ref _costPerSpool, value);
    }

    [JsonProperty]
    public double LengthPerSpool
    {
        get => _lengthPerSpool;
        set => Set(ref _lengthPerSpool, value);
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

    [JsonProperty]
    public bool IsBelmetoApproved
    {
        get => _isBelmetoApproved;
        set => Set(ref _isBelmetoApproved, value);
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
