/*
 * Holds five numeric infill settings for a solid fiber pattern as a JSON-serializable memento that
 * validates every assignment. Each setting is kept twice: a non-nullable True-prefixed backing
 * value and a nullable property that JSON reads and writes. The nullable property's setter passes
 * input through an IsUnchanged helper. The helper swaps null or out-of-range input for the default
 * from InfillXFiberSettingsManager.Instance. The setter then stores the result and raises
 * PropertyChanged only when it differs from what is held. The copy constructor, the JSON
 * constructor and SetDefault all assign through these setters, so copies, deserialized instances
 * and resets get the same validation and notifications.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;


using Newtonsoft.Json;

namespace Aura2.Settings.Memento
{
    public class InfillXFiberSolidSettingsMemento : IInfillXFiberSolidSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// The validated value actually held. It is excluded from JSON so only the nullable EW is
        /// written and read, and it stays 0 until a setter runs.
        /// </summary>
        [JsonIgnore]
        public double TrueEW { get; private set; }

        /// <summary>
        /// Reads never return null because the getter wraps TrueEW. On a write, if the validated
        /// value matches the stored one, nothing is assigned and no event fires.
        /// </summary>
        [JsonProperty]
        public double? EW
        {
            get => TrueEW;
            set
            {
                if (IsUnchangedEW(value, out var ew)) return;

                TrueEW = ew;
                // ReSharper disable once ExplicitCallerInfoArgument
                 OnPropertyChanged("E");
            }
        }

        [JsonIgnore]
        public double TrueExtrusionFiberRegularPercent { get; private set; }

        [JsonProperty]
        public double? ExtrusionFiberRegularPercent
        {
            get => TrueExtrusionFiberRegularPercent;
            set
            {
                if (IsUnchangedExtrusionFiberRegularPercent(value, out var fiber)) return;

                TrueExtrusionFiberRegularPercent = fiber;
                OnPropertyChanged("D");
            }
        }

        [JsonIgnore]
        public double TrueSpeedCoefficient { get; private set; }

        [JsonProperty]
        public double? SpeedCoefficient
        {
            get => TrueSpeedCoefficient;
            set
            {
                if (IsUnchangedSpeedCoefficient(value, out var speed)) return;

                TrueSpeedCoefficient = speed;
                OnPropertyChanged("S1");
            }
        }

        [JsonIgnore]
        public double TrueMinSegmentLength { get; private set; }

        [JsonProperty]
        public double? MinSegmentLength
        {
            get => TrueMinSegmentLength;
            set
            {
                if (IsUnchangedMinSegmentLength(value, out var min)) return;

                TrueMinSegmentLength = min;
                OnPropertyChanged("M");
            }
        }

        [JsonIgnore]
        public double TrueExtendIntoPerimeters { get; private set; }

        [JsonProperty]
        public double? ExtendIntoPerimeters
        {
            get => TrueExtendIntoPerimeters;
            set
            {
                if (IsUnchangedExtendIntoPerimeters(value, out var p)) return;

                TrueExtendIntoPerimeters = p;
                OnPropertyChanged("K");
            }
        }

        [ExcludeFromCodeCoverage]
        public InfillXFiberSolidSettingsMemento(IInfillXFiberSolidSettingsMemento memento)
        {
            // Copying through the setters revalidates the source's values against the manager's
            // current limits, so an out-of-range value in the source becomes the default in the
            // copy.
            EW = memento.EW;
            ExtrusionFiberRegularPercent = memento.ExtrusionFiberRegularPercent;
            SpeedCoefficient = memento.SpeedCoefficient;
            MinSegmentLength = memento.MinSegmentLength;
            ExtendIntoPerimeters = memento.ExtendIntoPerimeters;
        }

        /// <summary>
        /// Leaves all five values at 0 without running any validation. Call SetDefault to load the
        /// manager's defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfillXFiberSolidSettingsMemento()
        {
        }

        /// <summary>
        /// Json.NET matches these parameter names to the JSON property names when deserializing. A
        /// property missing from the JSON arrives as null, and its setter replaces it with the
        /// default.
        /// </summary>
        [JsonConstructor]
        [ExcludeFromCodeCoverage]
        public InfillXFiberSolidSettingsMemento(double? ew, double? extrusionFiberRegularPercent, double? speedCoefficient, double? minSegmentLength, double? extendIntoPerimeters)
        {
            EW = ew;
            SpeedCoefficient = speedCoefficient;
            ExtrusionFiberRegularPercent = extrusionFiberRegularPercent;
            MinSegmentLength = minSegmentLength;
            ExtendIntoPerimeters = extendIntoPerimeters;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The setters pass explicit names, so none of the shown callers rely on the
        /// CallerMemberName default.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string? caller=null)
        {
            // Copying the handler to a local before the null check means a concurrent unsubscribe
            // between the check and the call cannot leave a null to invoke.
            var pc = PropertyChanged;
            if (pc == null) return;
            pc.Invoke(this, new(caller));
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Each assignment goes through its setter, so PropertyChanged fires only for settings
            // whose current value differs from the default.
            EW=InfillXFiberSettingsManager.Instance.EW.DefaultValue;
            MinSegmentLength = InfillXFiberSettingsManager.Instance.MinSegmentLength.DefaultValue;
            SpeedCoefficient=InfillXFiberSettingsManager.Instance.SpeedCoefficient.DefaultValue;
            ExtrusionFiberRegularPercent = InfillXFiberSettingsManager.Instance.ExtrusionFiberRegularPercent.DefaultValue;
            ExtendIntoPerimeters = InfillXFiberSettingsManager.Instance.ExtendIntoPerimeters.DefaultValue;
        }

        /// <summary>
        /// Works out what the EW setter should store. Null becomes the default, and a value above
        /// EWMax or below EWMin is replaced by the default rather than clamped. With limits 0.2 to
        /// 1.0, setting 1.5 stores the default, not 1.0. The bounds are inclusive. NaN passes both
        /// checks, since every comparison with NaN is false.
        /// </summary>
        bool IsUnchangedEW(double? v0, out double v)
        {
            var v1 = v0 ?? InfillXFiberSettingsManager.Instance.EW.DefaultValue;
            if (v1 > InfillXFiberSettingsManager.Instance.EWMax)
                v = InfillXFiberSettingsManager.Instance.EW.DefaultValue;
            else if (v1 < InfillXFiberSettingsManager.Instance.EWMin)
                v = InfillXFiberSettingsManager.Instance.EW.DefaultValue;
            else
                v = v1;
            // double.Epsilon is the smallest positive double, so this tolerance makes the test
            // effectively exact; even a 1e-15 difference counts as a change.
            return Math.Abs(TrueEW - v) < 10 * double.Epsilon;
        }

        /// <summary>
        /// Same rule as IsUnchangedEW, applied to the extrusion fiber percentage with its own
        /// limits and default.
        /// </summary>
        bool IsUnchangedExtrusionFiberRegularPercent(double? v0, out double v)
        {
            var v1 = v0 ?? InfillXFiberSettingsManager.Instance.ExtrusionFiberRegularPercent.DefaultValue;
            if (v1 > InfillXFiberSettingsManager.Instance.ExtrusionFiberRegularPercentMax)
                v = InfillXFiberSettingsManager.Instance.ExtrusionFiberRegularPercent.DefaultValue;
            else if (v1 < InfillXFiberSettingsManager.Instance.ExtrusionFiberRegularPercentMin)
                v = InfillXFiberSettingsManager.Instance.ExtrusionFiberRegularPercent.DefaultValue;
            else
                v = v1;
            return Math.Abs(TrueExtrusionFiberRegularPercent - v) < 10 * double.Epsilon;
        }

        /// <summary>
        /// Same rule as IsUnchangedEW, applied to the speed coefficient with its own limits and
        /// default.
        /// </summary>
        bool IsUnchangedSpeedCoefficient(double? v0, out double v)
        {
            var v1 = v0 ?? InfillXFiberSettingsManager.Instance.SpeedCoefficient.DefaultValue;
            if (v1 > InfillXFiberSettingsManager.Instance.SpeedCoefficientMax)
                v = InfillXFiberSettingsManager.Instance.SpeedCoefficient.DefaultValue;
            else if (v1 < InfillXFiberSettingsManager.Instance.SpeedCoefficientMin)
                v = InfillXFiberSettingsManager.Instance.SpeedCoefficient.DefaultValue;
            else
                v = v1;
            return Math.Abs(TrueSpeedCoefficient - v) < 10 * double.Epsilon;
        }

        /// <summary>
        /// Same rule as IsUnchangedEW, applied to the minimum segment length with its own limits
        /// and default.
        /// </summary>
        bool IsUnchangedMinSegmentLength(double? v0, out double v)
        {
            var v1 = v0 ?? InfillXFiberSettingsManager.Instance.MinSegmentLength.DefaultValue;
            if (v1 > InfillXFiberSettingsManager.Instance.MinSegmentLengthMax)
                v = InfillXFiberSettingsManager.Instance.MinSegmentLength.DefaultValue;
            else if (v1 < InfillXFiberSettingsManager.Instance.MinSegmentLengthMin)
                v = InfillXFiberSettingsManager.Instance.MinSegmentLength.DefaultValue;
            else
                v = v1;
            return Math.Abs(TrueMinSegmentLength - v) < 10 * double.Epsilon;
        }

        /// <summary>
        /// Same rule as IsUnchangedEW, applied to the perimeter extension with its own limits and
        /// default.
        /// </summary>
        bool IsUnchangedExtendIntoPerimeters(double? v0, out double v)
        {
            var v1 = v0 ?? InfillXFiberSettingsManager.Instance.ExtendIntoPerimeters.DefaultValue;
            if (v1 > InfillXFiberSettingsManager.Instance.ExtendIntoPerimetersMax)
                v = InfillXFiberSettingsManager.Instance.ExtendIntoPerimeters.DefaultValue;
            else if (v1 < InfillXFiberSettingsManager.Instance.ExtendIntoPerimetersMin)
                v = InfillXFiberSettingsManager.Instance.ExtendIntoPerimeters.DefaultValue;
            else
                v = v1;
            return Math.Abs(TrueExtendIntoPerimeters - v) < 10 * double.Epsilon;
        }

        /// <summary>
        /// Compares the five values through the interface view, where GetValueOrDefault maps null
        /// to 0. double.Equals, unlike ==, treats two NaN values as equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(InfillXFiberSolidSettingsMemento other)
        {
            return
                ((IInfillXFiberSolidSettingsMemento)this).EW.GetValueOrDefault().Equals(((IInfillXFiberSolidSettingsMemento)other).EW.GetValueOrDefault()) &&
                ((IInfillXFiberSolidSettingsMemento)this).ExtrusionFiberRegularPercent.GetValueOrDefault().Equals(((IInfillXFiberSolidSettingsMemento)other).ExtrusionFiberRegularPercent.GetValueOrDefault()) &&
                ((IInfillXFiberSolidSettingsMemento)this).SpeedCoefficient.GetValueOrDefault() .Equals(((IInfillXFiberSolidSettingsMemento)other).SpeedCoefficient.GetValueOrDefault()) &&
                ((IInfillXFiberSolidSettingsMemento)this).MinSegmentLength.GetValueOrDefault().Equals(((IInfillXFiberSolidSettingsMemento)other).MinSegmentLength.GetValueOrDefault()) &&
                ((IInfillXFiberSolidSettingsMemento)this).ExtendIntoPerimeters.GetValueOrDefault().Equals(((IInfillXFiberSolidSettingsMemento)other).ExtendIntoPerimeters.GetValueOrDefault());
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact type match, so a subclass instance never equals a base instance
            // even when all five values agree.
            if (obj.GetType() != GetType()) return false;
            return Equals((InfillXFiberSolidSettingsMemento)obj);
        }
    }
}
