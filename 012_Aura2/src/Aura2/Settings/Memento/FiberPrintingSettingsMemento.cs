/*
 * Holds one validated set of fiber-printing options: an on/off flag for a Z hop after a cut, an
 * extrusion multiplier, min/max/limit speeds for the start, normal and finish stages, radius and
 * length values, a plastic-after-cut coefficient and a print order. Each option keeps a
 * non-nullable "True" value behind a nullable public property, and that nullable property is the
 * one JSON reads and writes. Every write passes through the nullable setter. A null or
 * out-of-range value falls back to the matching default in DefaultsSettingsMemento.Fiber, and
 * PropertyChanged is raised only when the stored value actually changes. The constructors,
 * SetDefault and JSON deserialization all assign through those same setters, so they share one
 * validation path.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using Newtonsoft.Json;
using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento;

/// <summary>
/// Invariant kept by every nullable setter: the True backing value changes only through its private
/// setter and only after null or range fallback. The nullable getter therefore never returns null.
/// </summary>
public class FiberPrintingSettingsMemento : IFiberPrintingSettingsMemento, INotifyPropertyChanged
{
    private bool _trueDoZHopAfterCut;

    /// <summary>
    /// Ignored by JSON so the flag is written once, under the nullable DoZHopAfterCut name below.
    /// Callers that must not handle null read this one.
    /// </summary>
    [JsonIgnore]
    public bool TrueDoZHopAfterCut
    {
        get => _trueDoZHopAfterCut;
        private set => _trueDoZHopAfterCut = value;
    }

    /// <summary>
    /// The JSON key is fixed here. Renaming the C# property keeps old files readable only because
    /// of this attribute.
    /// </summary>
    [JsonProperty(PropertyName = "DoZHopAfterCut")]
    public bool? DoZHopAfterCut
    {
        get => TrueDoZHopAfterCut;
        set
        {
            // The helper returns true when nothing would change. Returning early then skips both
            // the assignment and the change notification.
            if (TrySetTrueDoZHopAfterCut(value, out var result))
            {
                return;
            }

            TrueDoZHopAfterCut = result;
            // Raised after the field is updated, so handlers reading the property see the new
            // value. CallerMemberName passes "DoZHopAfterCut" as the name.
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Booleans have no range, so only null needs a fallback. Null becomes the configured default,
    /// and the return value reports whether the resolved value already matches the stored one.
    /// </summary>
    private bool TrySetTrueDoZHopAfterCut(bool? value, out bool result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.DoZHopAfterCut;
        return result == TrueDoZHopAfterCut;
    }

    private double _trueExtrusionMultiplierP;

    public double TrueExtrusionMultiplierP
    {
        get => _trueExtrusionMultiplierP;
        private set => _trueExtrusionMultiplierP = value;
    }

    [JsonProperty(PropertyName = "ExtrusionMultiplierP")]
    public double? ExtrusionMultiplierP
    {
        get => TrueExtrusionMultiplierP;
        set
        {
            if (TrySetTrueExtrusionMultiplierP(value, out var result))
            {
                return;
            }

            TrueExtrusionMultiplierP = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Resolves null to the default, then replaces an out-of-range value with the default. The
    /// bounds are inclusive. Doubles are compared with the tolerance from
    /// ConstantProvider.NumericConstants(10), not exactly, so a tiny difference counts as
    /// "unchanged" and raises no event.
    /// </summary>
    private bool TrySetTrueExtrusionMultiplierP(double? value, out double result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.ExtrusionMultiplierP;
        // Out-of-range input is replaced by the default, not clamped to the nearest bound. With a
        // range of 0.5 to 2 and a default of 1, setting 3 stores 1, not 2.
        if (result < DefaultsSettingsMemento.Fiber.ExtrusionMultiplierPMin || result > DefaultsSettingsMemento.Fiber.ExtrusionMultiplierPMax)
        {
            result = DefaultsSettingsMemento.Fiber.ExtrusionMultiplierP;
        }

        return Math.Abs(TrueExtrusionMultiplierP - result) < ConstantProvider.NumericConstants(10);
    }

    private int _trueStartMaxSpeed;

    [JsonIgnore]
    public int TrueStartMaxSpeed
    {
        get => _trueStartMaxSpeed;
        private set => _trueStartMaxSpeed = value;
    }

    [JsonProperty(PropertyName = "StartMaxSpeed")]
    public int? StartMaxSpeed
    {
        get => TrueStartMaxSpeed;
        set
        {
            if (TrySetTrueStartMaxSpeed(value, out var result))
            {
                return;
            }

            TrueStartMaxSpeed = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Integer variant of the same rule, using exact equality. With Min 10, Max 100 and default 50:
    /// null gives 50; 100 is kept because the bounds are inclusive; 150 gives 50. If 50 is already
    /// stored, the method returns true and the setter does nothing.
    /// </summary>
    private bool TrySetTrueStartMaxSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.StartMaxSpeed;
        if (result < DefaultsSettingsMemento.Fiber.StartMaxSpeedMin || result > DefaultsSettingsMemento.Fiber.StartMaxSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.StartMaxSpeed;
        }

        return result == TrueStartMaxSpeed;
    }

    private int _trueStartMinSpeed;

    [JsonIgnore]
    public int TrueStartMinSpeed
    {
        get => _trueStartMinSpeed;
        private set => _trueStartMinSpeed = value;
    }

    [JsonProperty(PropertyName = "StartMinSpeed")]
    public int? StartMinSpeed
    {
        get => TrueStartMinSpeed;
        set
        {
            if (TrySetTrueStartMinSpeed(value, out var result))
            {
                return;
            }

            TrueStartMinSpeed = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Uses StartMinSpeed's own bounds only. Nothing here compares it with StartMaxSpeed or
    /// StartMinLimitSpeed, so a minimum above the maximum is accepted as long as each value is
    /// within its own range.
    /// </summary>
    private bool TrySetTrueStartMinSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.StartMinSpeed;
        if (result < DefaultsSettingsMemento.Fiber.StartMinSpeedMin || result > DefaultsSettingsMemento.Fiber.StartMinSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.StartMinSpeed;
        }

        return result == TrueStartMinSpeed;
    }

    private int _trueStartMinLimitSpeed;

    [JsonIgnore]
    public int TrueStartMinLimitSpeed
    {
        get => _trueStartMinLimitSpeed;
        private set => _trueStartMinLimitSpeed = value;
    }

    [JsonProperty(PropertyName = "StartMinLimitSpeed")]
    public int? StartMinLimitSpeed
    {
        get => TrueStartMinLimitSpeed;
        set
        {
            if (TrySetTrueStartMinLimitSpeed(value, out var result))
            {
                return;
            }

            TrueStartMinLimitSpeed = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Same null-then-range fallback, with the StartMinLimitSpeed bounds and default.
    /// </summary>
    private bool TrySetTrueStartMinLimitSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.StartMinLimitSpeed;
        if (result < DefaultsSettingsMemento.Fiber.StartMinLimitSpeedMin || result > DefaultsSettingsMemento.Fiber.StartMinLimitSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.StartMinLimitSpeed;
        }

        return result == TrueStartMinLimitSpeed;
    }

    private int _trueNormalMaxSpeed;

    [JsonIgnore]
    public int TrueNormalMaxSpeed
    {
        get => _trueNormalMaxSpeed;
        private set => _trueNormalMaxSpeed = value;
    }

    [JsonProperty(PropertyName = "NormalMaxSpeed")]
    public int? NormalMaxSpeed
    {
        get => TrueNormalMaxSpeed;
        set
        {
            if (TrySetTrueNormalMaxSpeed(value, out var result))
            {
                return;
            }

            TrueNormalMaxSpeed = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The normal stage repeats the start stage's rule. Each of its three speeds is checked only
    /// against its own Min/Max pair.
    /// </summary>
    private bool TrySetTrueNormalMaxSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.NormalMaxSpeed;
        if (result < DefaultsSettingsMemento.Fiber.NormalMaxSpeedMin || result > DefaultsSettingsMemento.Fiber.NormalMaxSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.NormalMaxSpeed;
        }

        return result == TrueNormalMaxSpeed;
    }

    private int _trueNormalMinSpeed;

    [JsonIgnore]
    public int TrueNormalMinSpeed
    {
        get => _trueNormalMinSpeed;
        private set => _trueNormalMinSpeed = value;
    }

    [JsonProperty(PropertyName = "NormalMinSpeed")]
    public int? NormalMinSpeed
    {
        get => TrueNormalMinSpeed;
        set
        {
            if (TrySetTrueNormalMinSpeed(value, out var result))
            {
                return;
            }

            TrueNormalMinSpeed = result;
            OnPropertyChanged();
        }
    }

    private bool TrySetTrueNormalMinSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.NormalMinSpeed;
        if (result < DefaultsSettingsMemento.Fiber.NormalMinSpeedMin || result > DefaultsSettingsMemento.Fiber.NormalMinSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.NormalMinSpeed;
        }

        return result == TrueNormalMinSpeed;
    }

    private int _trueNormalMinLimitSpeed;

    [JsonIgnore]
    public int TrueNormalMinLimitSpeed
    {
        get => _trueNormalMinLimitSpeed;
        private set => _trueNormalMinLimitSpeed = value;
    }

    [JsonProperty(PropertyName = "NormalMinLimitSpeed")]
    public int? NormalMinLimitSpeed
    {
        get => TrueNormalMinLimitSpeed;
        set
        {
            if (TrySetTrueNormalMinLimitSpeed(value, out var result))
            {
                return;
            }

            TrueNormalMinLimitSpeed = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Same fallback using the NormalMinLimitSpeed bounds. Like every speed here, it has no check
    /// against the other speeds.
    /// </summary>
    private bool TrySetTrueNormalMinLimitSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.NormalMinLimitSpeed;
        if (result < DefaultsSettingsMemento.Fiber.NormalMinLimitSpeedMin || result > DefaultsSettingsMemento.Fiber.NormalMinLimitSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.NormalMinLimitSpeed;
        }

        return result == TrueNormalMinLimitSpeed;
    }

    private int _trueFinishMaxSpeed;

    [JsonIgnore]
    public int TrueFinishMaxSpeed
    {
        get => _trueFinishMaxSpeed;
        private set => _trueFinishMaxSpeed = value;
    }

    [JsonProperty(PropertyName = "FinishMaxSpeed")]
    public int? FinishMaxSpeed
    {
        get => TrueFinishMaxSpeed;
        set
        {
            if (TrySetTrueFinishMaxSpeed(value, out var result))
            {
                return;
            }

            TrueFinishMaxSpeed = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The finish stage repeats the rule with its own FinishMaxSpeed bounds and default.
    /// </summary>
    private bool TrySetTrueFinishMaxSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.FinishMaxSpeed;
        if (result < DefaultsSettingsMemento.Fiber.FinishMaxSpeedMin || result > DefaultsSettingsMemento.Fiber.FinishMaxSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.FinishMaxSpeed;
        }

        return result == TrueFinishMaxSpeed;
    }

    private int _trueFinishMinSpeed;

    [JsonIgnore]
    public int TrueFinishMinSpeed
    {
        get => _trueFinishMinSpeed;
        private set => _trueFinishMinSpeed = value;
    }

    [JsonProperty(PropertyName = "FinishMinSpeed")]
    public int? FinishMinSpeed
    {
        get => TrueFinishMinSpeed;
        set
        {
            if (TrySetTrueFinishMinSpeed(value, out var result))
            {
                return;
            }

            TrueFinishMinSpeed = result;
            OnPropertyChanged();
        }
    }

    private bool TrySetTrueFinishMinSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.FinishMinSpeed;
        if (result < DefaultsSettingsMemento.Fiber.FinishMinSpeedMin || result > DefaultsSettingsMemento.Fiber.FinishMinSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.FinishMinSpeed;
        }

        return result == TrueFinishMinSpeed;
    }

    private int _trueFinishMinLimitSpeed;

    [JsonIgnore]
    public int TrueFinishMinLimitSpeed
    {
        get => _trueFinishMinLimitSpeed;
        private set => _trueFinishMinLimitSpeed = value;
    }

    [JsonProperty(PropertyName = "FinishMinLimitSpeed")]
    public int? FinishMinLimitSpeed
    {
        get => TrueFinishMinLimitSpeed;
        set
        {
            if (TrySetTrueFinishMinLimitSpeed(value, out var result))
            {
                return;
            }

            TrueFinishMinLimitSpeed = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The last integer setting follows the same inclusive range check and default fallback.
    /// </summary>
    private bool TrySetTrueFinishMinLimitSpeed(int? value, out int result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.FinishMinLimitSpeed;
        if (result < DefaultsSettingsMemento.Fiber.FinishMinLimitSpeedMin || result > DefaultsSettingsMemento.Fiber.FinishMinLimitSpeedMax)
        {
            result = DefaultsSettingsMemento.Fiber.FinishMinLimitSpeed;
        }

        return result == TrueFinishMinLimitSpeed;
    }

    private double _trueMinRadius;

    [JsonIgnore]
    public double TrueMinRadius
    {
        get => _trueMinRadius;
        private set => _trueMinRadius = value;
    }

    [JsonProperty(PropertyName = "MinRadius")]
    public double? MinRadius
    {
        get => TrueMinRadius;
        set
        {
            if (TrySetTrueMinRadius(value, out var result))
            {
                return;
            }

            TrueMinRadius = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Double variant with tolerance equality. A value within the tolerance of the current radius
    /// is treated as unchanged, and no event is raised.
    /// </summary>
    private bool TrySetTrueMinRadius(double? value, out double result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.MinRadius;
        if (result < DefaultsSettingsMemento.Fiber.MinRadiusMin || result > DefaultsSettingsMemento.Fiber.MinRadiusMax)
        {
            result = DefaultsSettingsMemento.Fiber.MinRadius;
        }

        return Math.Abs(result - TrueMinRadius) < ConstantProvider.NumericConstants(10);
    }

    private double _trueMaxArcSegmentLength;

    [JsonIgnore]
    public double TrueMaxArcSegmentLength
    {
        get => _trueMaxArcSegmentLength;
        private set => _trueMaxArcSegmentLength = value;
    }

    [JsonProperty(PropertyName = "MaxArcSegmentLength")]
    public double? MaxArcSegmentLength
    {
        get => TrueMaxArcSegmentLength;
        set
        {
            if (TrySetTrueMaxArcSegmentLength(value, out var result))
            {
                return;
            }

            TrueMaxArcSegmentLength = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Same tolerance-based comparison and default fallback, with the MaxArcSegmentLength bounds.
    /// </summary>
    private bool TrySetTrueMaxArcSegmentLength(double? value, out double result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.MaxArcSegmentLength;
        if (result < DefaultsSettingsMemento.Fiber.MaxArcSegmentLengthMin || result > DefaultsSettingsMemento.Fiber.MaxArcSegmentLengthMax)
        {
            result = DefaultsSettingsMemento.Fiber.MaxArcSegmentLength;
        }

        return Math.Abs(result - TrueMaxArcSegmentLength) < ConstantProvider.NumericConstants(10);
    }

    private double _trueStartLength;

    [JsonIgnore]
    public double TrueStartLength
    {
        get => _trueStartLength;
        private set => _trueStartLength = value;
    }

    [JsonProperty(PropertyName = "StartLength")]
    public double? StartLength
    {
        get => TrueStartLength;
        set
        {
            if (TrySetTrueStartLength(value, out var result))
            {
                return;
            }

            TrueStartLength = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The start, slow and tension lengths each use their own bounds. No rule relates the three
    /// lengths to each other.
    /// </summary>
    private bool TrySetTrueStartLength(double? value, out double result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.StartLength;
        if (result < DefaultsSettingsMemento.Fiber.StartLengthMin || result > DefaultsSettingsMemento.Fiber.StartLengthMax)
        {
            result = DefaultsSettingsMemento.Fiber.StartLength;
        }

        return Math.Abs(result - TrueStartLength) < ConstantProvider.NumericConstants(10);
    }

    private double _trueSlowLength;

    [JsonIgnore]
    public double TrueSlowLength
    {
        get => _trueSlowLength;
        private set => _trueSlowLength = value;
    }

    [JsonProperty(PropertyName = "SlowLength")]
    public double? SlowLength
    {
        get => TrueSlowLength;
        set
        {
            if (TrySetTrueSlowLength(value, out var result))
            {
                return;
            }

            TrueSlowLength = result;
            OnPropertyChanged();
        }
    }

    private bool TrySetTrueSlowLength(double? value, out double result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.SlowLength;
        if (result < DefaultsSettingsMemento.Fiber.SlowLengthMin || result > DefaultsSettingsMemento.Fiber.SlowLengthMax)
        {
            result = DefaultsSettingsMemento.Fiber.SlowLength;
        }

        return Math.Abs(result - TrueSlowLength) < ConstantProvider.NumericConstants(10);
    }

    private double _trueTensionLength;

    [JsonIgnore]
    public double TrueTensionLength
    {
        get => _trueTensionLength;
        private set => _trueTensionLength = value;
    }

    [JsonProperty(PropertyName = "TensionLength")]
    public double? TensionLength
    {
        get => TrueTensionLength;
        set
        {
            if (TrySetTrueTensionLength(value, out var result))
            {
                return;
            }

            TrueTensionLength = result;
            OnPropertyChanged();
        }
    }

    private bool TrySetTrueTensionLength(double? value, out double result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.TensionLength;
        if (result < DefaultsSettingsMemento.Fiber.TensionLengthMin || result > DefaultsSettingsMemento.Fiber.TensionLengthMax)
        {
            result = DefaultsSettingsMemento.Fiber.TensionLength;
        }

        return Math.Abs(result - TrueTensionLength) < ConstantProvider.NumericConstants(10);
    }

    private double _truePlasticAfterCutCoeff;

    [JsonIgnore]
    public double TruePlasticAfterCutCoeff
    {
        get => _truePlasticAfterCutCoeff;
        private set => _truePlasticAfterCutCoeff = value;
    }

    [JsonProperty(PropertyName = "PlasticAfterCutCoeff")]
    public double? PlasticAfterCutCoeff
    {
        get => TruePlasticAfterCutCoeff;
        set
        {
            if (TrySetTruePlasticAfterCutCoeff(value, out var result))
            {
                return;
            }

            TruePlasticAfterCutCoeff = result;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The coefficient is range-checked and compared with tolerance like the other doubles.
    /// </summary>
    private bool TrySetTruePlasticAfterCutCoeff(double? value, out double result)
    {
        result = value ?? DefaultsSettingsMemento.Fiber.PlasticAfterCutCoeff;
        if (result < DefaultsSettingsMemento.Fiber.PlasticAfterCutCoeffMin || result > DefaultsSettingsMemento.Fiber.PlasticAfterCutCoeffMax)
        {
            result = DefaultsSettingsMemento.Fiber.PlasticAfterCutCoeff;
        }

        return Math.Abs(result - TruePlasticAfterCutCoeff) < ConstantProvider.NumericConstants(10);
    }

    /// <summary>
    /// Starts at the enum's zero value until a setter runs, which the parameterless constructor
    /// never does.
    /// </summary>
    private FiberPrintOrder _trueFiberPrintOrder;

    [JsonIgnore]
    public FiberPrintOrder TrueFiberPrintOrder
    {
        get => _trueFiberPrintOrder;
        private set => _trueFiberPrintOrder = value;
    }

    [JsonProperty(PropertyName = "FiberPrintOrder")]
    public FiberPrintOrder? FiberPrintOrder
    {
        get => TrueFiberPrintOrder;
        set
        {
            // Compared before null is resolved: a lifted comparison of a value with null is false.
            // So assigning null always passes this check, stores the default and raises
            // PropertyChanged, even when the default is already stored. No range check is applied
            // to the enum.
            if (TrueFiberPrintOrder == value)
            {
                return;
            }

            TrueFiberPrintOrder = value ?? DefaultsSettingsMemento.Fiber.FiberPrintOrder;
            OnPropertyChanged();
        }
    }


    /// <summary>
    /// Copies the values through the validating setters, so values from the source are checked
    /// again. Nulls become defaults. The source must not be null, because its members are read
    /// directly.
    /// </summary>
    public FiberPrintingSettingsMemento(IFiberPrintingSettingsMemento memento)
    {
        ExtrusionMultiplierP = memento.ExtrusionMultiplierP;

        DoZHopAfterCut = memento.DoZHopAfterCut;

        StartMaxSpeed = memento.StartMaxSpeed;

        StartMinSpeed = memento.StartMinSpeed;

        StartMinLimitSpeed = memento.StartMinLimitSpeed;

        NormalMaxSpeed = memento.NormalMaxSpeed;

        NormalMinSpeed = memento.NormalMinSpeed;

        NormalMinLimitSpeed = memento.NormalMinLimitSpeed;

        FinishMaxSpeed = memento.FinishMaxSpeed;

        FinishMinSpeed = memento.FinishMinSpeed;

        FinishMinLimitSpeed = memento.FinishMinLimitSpeed;

        MinRadius = memento.MinRadius;

        MaxArcSegmentLength = memento.MaxArcSegmentLength;

        StartLength = memento.StartLength;

        SlowLength = memento.SlowLength;

        TensionLength = memento.TensionLength;

        PlasticAfterCutCoeff = memento.PlasticAfterCutCoeff;

        // No handlers can be attached during construction, so none of these assignments raises an
        // event.
        FiberPrintOrder = memento.FiberPrintOrder;
    }

    /// <summary>
    /// Assigns nothing. Every value keeps its CLR default (false, 0 or the enum's zero), even when
    /// that is outside a configured range or differs from DefaultsSettingsMemento.Fiber. Call
    /// SetDefault when the defaults are needed.
    /// </summary>
    public FiberPrintingSettingsMemento()
    {
    }

    /// <summary>
    /// Newtonsoft.Json builds instances through this constructor, matching parameters to the JSON
    /// keys by name. A missing key arrives as null and resolves to its default, and an out-of-range
    /// stored value is replaced by its default while loading.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [JsonConstructor]
    public FiberPrintingSettingsMemento(
        double? extrusionMultiplierP,
        bool? doZHopAfterCut,
        int? startMaxSpeed,
        int? startMinSpeed,
        int? startMinLimitSpeed,
        int? normalMaxSpeed,
        int? normalMinSpeed,
        int? normalMinLimitSpeed,
        int? finishMaxSpeed,
        int? finishMinSpeed,
        int? finishMinLimitSpeed,
        double? minRadius,
        double? maxArcSegmentLength,
        double? startLength,
        double? slowLength,
        double? tensionLength,
        double? plasticAfterCutCoeff,
        FiberPrintOrder? fiberPrintOrder
    )
    {
        ExtrusionMultiplierP = extrusionMultiplierP;

        DoZHopAfterCut = doZHopAfterCut;

        StartMaxSpeed = startMaxSpeed;

        StartMinSpeed = startMinSpeed;

        StartMinLimitSpeed = startMinLimitSpeed;

        NormalMaxSpeed = normalMaxSpeed;

        NormalMinSpeed = normalMinSpeed;

        NormalMinLimitSpeed = normalMinLimitSpeed;

        FinishMaxSpeed = finishMaxSpeed;

        FinishMinSpeed = finishMinSpeed;

        FinishMinLimitSpeed = finishMinLimitSpeed;

        MinRadius = minRadius;

        MaxArcSegmentLength = maxArcSegmentLength;

        StartLength = startLength;

        SlowLength = slowLength;

        TensionLength = tensionLength;

        PlasticAfterCutCoeff = plasticAfterCutCoeff;

        FiberPrintOrder = fiberPrintOrder;
    }

    /// <summary>
    /// Private storage for the subscriber delegate chain. It is read by OnPropertyChanged and
    /// swapped atomically by the accessors below.
    /// </summary>
    private event PropertyChangedEventHandler _propertyChanged;

    public event PropertyChangedEventHandler PropertyChanged
    {
        // Lock-free subscribe. Delegates are immutable, so the combined chain is built from a
        // snapshot and installed only if the field still holds that snapshot.
        add
        {
            PropertyChangedEventHandler newHandler;
            PropertyChangedEventHandler currentHandler;
            // CompareExchange returns the value it found. If another thread changed the field in
            // the meantime, that value differs from the snapshot, and the loop retries with fresh
            // data, so no concurrent subscription is lost.
            do
            {
                currentHandler = _propertyChanged;
                newHandler = (PropertyChangedEventHandler)Delegate.Combine(currentHandler, value);
            } while (currentHandler !=
                     Interlocked.CompareExchange(ref _propertyChanged, newHandler, currentHandler));
        }
        // Same retry loop for unsubscribing. Removing a handler that was never added leaves the
        // chain unchanged.
        remove
        {
            PropertyChangedEventHandler newHandler;
            PropertyChangedEventHandler currentHandler;
            do
            {
                currentHandler = _propertyChanged;
                newHandler = (PropertyChangedEventHandler)Delegate.Remove(currentHandler, value);
            } while (currentHandler !=
                     Interlocked.CompareExchange(ref _propertyChanged, newHandler, currentHandler));
        }
    }

    /// <summary>
    /// The property name comes from CallerMemberName. Inside a setter it is the property's own
    /// name, such as "StartMaxSpeed", which is also its JSON key.
    /// </summary>
    private void OnPropertyChanged([CallerMemberName] string caller = null)
    {
        // The chain is copied to a local first, so a handler removed on another thread between the
        // null check and the call cannot cause a null invocation.
        var handler = this._propertyChanged;
        if (handler == null) return;
        handler(this, new PropertyChangedEventArgs(caller));
    }

    /// <summary>
    /// Resets every setting through its public setter, so each reset raises PropertyChanged only
    /// when the value differs. FiberPrintOrder is the exception, since its setter compares before
    /// resolving null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void SetDefault()
    {
        ExtrusionMultiplierP = DefaultsSettingsMemento.Fiber.ExtrusionMultiplierP;
        DoZHopAfterCut = DefaultsSettingsMemento.Fiber.DoZHopAfterCut;
        StartMaxSpeed = DefaultsSettingsMemento.Fiber.StartMaxSpeed;
        StartMinSpeed = DefaultsSettingsMemento.Fiber.StartMinSpeed;
        StartMinLimitSpeed = DefaultsSettingsMemento.Fiber.StartMinLimitSpeed;
        NormalMaxSpeed = DefaultsSettingsMemento.Fiber.NormalMaxSpeed;
        NormalMinSpeed = DefaultsSettingsMemento.Fiber.NormalMinSpeed;
        NormalMinLimitSpeed = DefaultsSettingsMemento.Fiber.NormalMinLimitSpeed;
        FinishMaxSpeed = DefaultsSettingsMemento.Fiber.FinishMaxSpeed;
        FinishMinSpeed = DefaultsSettingsMemento.Fiber.FinishMinSpeed;
        FinishMinLimitSpeed = DefaultsSettingsMemento.Fiber.FinishMinLimitSpeed;
        MinRadius = DefaultsSettingsMemento.Fiber.MinRadius;
        MaxArcSegmentLength = DefaultsSettingsMemento.Fiber.MaxArcSegmentLength;
        StartLength = DefaultsSettingsMemento.Fiber.StartLength;
        SlowLength = DefaultsSettingsMemento.Fiber.SlowLength;
        TensionLength = DefaultsSettingsMemento.Fiber.TensionLength;
        PlasticAfterCutCoeff = DefaultsSettingsMemento.Fiber.PlasticAfterCutCoeff;
        FiberPrintOrder = DefaultsSettingsMemento.Fiber.FiberPrintOrder;
    }

    /// <summary>
    /// Compares the stored True values, not the nullable wrappers. The integers, the flag and the
    /// enum use exact equality, and so does the extrusion multiplier via double.Equals. The other
    /// doubles use the same tolerance as their setters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected bool Equals(FiberPrintingSettingsMemento other)
    {
        return TrueExtrusionMultiplierP.Equals(other.TrueExtrusionMultiplierP) &&
               TrueDoZHopAfterCut == other.TrueDoZHopAfterCut &&
               TrueStartMaxSpeed == other.TrueStartMaxSpeed &&
               TrueStartMinSpeed == other.TrueStartMinSpeed &&
               TrueStartMinLimitSpeed == other.TrueStartMinLimitSpeed &&
               TrueNormalMaxSpeed == other.TrueNormalMaxSpeed &&
               TrueNormalMinSpeed == other.TrueNormalMinSpeed &&
               TrueNormalMinLimitSpeed == other.TrueNormalMinLimitSpeed &&
               TrueFinishMaxSpeed == other.TrueFinishMaxSpeed &&
               TrueFinishMinSpeed == other.TrueFinishMinSpeed &&
               TrueFinishMinLimitSpeed == other.TrueFinishMinLimitSpeed &&
               Math.Abs(TrueMinRadius - other.TrueMinRadius) < ConstantProvider.NumericConstants(10) &&
               Math.Abs(TrueMaxArcSegmentLength - other.TrueMaxArcSegmentLength) < ConstantProvider.NumericConstants(10) &&
               Math.Abs(TrueStartLength - other.TrueStartLength) < ConstantProvider.NumericConstants(10) &&
               Math.Abs(TrueSlowLength - other.TrueSlowLength) < ConstantProvider.NumericConstants(10) &&
               Math.Abs(TrueTensionLength - other.TrueTensionLength) < ConstantProvider.NumericConstants(10) &&
               Math.Abs(TruePlasticAfterCutCoeff - other.TruePlasticAfterCutCoeff) < ConstantProvider.NumericConstants(10) &&
               TrueFiberPrintOrder == other.TrueFiberPrintOrder;
    }

    /// <summary>
    /// Null gives false and the same reference gives true. Otherwise the runtime types must match
    /// exactly, so an instance of a derived type never equals a base instance, even with the same
    /// values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The cast is valid because the exact type match is checked first, and && stops evaluation
        // when the types differ.
        return obj.GetType() == this.GetType() && Equals((FiberPrintingSettingsMemento)obj);
    }
}
