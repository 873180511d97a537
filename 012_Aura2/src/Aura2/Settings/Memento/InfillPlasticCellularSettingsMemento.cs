/*
 * Holds the plastic cellular infill settings as a memento. Each setting has a nullable JSON-facing
 * property backed by a non-nullable True property with a private setter. The nullable setters pass
 * the input through an IsSame helper, which replaces null or out-of-range input with the matching
 * Default value. The helper then reports whether the result already matches the stored value.
 * PropertyChanged is raised only when a value actually changes. Constructors and SetDefault all
 * assign through these setters, so they get the same substitution and notification.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Aura2.Settings.Entities.Infill;
using Newtonsoft.Json;
using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

public class InfillPlasticCellularSettingsMemento : IInfillPlasticCellularSettingsMemento, INotifyPropertyChanged
{
    /// <summary>
    /// Holds the validated value; only the EWCoeff setter writes it, and the getter of EWCoeff
    /// never returns null.
    /// </summary>
    [JsonIgnore]
    public double TrueEWCoeff
    {
        get;
        private set;
    }

    [JsonProperty]
    public double? EWCoeff
    {
        get => TrueEWCoeff;
        set
        {
            if (IsSameEWCoeff(value, out double trueValue))
                return;
            TrueEWCoeff = trueValue;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Out-of-range input is replaced by the default, not clamped to the nearest bound. For
    /// example, with a range of 0.5 to 2 and a default of 1, passing 3 stores 1, not 2.
    /// </summary>
    private bool IsSameEWCoeff(double? value, out double trueValue)
    {
        double defaultValue = Default.EWCoeff;
        trueValue = value ?? defaultValue;
        if (trueValue > Default.EWCoeffMaximum)
            trueValue = defaultValue;
        if (trueValue < Default.EWCoeffMinimum)
            trueValue = defaultValue;
        // The 1e-10 tolerance treats tiny floating-point differences as no change. On a new
        // instance the backing value starts at 0, so a resolved 0 raises no notification.
        return Math.Abs(TrueEWCoeff - trueValue) < 1e-10;
    }

    public double TrueExtrusionMultiplierP
    {
        get;
        private set;
    }

    [JsonProperty]
    public double? ExtrusionMultiplierP
    {
        get => TrueExtrusionMultiplierP;
        set
        {
            if (IsSameExtrusionMultiplierP(value, out double trueValue))
                return;
            TrueExtrusionMultiplierP = trueValue;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// This follows the same rule as the other helpers: null or a value outside the Minimum/Maximum
    /// pair becomes the default before the comparison.
    /// </summary>
    private bool IsSameExtrusionMultiplierP(double? value, out double trueValue)
    {
        double defaultValue = Default.ExtrusionMultiplierP;
        trueValue = value ?? defaultValue;
        if (trueValue > Default.ExtrusionMultiplierPMaximum)
            trueValue = defaultValue;
        if (trueValue < Default.ExtrusionMultiplierPMinimum)
            trueValue = defaultValue;
        return Math.Abs(TrueExtrusionMultiplierP - trueValue) < 1e-10;
    }

    [JsonIgnore]
    public int TrueSpeed
    {
        get;
        private set;
    }

    [JsonProperty]
    public int? Speed
    {
        get => TrueSpeed;
        set
        {
            if (IsSameSpeed(value, out int trueValue))
                return;
            TrueSpeed = trueValue;
            OnPropertyChanged();
        }
    }

    private bool IsSameSpeed(int? value, out int trueValue)
    {
        int defaultValue = Default.Speed;
        trueValue = value ?? defaultValue;
        if (trueValue < Default.SpeedMinimum)
            trueValue = defaultValue;
        if (trueValue > Default.SpeedMaximum)
            trueValue = defaultValue;
        // Both operands are ints, so comparing against 1e-10 amounts to exact equality.
        return Math.Abs(TrueSpeed - trueValue) < 1e-10;
    }

    [JsonIgnore]
    public InfillType TrueInfillCType
    {
        get;
        private set;
    }

    [JsonProperty]
    public InfillType? InfillCType
    {
        get => TrueInfillCType;
        set
        {
            // There is no range check here. A null value never compares equal to the stored enum,
            // so it always assigns the default and raises PropertyChanged, even when the default
            // is already stored.
            if (TrueInfillCType == value)
                return;
            TrueInfillCType = value ?? Default.InfillCType;
            OnPropertyChanged();
        }
    }

    [JsonIgnore]
    public double TrueStartingAngle
    {
        get;
        private set;
    }

    [JsonProperty]
    public double? StartingAngle
    {
        get => TrueStartingAngle;
        set
        {
            if (IsSameStartingAngle(value, out double trueValue))
                return;
            TrueStartingAngle = trueValue;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The minimum and maximum are inclusive, because only values strictly beyond them are
    /// replaced.
    /// </summary>
    private bool IsSameStartingAngle(double? value, out double trueValue)
    {
        double defaultValue = Default.StartingAngle;
        trueValue = value ?? defaultValue;
        if (trueValue < Default.StartingAngleMinimum)
            trueValue = defaultValue;
        if (trueValue > Default.StartingAngleMaximum)
            trueValue = defaultValue;
        return Math.Abs(TrueStartingAngle - trueValue) < 1e-10;
    }

    [JsonIgnore]
    public double TrueAngleStep
    {
        get;
        private set;
    }

    [JsonProperty]
    public double? AngleStep
    {
        get => TrueAngleStep;
        set
        {
            if (IsSameAngleStep(value, out double trueValue))
                return;
            TrueAngleStep = trueValue;
            OnPropertyChanged();
        }
    }

    private bool IsSameAngleStep(double? value, out double trueValue)
    {
        double defaultValue = Default.AngleStep;
        trueValue = value ?? defaultValue;
        if (trueValue < Default.AngleStepMinimum)
            trueValue = defaultValue;
        if (trueValue > Default.AngleStepMaximum)
            trueValue = defaultValue;
        return Math.Abs(TrueAngleStep - trueValue) < 1e-10;
    }

    [ExcludeFromCodeCoverage]
    public InfillPlasticCellularSettingsMemento()
    {
    }

    [ExcludeFromCodeCoverage]
    public InfillPlasticCellularSettingsMemento(IInfillPlasticCellularSettingsMemento memento)
    {
        // Assigning through the public setters revalidates the source's values and raises
        // PropertyChanged for each one that differs from the fresh instance's zero-initialised
        // state.
        EWCoeff = memento.EWCoeff ?? Default.EWCoeff;
        ExtrusionMultiplierP = memento.ExtrusionMultiplierP ?? Default.ExtrusionMultiplierP;
        Speed = memento.Speed ?? Default.Speed;
        InfillCType = memento.InfillCType ?? Default.InfillCType;
        StartingAngle = memento.StartingAngle ?? Default.StartingAngle;
        AngleStep = memento.AngleStep ?? Default.AngleStep;
    }

    [ExcludeFromCodeCoverage]
    [JsonConstructor]
    public InfillPlasticCellularSettingsMemento(double? ewCoeff, double? extrusionMultiplierP, int? speed, InfillType? infillCType,
        double? startingAngle, double? angleStep)
    {
        // Missing JSON values arrive as null, and the setters turn them into defaults.
        EWCoeff = ewCoeff;
        ExtrusionMultiplierP = extrusionMultiplierP;
        Speed = speed;
        InfillCType = infillCType;
        StartingAngle = startingAngle;
        AngleStep = angleStep;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// CallerMemberName supplies the calling setter's property name, so each setter notifies under
    /// its own name without passing it.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName]string? caller = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
    }

    [ExcludeFromCodeCoverage]
    public void SetDefault()
    {
        // Each assignment notifies only if the current value differs from the default, except
        // InfillCType, which compares the non-null default directly.
        EWCoeff = Default.EWCoeff;
        ExtrusionMultiplierP = Default.ExtrusionMultiplierP;
        Speed = Default.Speed;
        InfillCType = Default.InfillCType;
        StartingAngle = Default.StartingAngle;
        AngleStep = Default.AngleStep;
    }

    [ExcludeFromCodeCoverage]
    protected bool Equals(InfillPlasticCellularSettingsMemento other)
    {
        // This comparison is exact, unlike the setters' tolerance. Two instances whose values
        // differ by less than 1e-10 therefore compare unequal.
        return EWCoeff.Equals(other.EWCoeff) && ExtrusionMultiplierP == other.ExtrusionMultiplierP && Speed == other.Speed &&
               InfillCType == other.InfillCType &&
               StartingAngle.Equals(other.StartingAngle) && AngleStep.Equals(other.AngleStep);
    }

    [ExcludeFromCodeCoverage]
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requiring the exact same runtime type makes a derived instance unequal to a base
        // instance with the same values.
        if (obj.GetType() != GetType())
            return false;
        return Equals((InfillPlasticCellularSettingsMemento)obj);
    }
}
