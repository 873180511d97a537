/*
 * Holds one extruder's settings as a JSON-serialisable memento. Each setting pairs a nullable
 * [JsonProperty] value with a non-nullable True* accessor over the stored field. Each nullable
 * setter except HasFan runs its input through a matching relative* helper, which swaps null or
 * out-of-range input for the default from
 * Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento(). The setter then skips both the
 * write and PropertyChanged when the result already matches the stored value. The constructors,
 * SetDefault and FillFromAnother all assign through those setters, so they need the current
 * printer memento to be reachable. Equals compares the clamped settings field by field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento;

/// <summary>
/// The [JsonIgnore] attributes keep the True* accessors, FiberDelay, Name and the approval flags
/// out of the JSON, so the nullable properties are the only persisted form of each clamped setting.
/// </summary>
public class ExtruderPFMemento : IExtruderPFMemento, INotifyPropertyChanged, IExtruderMemento, ISettingsMemento, INotifyPropertyChanging
{
    private int extruderIndex;

    [JsonIgnore]
    public int TrueExtruderIndex
    {
        get { return this.extruderIndex; }
        private set { this.extruderIndex = value; }
    }

    /// <summary>
    /// The getter never returns null because it reads the int field; null is only meaningful on
    /// input, where it selects the printer default.
    /// </summary>
    [JsonProperty]
    public int? ExtruderIndex {
        get => this.TrueExtruderIndex;
        set
        {
            // A true result means the normalised value already equals the stored one, so returning
            // here avoids both a redundant write and a PropertyChanged event.
            if (this.relativeExtruderIndex(value, out var res))
            {
                return;
            }
            this.TrueExtruderIndex = res;
            this.OnPropertyChanged();
        }
    }

    /// <summary>
    /// Returns true when no change is needed and writes the normalised index to res. Example: with
    /// a default range of 0 to 3 and a default index of 0, an input of 5 or null becomes 0. If the
    /// stored index already lies within the tolerance of 0, the method returns true.
    /// </summary>
    bool relativeExtruderIndex(int? arg, out int res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtruderIndex;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtruderIndexMin
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtruderIndexMax)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtruderIndex;
        }

        // The tolerance comes from ConstantProvider.NumericConstants(10). The same tolerance is
        // used by every numeric helper and by Equals, so the setters and equality agree on what
        // counts as the same value.
        return Math.Abs(this.TrueExtruderIndex - res) < ConstantProvider.NumericConstants(10);
    }

    private double offsetX;

    [JsonIgnore]
    public double TrueOffsetX
    {
        get { return this.offsetX; }
        private set { this.offsetX = value; }
    }

    [JsonProperty]
    public double? OffsetX
    {
        get => this.TrueOffsetX;
        set
        {
            if (this.relativeOffsetX(value, out var res))
            {
                return;
            }

            TrueOffsetX = res;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Same normalisation as the index helper, using the X offset's own default and min/max. Each
    /// axis is clamped against a separate range, so a valid X value can still be rejected on Y or
    /// Z.
    /// </summary>
    bool relativeOffsetX(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetX;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetMinX
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetMaxX)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetX;
        }

        return Math.Abs(this.TrueOffsetX - res) < ConstantProvider.NumericConstants(10);
    }

    private double offsetY;

    [JsonIgnore]
    public double TrueOffsetY
    {
        get { return this.offsetY; }
        private set { this.offsetY = value; }
    }

    [JsonProperty]
    public double? OffsetY
    {
        get => this.TrueOffsetY;
        set
        {
            if (this.relativeOffsetY(value, out var res))
            {
                return;
            }

            TrueOffsetY = res;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Y-axis counterpart of relativeOffsetX, bounded by NozzleOffsetMinY and NozzleOffsetMaxY.
    /// </summary>
    bool relativeOffsetY(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetY;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetMinY
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetMaxY)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetY;
        }

        return Math.Abs(this.TrueOffsetY - res) < ConstantProvider.NumericConstants(10);
    }

    private double offsetZ;

    [JsonIgnore]
    public double TrueOffsetZ
    {
        get { return this.offsetZ; }
        private set { this.offsetZ = value; }
    }

    [JsonProperty]
    public double? OffsetZ
    {
        get => this.TrueOffsetZ;
        set
        {
            if (this.relativeOffsetZ(value, out var res))
            {
                return;
            }
            TrueOffsetZ = res;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Z-axis counterpart, bounded by NozzleOffsetMinZ and NozzleOffsetMaxZ.
    /// </summary>
    bool relativeOffsetZ(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetZ;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetMinZ
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetMaxZ)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetZ;
        }
        return Math.Abs(this.TrueOffsetZ - res) < ConstantProvider.NumericConstants(10);
    }

    /// <summary>
    /// A plain auto-property, so it stores whatever is assigned, with no range check and no
    /// PropertyChanged event.
    /// </summary>
    [JsonProperty]
    public double NozzleCDiameter { get; set; }

    private double cutDistance;

    [JsonIgnore]
    public double TrueCutDistance
    {
        get { return this.cutDistance; }
        private set { this.cutDistance = value; }
    }

    [JsonProperty]
    public double? CutDistance
    {
        get => this.TrueCutDistance;
        set
        {
            if (this.relativeCutDistance(value, out var res))
            {
                return;
            }
            TrueCutDistance = res;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Falls back to the default CutDistance for null input or input outside CutDistanceMin to
    /// CutDistanceMax, then reports whether that equals the stored value within the tolerance.
    /// </summary>
    bool relativeCutDistance(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().CutDistance;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().CutDistanceMin
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().CutDistanceMax)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().CutDistance;
        }
        return Math.Abs(this.TrueCutDistance - res) < ConstantProvider.NumericConstants(10);
    }

    private double extraLengthF;

    [JsonIgnore]
    public double TrueExtraLengthF
    {
        get { return this.extraLengthF; }
        private set { this.extraLengthF = value; }
    }

    [JsonProperty]
    public double? ExtraLengthF
    {
        get => this.TrueExtraLengthF;
        set
        {
            if (this.relativeExtraLengthF(value, out var res))
            {
                return;
            }
            TrueExtraLengthF = res;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Clamps against ExtraLengthFMin and ExtraLengthFMax in the same way, substituting the default
    /// ExtraLengthF.
    /// </summary>
    bool relativeExtraLengthF(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtraLengthF;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtraLengthFMin
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtraLengthFMax)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtraLengthF;
        }
        return Math.Abs(this.TrueExtraLengthF - res) < ConstantProvider.NumericConstants(10);
    }

    /// <summary>
    /// Uses an auto-property instead of an explicit backing field, but plays the same role as the
    /// other True* accessors.
    /// </summary>
    [JsonIgnore]
    public double TrueHeatupSpeed { get; private set; }


    [JsonProperty]
    public double? HeatupSpeed
    {
        get => this.TrueHeatupSpeed;
        set
        {
            if (this.relativeHeatupSpeed(value, out var res))
            {
                return;
            }
            TrueHeatupSpeed = res;
            OnPropertyChanged();
        }
    }


    /// <summary>
    /// Normalises heat-up speed against HeatupSpeedMin and HeatupSpeedMax, substituting the default
    /// when the input is null or out of range.
    /// </summary>
    bool relativeHeatupSpeed(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().HeatupSpeed;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().HeatupSpeedMin
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().HeatupSpeedMax)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().HeatupSpeed;
        }
        return Math.Abs(TrueHeatupSpeed - res) < ConstantProvider.NumericConstants(10);
    }

    [JsonIgnore]
    public double FiberDelay
    {
        // The CutDistance getter never yields null, so this always equals TrueCutDistance.
        get => this.CutDistance ?? 0;
    }

    private bool hasFan;

    [JsonIgnore]
    public bool TrueHasFan
    {
        get { return this.hasFan; }
        private set { this.hasFan = value; }
    }

    [JsonProperty]
    public bool? HasFan
    {
        get => this.TrueHasFan;
        set
        {
            // The comparison lifts the bool to bool?, and a null value never compares equal. Null
            // therefore always falls through, picks up the printer's default HasFan and raises
            // PropertyChanged, even if that default matches the current value.
            if (this.TrueHasFan == value)
            {
                return;
            }
            this.TrueHasFan = value ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().HasFan;
            this.OnPropertyChanged();
        }

    }

    private int fanIndex;

    [JsonIgnore]
    public int TrueFanIndex
    {
        get => this.fanIndex;
        private set { this.fanIndex = value; }
    }


    [JsonProperty]
    public int? FanIndex
    {
        get => this.TrueFanIndex;
        set
        {
            if (this.relativeFanIndex(value, out var res))
            { return; }
            this.TrueFanIndex = res;
            this.OnPropertyChanged();
        }

    }


    /// <summary>
    /// Normalises the fan index against FanIndexMin and FanIndexMax in the same way as the extruder
    /// index.
    /// </summary>
    bool relativeFanIndex(int? arg, out int res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().FanIndex;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().FanIndexMin
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().FanIndexMax)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().FanIndex;
        }

        return Math.Abs(this.TrueFanIndex - res) < ConstantProvider.NumericConstants(10);
    }

    private string cutCode;

    [JsonProperty]
    public string CutCode
    {
        get => this.cutCode;
        set
        {
            if (this.relativeCutCode(value, out var res))
            {
                return;
            }

            this.cutCode = res;
            this.OnPropertyChanged();
        }
    }


    /// <summary>
    /// Returns true when the normalised code equals the stored one. Null or "" selects the default
    /// CutCode, and the default then goes through the same newline conversion as user input.
    /// </summary>
    bool relativeCutCode(string arg, out string res)
    {
        res = arg;
        if (res == null || res.Equals(""))
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().CutCode;
        }

        // Turns each two-character backslash-n sequence into Environment.NewLine. For example, a
        // value written as G1\nM5 is stored as "G1", a line break, then "M5", so the stored form
        // holds real line breaks.
        res = res.Replace("\\n", Environment.NewLine);
        // An exact, case-sensitive comparison against the already-converted stored string, so
        // input that differs only in how its newlines are written still counts as unchanged.
        return res.Equals(this.cutCode);
    }

    /// <summary>
    /// The backing field for TrueNozzleContactRadius and NozzleContactRadius, despite its different
    /// name.
    /// </summary>
    double nozzleCutRadius;

    [JsonIgnore]
    public double TrueNozzleContactRadius
    {
        get { return this.nozzleCutRadius; }
        private set { this.nozzleCutRadius = value; }
    }

    [JsonProperty]
    public double? NozzleContactRadius
    {
        get => this.TrueNozzleContactRadius;
        set
        {
            if (this.relativeBaseRadius(value, out var res))
            {
                return;
            }
            this.TrueNozzleContactRadius = res;
            OnPropertyChanged();
        }
    }


    /// <summary>
    /// Normalises the NozzleContactRadius input against NozzleContactRadiusMin and
    /// NozzleContactRadiusMax, falling back to the default radius.
    /// </summary>
    bool relativeBaseRadius(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadius;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadiusMin
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadiusMax)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadius;
        }
        return Math.Abs(this.TrueNozzleContactRadius - res) < ConstantProvider.NumericConstants(10);
    }

    private double nozzleContactRadiusExtended;

    [JsonIgnore]
    public double TrueNozzleContactRadiusExtended
    {
        get { return this.nozzleContactRadiusExtended; }
        private set { this.nozzleContactRadiusExtended = value; }
    }

    [JsonProperty]
    public double? NozzleContactRadiusExtended
    {
        get => this.TrueNozzleContactRadiusExtended;
        set
        {
            if (this.relativeBaseRadiusExtended(value, out var res))
            {
                return;
            }
            TrueNozzleContactRadiusExtended = res;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// Normalises the extended contact radius against its own min/max pair, independently of the
    /// non-extended radius.
    /// </summary>
    bool relativeBaseRadiusExtended(double? arg, out double res)
    {
        res = arg ?? Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadiusExtended;
        if (res < Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadiusExtendedMin
            || res > Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadiusExtendedMax)
        {
            res = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadiusExtended;
        }
        return Math.Abs(this.TrueNozzleContactRadiusExtended - res) < ConstantProvider.NumericConstants(10);
    }


    /// <summary>
    /// Leaves every field at zero, false or null without consulting the printer defaults;
    /// SetDefault or FillFromAnother populates the settings afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public ExtruderPFMemento(){}

    /// <summary>
    /// Newtonsoft.Json matches these parameters to JSON property names. A setting missing from the
    /// JSON arrives as null, and its setter then replaces it with the current printer's default.
    /// </summary>
    [JsonConstructor]
    [ExcludeFromCodeCoverage]
    public ExtruderPFMemento(
        int? extruderIndex, double? offsetX, double? offsetY, double? offsetZ, double? cutDistance, double? extraLengthF, double? heatupSpeed, bool? hasFan, int? fanIndex, string cutCode, double? nozzleContactRadius, double? nozzleContactRadiusExtended,
        int? pauseForHeating
    )
    {
        // The order of these assignments does not matter, because each setter reads only its own
        // field and the printer defaults. Starting from zeroed fields, a value that normalises to
        // 0 is treated as unchanged.
        ExtruderIndex = extruderIndex;
        OffsetZ = offsetZ;
        HeatupSpeed = heatupSpeed;
        OffsetX = offsetX;
        NozzleContactRadius = nozzleContactRadius;
        ExtraLengthF = extraLengthF;
        CutCode = cutCode;
        NozzleContactRadiusExtended = nozzleContactRadiusExtended;
        CutDistance = cutDistance;
        HasFan = hasFan;
        OffsetY = offsetY;
        FanIndex = fanIndex;
    }

    /// <summary>
    /// Copies through the setters rather than the fields, so values from another memento are
    /// re-clamped against the current printer's ranges.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public ExtruderPFMemento(IExtruderPFMemento memento)
    {
        ExtruderIndex = memento.ExtruderIndex;
        OffsetZ = memento.OffsetZ;
        HeatupSpeed = memento.HeatupSpeed;
        OffsetX = memento.OffsetX;
        NozzleContactRadius = memento.NozzleContactRadius;
        ExtraLengthF = memento.ExtraLengthF;
        CutCode = memento.CutCode;
        NozzleContactRadiusExtended = memento.NozzleContactRadiusExtended;
        CutDistance = memento.CutDistance;
        HasFan = memento.HasFan;
        OffsetY = memento.OffsetY;
        FanIndex = memento.FanIndex;
    }

    /// <summary>
    /// Assigns each printer default through its setter. PropertyChanged is raised only for settings
    /// that actually change, apart from HasFan, whose non-null default is compared directly.
    /// </summary>
    [SuppressMessage("ReSharper", "PossibleInvalidOperationException")]
    [ExcludeFromCodeCoverage]
    public void SetDefault()
    {
        this.ExtruderIndex = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtruderIndex;
        this.ExtraLengthF = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().ExtraLengthF;
        this.OffsetZ = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetZ;
        this.HeatupSpeed = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().HeatupSpeed;
        this.NozzleContactRadius = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadius;
        this.CutDistance = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().CutDistance;
        this.OffsetY = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetY;
        this.OffsetX = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleOffsetX;
        this.CutCode = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().CutCode;
        this.FanIndex = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().FanIndex;
        this.NozzleContactRadiusExtended = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().NozzleContactRadiusExtended;
        this.HasFan = Project.Instance.CurrentPrinterMemento.DefaultExtruderMemento().HasFan;
    }

    /// <summary>
    /// Compares the stored settings rather than the nullable views.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public bool Equals(ExtruderPFMemento other)
    {
        // Integers, the fan flag and the cut code are compared exactly, and doubles within the
        // shared tolerance. Name, the approval flags and NozzleCDiameter are not part of equality.
        return this.TrueExtruderIndex == other.TrueExtruderIndex &&
        Math.Abs(this.TrueOffsetX - other.TrueOffsetX) < ConstantProvider.NumericConstants(10) &&
        Math.Abs(this.TrueOffsetY - other.TrueOffsetY) < ConstantProvider.NumericConstants(10) &&
        Math.Abs(this.TrueOffsetZ - other.TrueOffsetZ) < ConstantProvider.NumericConstants(10) &&
        Math.Abs(this.TrueCutDistance - other.TrueCutDistance) < ConstantProvider.NumericConstants(10) &&
        Math.Abs(this.TrueExtraLengthF - other.TrueExtraLengthF) < ConstantProvider.NumericConstants(10) &&
        Math.Abs(this.TrueHeatupSpeed - other.TrueHeatupSpeed) < ConstantProvider.NumericConstants(10) &&
        this.TrueHasFan == other.TrueHasFan &&
        this.TrueFanIndex == other.TrueFanIndex &&
        this.cutCode == other.cutCode &&
        Math.Abs(this.TrueNozzleContactRadius - other.TrueNozzleContactRadius) < ConstantProvider.NumericConstants(10) &&
        Math.Abs(this.TrueNozzleContactRadiusExtended - other.TrueNozzleContactRadiusExtended) < ConstantProvider.NumericConstants(10);
    }

    [ExcludeFromCodeCoverage]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact runtime-type check means an instance of a derived type never equals a base
        // ExtruderPFMemento, even when all the settings match.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((ExtruderPFMemento)obj);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Called only from property setters, so CallerMemberName supplies the property's name, such as
    /// OffsetX, as the event's property name.
    /// </summary>
    void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string caller = null)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
    }

    [JsonIgnore]
    public string Name { get; set; }
    [JsonIgnore]
    public bool? IsBelmetoApproved { get; set; }

    private readonly bool isBelmetoApproved;

    [JsonIgnore]
    public bool TrueIsBelmetoApproved
    {
        // A non-null IsBelmetoApproved takes precedence. Otherwise the value comes from the
        // readonly field.
        get => this.IsBelmetoApproved ?? this.isBelmetoApproved;
    }

    public bool EqualsWithoutNameVersionApproved(ISettingsMemento other)
    {
        // Because other is typed as ISettingsMemento, this binds to Equals(object), so only an
        // object of the same runtime type can match. Name and approval are ignored, since the
        // typed Equals does not compare them.
        return this.Equals(other);
    }

    /// <summary>
    /// Any memento that is not an IExtruderPFMemento is ignored silently. Otherwise each value
    /// passes through its setter, so out-of-range values are reset to the current printer's
    /// defaults rather than copied.
    /// </summary>
    public void FillFromAnother(ISettingsMemento other)
    {
        if (!(other is IExtruderPFMemento memento))
        {
            return;
        }
        ExtruderIndex = memento.ExtruderIndex;
        OffsetZ = memento.OffsetZ;
        HeatupSpeed = memento.HeatupSpeed;
        OffsetX = memento.OffsetX;
        NozzleContactRadius = memento.NozzleContactRadius;
        ExtraLengthF = memento.ExtraLengthF;
        CutCode = memento.CutCode;
        NozzleContactRadiusExtended = memento.NozzleContactRadiusExtended;
        CutDistance = memento.CutDistance;
        HasFan = memento.HasFan;
        OffsetY = memento.OffsetY;
        FanIndex = memento.FanIndex;
    }

    public event PropertyChangingEventHandler PropertyChanging;
}
