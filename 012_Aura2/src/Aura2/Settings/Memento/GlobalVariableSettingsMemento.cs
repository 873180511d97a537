/*
 * Holds a snapshot of global print options (infill top and bottom layer counts, brim, skirt,
 * support, and the wipe tower switch, speed, position, size and loop counts) that serializes to
 * JSON and notifies listeners of changes. Each option keeps a non-nullable True* value that JSON
 * ignores, exposed through a public property that Json.NET reads and writes and whose getter
 * therefore never yields null. Each setter resolves its input against the limits and defaults in
 * the shared MachineSettingsFactory.MachineSettings at the moment of assignment, stores the result
 * only if it differs from the current value, and then raises PropertyChanged. SetDefault and the
 * copy and JSON constructors all assign through these same setters.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Aura2.SettingsDB.Factory;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento;

public class GlobalVariableSettingsMemento : IGlobalVariableSettingsMemento, INotifyPropertyChanged
{
    /// <summary>
    /// Backing value for InfillSTopLayerCount; only that setter writes it, and it stays 0 until the
    /// first assignment.
    /// </summary>
    [JsonIgnore]
    public int TrueInfillSTopLayerCount { get; private set; }

    [JsonIgnore]
    public int TrueInfillSBottomLayerCount { get; private set; }

    /// <summary>
    /// Null and out-of-range input both become the machine default, and a result equal to the
    /// current value returns early with no PropertyChanged. Example with limits 1 to 10, default 4
    /// and current value 4: assigning 12 resolves to 4, matches, and nothing happens.
    /// </summary>
    [JsonProperty]
    public int? InfillSTopLayerCount
    {
        get
        {
            return TrueInfillSTopLayerCount;
        }
        set
        {
            // A true result means the resolved value equals the current one, not success; only a
            // false result goes on to store and notify.
            if (TryInfillSTopLayerCount(value, out var trueValue))
            {
                return;
            }

            TrueInfillSTopLayerCount = trueValue;

            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Works like InfillSTopLayerCount but checks against the InfillSBottomLayerCount limits and
    /// default.
    /// </summary>
    [JsonProperty]
    public int? InfillSBottomLayerCount
    {
        get
        {
            return TrueInfillSBottomLayerCount;
        }
        set
        {
            if (TryInfillSBottomLayerCount(value, out var trueValue))
            {
                return;
            }

            TrueInfillSBottomLayerCount = trueValue;

            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Resolves null to the default and resets values outside [MinValue, MaxValue] to the default.
    /// The limits and default here are read from MachineSettings.InfillSTopLayerCount.
    /// </summary>
    private bool TryInfillSTopLayerCount(int? value, out int trueValue)
    {
        trueValue = value ?? MachineSettingsFactory.MachineSettings.InfillSTopLayerCount.DefaultValue;

        // Both limits are inclusive, so a value equal to MinValue or MaxValue is kept as given.
        if (trueValue < MachineSettingsFactory.MachineSettings.InfillSTopLayerCount.MinValue
            || trueValue > MachineSettingsFactory.MachineSettings.InfillSTopLayerCount.MaxValue)
        {
            trueValue = MachineSettingsFactory.MachineSettings.InfillSTopLayerCount.DefaultValue;
        }

        // The comparison happens after resolution, so null counts as unchanged when the current
        // value already equals the default.
        return InfillSTopLayerCount == trueValue;
    }

    private bool TryInfillSBottomLayerCount(int? value, out int trueValue)
    {
        // The limits and default for the bottom count are read from
        // MachineSettings.InfillSBottomLayerCount.
        trueValue = value ?? MachineSettingsFactory.MachineSettings.InfillSBottomLayerCount.DefaultValue;

        if (trueValue < MachineSettingsFactory.MachineSettings.InfillSBottomLayerCount.MinValue
            || trueValue > MachineSettingsFactory.MachineSettings.InfillSBottomLayerCount.MaxValue)
        {
            trueValue = MachineSettingsFactory.MachineSettings.InfillSBottomLayerCount.DefaultValue;
        }

        return InfillSBottomLayerCount == trueValue;
    }

    [JsonIgnore]
    public bool TrueGenerateBrim { get; private set; }

    [JsonProperty]
    public bool? GenerateBrim
    {
        get
        {
            return TrueGenerateBrim;
        }
        set
        {
            // The raw input is compared, not the resolved one: the getter never returns null, so
            // null always gets past this check, stores the machine default and raises
            // PropertyChanged even when the flag already equals that default.
            if (GenerateBrim == value)
            {
                return;
            }

            // Flags have no range check; null is the only input that gets replaced.
            TrueGenerateBrim = value ?? MachineSettingsFactory.MachineSettings.GenerateBrim.DefaultValue;

            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public bool TrueGenerateSkirt { get; private set; }

    /// <summary>
    /// Same handling as GenerateBrim: null stores the GenerateSkirt default and always notifies.
    /// </summary>
    [JsonProperty]
    public bool? GenerateSkirt
    {
        get
        {
            return TrueGenerateSkirt;
        }
        set
        {
            if (GenerateSkirt == value)
            {
                return;
            }

            TrueGenerateSkirt = value ?? MachineSettingsFactory.MachineSettings.GenerateSkirt.DefaultValue;

            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public bool TrueGenerateSupport { get; private set; }

    /// <summary>
    /// Same handling as GenerateBrim, using the GenerateSupport default for null.
    /// </summary>
    [JsonProperty]
    public bool? GenerateSupport
    {
        get
        {
            return TrueGenerateSupport;
        }
        set
        {
            if (GenerateSupport == value)
            {
                return;
            }

            TrueGenerateSupport = value ?? MachineSettingsFactory.MachineSettings.GenerateSupport.DefaultValue;

            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public bool TrueGenerateWipeTower { get; private set; }

    /// <summary>
    /// Same handling as GenerateBrim, using the GenerateWipeTower default for null.
    /// </summary>
    [JsonProperty]
    public bool? GenerateWipeTower
    {
        get
        {
            return TrueGenerateWipeTower;
        }
        set
        {
            if (GenerateWipeTower == value)
            {
                return;
            }

            TrueGenerateWipeTower = value ?? MachineSettingsFactory.MachineSettings.GenerateWipeTower.DefaultValue;

            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public int TrueWipeTowerPrintSpeed { get; private set; }

    /// <summary>
    /// Unlike the other options this property is a non-nullable int, so JSON cannot carry null for
    /// it. It is set by SetDefault and the copy constructor, and it starts at 0.
    /// </summary>
    [JsonProperty]
    public int WipeTowerPrintSpeed
    {
        get
        {
            return TrueWipeTowerPrintSpeed;
        }
        set
        {
            // The int is passed where int? is expected, so the null branch in
            // TryWipeTowerPrintSpeed is never taken from this setter.
            if (TryWipeTowerPrintSpeed(value, out var trueValue))
            {
                return;
            }

            TrueWipeTowerPrintSpeed = trueValue;

            OnPropertyChanged();
        }
    }

    private bool TryWipeTowerPrintSpeed(int? value, out int trueValue)
    {
        trueValue = value ?? MachineSettingsFactory.MachineSettings.WipeTowerPrintSpeed.DefaultValue;

        if (trueValue < MachineSettingsFactory.MachineSettings.WipeTowerPrintSpeed.MinValue
            || trueValue > MachineSettingsFactory.MachineSettings.WipeTowerPrintSpeed.MaxValue)
        {
            // Out-of-range speeds fall back to MinValue, not DefaultValue as with every other
            // option here. Example with limits 10 to 100: both 150 and 5 become 10.
            trueValue = MachineSettingsFactory.MachineSettings.WipeTowerPrintSpeed.MinValue;
        }

        // Any speed different from the current one is stored.
        return WipeTowerPrintSpeed == trueValue;
    }

    [JsonIgnore]
    public double TrueWipeTowerPosX { get; private set; }

    [JsonProperty]
    public double? WipeTowerPosX
    {
        get
        {
            return TrueWipeTowerPosX;
        }
        set
        {
            if (TryWipeTowerPosX(value, out var trueValue))
            {
                return;
            }

            TrueWipeTowerPosX = trueValue;

            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Positions and sizes use exact equality, so any different in-range value is stored.
    /// </summary>
    private bool TryWipeTowerPosX(double? value, out double trueValue)
    {
        // The machine default and limits are cast to double, so every check and the stored value
        // are in double.
        trueValue = value ?? (double)MachineSettingsFactory.MachineSettings.WipeTowerPosX.DefaultValue;

        // A NaN input fails both comparisons and passes this check unchanged; because NaN never
        // equals itself, each NaN assignment then stores and notifies again.
        if (trueValue < (double)MachineSettingsFactory.MachineSettings.WipeTowerPosX.MinValue
            || trueValue > (double)MachineSettingsFactory.MachineSettings.WipeTowerPosX.MaxValue)
        {
            trueValue = (double)MachineSettingsFactory.MachineSettings.WipeTowerPosX.DefaultValue;
        }

        return TrueWipeTowerPosX == trueValue;
    }

    [JsonIgnore]
    public double TrueWipeTowerPosY { get; private set; }

    /// <summary>
    /// Same handling as WipeTowerPosX, checked against the WipeTowerPosY limits and default.
    /// </summary>
    [JsonProperty]
    public double? WipeTowerPosY
    {
        get
        {
            return TrueWipeTowerPosY;
        }
        set
        {
            if (TryWipeTowerPosY(value, out var trueValue))
            {
                return;
            }

            TrueWipeTowerPosY = trueValue;

            OnPropertyChanged();
        }
    }

    private bool TryWipeTowerPosY(double? value, out double trueValue)
    {
        trueValue = value ?? (double)MachineSettingsFactory.MachineSettings.WipeTowerPosY.DefaultValue;

        if (trueValue < (double)MachineSettingsFactory.MachineSettings.WipeTowerPosY.MinValue
            || trueValue > (double)MachineSettingsFactory.MachineSettings.WipeTowerPosY.MaxValue)
        {
            trueValue = (double)MachineSettingsFactory.MachineSettings.WipeTowerPosY.DefaultValue;
        }

        return TrueWipeTowerPosY == trueValue;
    }

    [JsonIgnore]
    public double TrueWipeTowerWidth { get; private set; }

    /// <summary>
    /// Same handling as WipeTowerPosX, checked against the WipeTowerWidth limits and default.
    /// </summary>
    [JsonProperty]
    public double? WipeTowerWidth
    {
        get
        {
            return TrueWipeTowerWidth;
        }
        set
        {
            if (TryWipeTowerWidth(value, out var trueValue))
            {
                return;
            }

            TrueWipeTowerWidth = trueValue;

            OnPropertyChanged();
        }
    }

    private bool TryWipeTowerWidth(double? value, out double trueValue)
    {
        trueValue = value ?? (double)MachineSettingsFactory.MachineSettings.WipeTowerWidth.DefaultValue;

        if (trueValue < (double)MachineSettingsFactory.MachineSettings.WipeTowerWidth.MinValue
            || trueValue > (double)MachineSettingsFactory.MachineSettings.WipeTowerWidth.MaxValue)
        {
            trueValue = (double)MachineSettingsFactory.MachineSettings.WipeTowerWidth.DefaultValue;
        }

        return TrueWipeTowerWidth == trueValue;
    }

    [JsonIgnore]
    public double TrueWipeTowerLength { get; private set; }

    /// <summary>
    /// Same handling as WipeTowerPosX, checked against the WipeTowerLength limits and default.
    /// </summary>
    [JsonProperty]
    public double? WipeTowerLength
    {
        get
        {
            return TrueWipeTowerLength;
        }
        set
        {
            if (TryWipeTowerLength(value, out var trueValue))
            {
                return;
            }

            TrueWipeTowerLength = trueValue;

            OnPropertyChanged();
        }
    }

    private bool TryWipeTowerLength(double? value, out double trueValue)
    {
        trueValue = value ?? (double)MachineSettingsFactory.MachineSettings.WipeTowerLength.DefaultValue;

        if (trueValue < (double)MachineSettingsFactory.MachineSettings.WipeTowerLength.MinValue
            || trueValue > (double)MachineSettingsFactory.MachineSettings.WipeTowerLength.MaxValue)
        {
            trueValue = (double)MachineSettingsFactory.MachineSettings.WipeTowerLength.DefaultValue;
        }

        return TrueWipeTowerLength == trueValue;
    }

    [JsonIgnore]
    public int TrueWTLoopsCount { get; private set; }

    /// <summary>
    /// Resolved like the infill counts: null or out-of-range input becomes
    /// WTLoopsCount.DefaultValue, and an equal result changes nothing.
    /// </summary>
    [JsonProperty]
    public int? WTLoopsCount
    {
        get
        {
            return TrueWTLoopsCount;
        }
        set
        {
            if (TryWTLoopsCount(value, out var trueValue))
            {
                return;
            }

            TrueWTLoopsCount = trueValue;

            OnPropertyChanged();
        }
    }

    private bool TryWTLoopsCount(int? value, out int trueValue)
    {
        trueValue = value ?? MachineSettingsFactory.MachineSettings.WTLoopsCount.DefaultValue;

        if (trueValue < MachineSettingsFactory.MachineSettings.WTLoopsCount.MinValue
            || trueValue > MachineSettingsFactory.MachineSettings.WTLoopsCount.MaxValue)
        {
            trueValue = MachineSettingsFactory.MachineSettings.WTLoopsCount.DefaultValue;
        }

        return trueValue == WTLoopsCount;
    }

    /// <summary>
    /// Backing value for the public WTBrimLoopsCount property.
    /// </summary>
    [JsonIgnore]
    public int TrueBrimWTLoopsCount { get; private set; }

    [JsonProperty]
    public int? WTBrimLoopsCount
    {
        get
        {
            return TrueBrimWTLoopsCount;
        }
        set
        {
            if (TryWTBrimLoopsCount(value, out var trueValue))
            {
                return;
            }

            TrueBrimWTLoopsCount = trueValue;

            // The notification carries the name WTBrimLoopsCount, the calling property, not the
            // backing property's name.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Null or out-of-range input resolves to WTBrimLoopsCount.DefaultValue, with inclusive limits
    /// as elsewhere.
    /// </summary>
    private bool TryWTBrimLoopsCount(int? value, out int trueValue)
    {
        trueValue = value ?? MachineSettingsFactory.MachineSettings.WTBrimLoopsCount.DefaultValue;

        if (trueValue < MachineSettingsFactory.MachineSettings.WTBrimLoopsCount.MinValue
            || trueValue > MachineSettingsFactory.MachineSettings.WTBrimLoopsCount.MaxValue)
        {
            trueValue = MachineSettingsFactory.MachineSettings.WTBrimLoopsCount.DefaultValue;
        }

        return trueValue == WTBrimLoopsCount;
    }

    /// <summary>
    /// Raised once for each stored change, always with a public property's name; the True*
    /// properties never raise it themselves.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// CallerMemberName fills caller with the calling setter's property name, such as
    /// GenerateSkirt, so the setters pass no argument.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string? caller = null)
    {
        // With no subscribers, for example while a constructor is still running, the change is
        // stored without notification.
        if (PropertyChanged == null)
        {
            return;
        }

        PropertyChanged(this, new PropertyChangedEventArgs(caller));
    }

    /// <summary>
    /// Assigns the defaults through the public setters, so only options that actually change raise
    /// PropertyChanged.
    /// </summary>
    public void SetDefault()
    {
        // Defaults pass through the same checks as any input: an out-of-range default is stored
        // anyway for every option except WipeTowerPrintSpeed, whose out-of-range default becomes
        // MinValue. Notifications fire in the order of these assignments.
        InfillSTopLayerCount = MachineSettingsFactory.MachineSettings.InfillSTopLayerCount.DefaultValue;
        InfillSBottomLayerCount = MachineSettingsFactory.MachineSettings.InfillSBottomLayerCount.DefaultValue;
        GenerateSupport = MachineSettingsFactory.MachineSettings.GenerateSupport.DefaultValue;
        GenerateSkirt = MachineSettingsFactory.MachineSettings.GenerateSkirt.DefaultValue;
        GenerateWipeTower = MachineSettingsFactory.MachineSettings.GenerateWipeTower.DefaultValue;
        GenerateBrim = MachineSettingsFactory.MachineSettings.GenerateBrim.DefaultValue;
        WipeTowerPrintSpeed = MachineSettingsFactory.MachineSettings.WipeTowerPrintSpeed.DefaultValue;
        WipeTowerPosX = (double)MachineSettingsFactory.MachineSettings.WipeTowerPosX.DefaultValue;
        WipeTowerPosY = (double)MachineSettingsFactory.MachineSettings.WipeTowerPosY.DefaultValue;
        WipeTowerLength = (double)MachineSettingsFactory.MachineSettings.WipeTowerLength.DefaultValue;
        WipeTowerWidth = (double)MachineSettingsFactory.MachineSettings.WipeTowerWidth.DefaultValue;
        WTBrimLoopsCount = MachineSettingsFactory.MachineSettings.WTBrimLoopsCount.DefaultValue;
        WTLoopsCount = MachineSettingsFactory.MachineSettings.WTLoopsCount.DefaultValue;
    }

    /// <summary>
    /// Leaves every option at its type default (0, false or 0.0) without reading MachineSettings;
    /// SetDefault is the step that loads the machine defaults.
    /// </summary>
    public GlobalVariableSettingsMemento()
    {

    }

    /// <summary>
    /// Copies through the setters, so the source values are range-checked again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public GlobalVariableSettingsMemento(IGlobalVariableSettingsMemento memento)
    {
        // Only option values are copied; PropertyChanged subscribers of the source are not carried
        // over, and the new instance has none while these assignments run.
        InfillSTopLayerCount = memento.InfillSTopLayerCount;
        InfillSBottomLayerCount = memento.InfillSBottomLayerCount;
        GenerateSupport = memento.GenerateSupport;
        GenerateSkirt = memento.GenerateSkirt;
        GenerateWipeTower = memento.GenerateWipeTower;
        GenerateBrim = memento.GenerateBrim;
        WipeTowerPrintSpeed = memento.WipeTowerPrintSpeed;
        WipeTowerPosX = memento.WipeTowerPosX;
        WipeTowerPosY = memento.WipeTowerPosY;
        WipeTowerLength = memento.WipeTowerLength;
        WipeTowerWidth = memento.WipeTowerWidth;
        WTBrimLoopsCount = memento.WTBrimLoopsCount;
        WTLoopsCount = memento.WTLoopsCount;
    }

    [ExcludeFromCodeCoverage]
    [JsonConstructor]
    public GlobalVariableSettingsMemento(
        int? infillSTopLayerCount,
        int? infillSBottomLayerCount,
        bool? generateBrim,
        bool? generateSkirt,
        bool? generateSupport,
        bool? generateWipeTower,
        double? posX,
        double? posY,
        double? width,
        double? length,
        int? wtLoopsCount,
        int? wtBrimLoopsCount)
    {
        // WipeTowerPrintSpeed has no parameter here, so it remains 0 after this constructor. Each
        // setter depends only on its own value, so the order of these assignments (WipeTowerPosX
        // before GenerateWipeTower) does not change the result.
        InfillSTopLayerCount = infillSTopLayerCount;
        InfillSBottomLayerCount = infillSBottomLayerCount;
        GenerateBrim = generateBrim;
        GenerateSkirt = generateSkirt;
        GenerateSupport = generateSupport;
        WipeTowerPosX = posX;
        GenerateWipeTower = generateWipeTower;
        WipeTowerPosY = posY;
        WipeTowerWidth = width;
        WipeTowerLength = length;
        WTLoopsCount = wtLoopsCount;
        WTBrimLoopsCount = wtBrimLoopsCount;
    }

    [ExcludeFromCodeCoverage]
    protected bool Equals(GlobalVariableSettingsMemento other)
    {
        // Compares the public getters one option at a time and returns false at the first
        // difference; since those getters never yield null, each nullable comparison amounts to
        // comparing the stored values.
        var infillSTopLayerCount = InfillSTopLayerCount;
        var otherInfillSTopLayerCount = other.InfillSTopLayerCount;

        if (infillSTopLayerCount != otherInfillSTopLayerCount)
        {
            return false;
        }

        var infillSBottomLayerCount = InfillSBottomLayerCount;
        var otherInfillSBottomLayerCount = other.InfillSBottomLayerCount;

        if (infillSBottomLayerCount != otherInfillSBottomLayerCount)
        {
            return false;
        }

        var generateSupport = GenerateSupport;
        var otherGenerateSupport = other.GenerateSupport;

        if (generateSupport != otherGenerateSupport)
        {
            return false;
        }

        var generateSkirt = GenerateSkirt;
        var otherGenerateSkirt = other.GenerateSkirt;

        if (generateSkirt != otherGenerateSkirt)
        {
            return false;
        }

        var generateWipeTower = GenerateWipeTower;
        var otherGenerateWipeTower = other.GenerateWipeTower;

        if (generateWipeTower != otherGenerateWipeTower)
        {
            return false;
        }

        var generateBrim = GenerateBrim;
        var otherGenerateBrim = other.GenerateBrim;

        if (generateBrim != otherGenerateBrim)
        {
            return false;
        }

        // WipeTowerPrintSpeed takes part in equality.
        var wipeTowerPrintSpeed = WipeTowerPrintSpeed;
        var otherWipeTowerPrintSpeed = other.WipeTowerPrintSpeed;

        if (wipeTowerPrintSpeed != otherWipeTowerPrintSpeed)
        {
            return false;
        }

        var wipeTowerPosX = WipeTowerPosX;
        var otherWipeTowerPosX = other.WipeTowerPosX;

        // Doubles are compared exactly: two positions that differ only by rounding are unequal,
        // and two mementos both holding NaN here compare unequal.
        if (wipeTowerPosX != otherWipeTowerPosX)
        {
            return false;
        }

        var wipeTowerPosY = WipeTowerPosY;
        var otherWipeTowerPosY = other.WipeTowerPosY;

        if (wipeTowerPosY != otherWipeTowerPosY)
        {
            return false;
        }

        var wipeTowerWidth = WipeTowerWidth;
        var otherWipeTowerWidth = other.WipeTowerWidth;

        if (wipeTowerWidth != otherWipeTowerWidth)
        {
            return false;
        }

        var wipeTowerLength = WipeTowerLength;
        var otherWipeTowerLength = other.WipeTowerLength;

        if (wipeTowerLength != otherWipeTowerLength)
        {
            return false;
        }

        var wtLoopsCount = WTLoopsCount;
        var otherWTLoopsCount = other.WTLoopsCount;

        if (wtLoopsCount != otherWTLoopsCount)
        {
            return false;
        }

        var wtBrimLoopsCount = WTBrimLoopsCount;
        var otherWTBrimLoopsCount = other.WTBrimLoopsCount;

        return wtBrimLoopsCount == otherWTBrimLoopsCount;
    }

    [ExcludeFromCodeCoverage]
    public override bool Equals(object? obj)
    {
        // Null never equals an instance.
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        // The same reference is equal at once, before any option is compared.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact runtime type match is required, so an instance of a derived class never equals
        // a base-class instance, even with identical options.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        // The cast cannot fail, because the type check above has already passed.
        return Equals((GlobalVariableSettingsMemento)obj);
    }
}
