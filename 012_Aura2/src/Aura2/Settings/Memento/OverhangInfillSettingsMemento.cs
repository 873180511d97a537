/*
 * Holds overhang infill settings (whether to generate overhang infill, a flow multiplier, a print
 * speed, a fan speed and whether to override the fan speed) as nullable JSON-facing properties
 * backed by non-null True values. Each setter turns null into the matching Default value. The
 * numeric setters also replace out-of-range input with that default. A setter raises
 * PropertyChanged only when it gets past its equality check. The constructors and SetDefault all
 * assign through these setters, so copying, deserializing and resetting follow the same fallback
 * rules.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento
{
    /// <summary>
    /// OptIn serializes only the members marked JsonProperty, so the True backing properties never
    /// appear in JSON.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class OverhangInfillSettingsMemento : IOverhangInfillSettingsMemento, INotifyPropertyChanged
    {
        [JsonIgnore]
        public bool TrueGenerateOverhangInfill { get; private set; }

        [JsonProperty]
        public bool? GenerateOverhangInfill
        {
            get => TrueGenerateOverhangInfill;
            set
            {
                // A null value never equals the stored bool, so null always falls through, stores
                // Default.GenerateOverhangInfill and raises the event even if that equals the
                // current value.
                if (TrueGenerateOverhangInfill == value) return;

                TrueGenerateOverhangInfill = value ?? Default.GenerateOverhangInfill;

                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public bool TrueNeedOverrideFanSpeed { get; private set; }

        [JsonProperty]
        public bool? NeedOverrideFanSpeed
        {
            get => TrueNeedOverrideFanSpeed;
            set
            {
                if (TrueNeedOverrideFanSpeed == value) return;

                TrueNeedOverrideFanSpeed = value ?? Default.NeedOverrideFanSpeed;

                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public double TrueInfillFlowMultiplier { get; private set; }

        [JsonProperty]
        public double? InfillFlowMultiplier
        {
            get => TrueInfillFlowMultiplier;
            set
            {
                // The helper returns true when the resolved value already equals the stored one,
                // and the setter then exits without raising PropertyChanged.
                if (SetIfInRange(value, out var trueValue)) return;

                TrueInfillFlowMultiplier = trueValue;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null becomes the default, and any value outside [Min, Max] is swapped for the default
        /// rather than the nearest bound. For example, a value above InfillFlowMultiplierMax stores
        /// Default.InfillFlowMultiplier.
        /// </summary>
        private bool SetIfInRange(double? value, out double trueValue)
        {
            trueValue = value ?? Default.InfillFlowMultiplier;

            if (trueValue < Default.InfillFlowMultiplierMin || trueValue > Default.InfillFlowMultiplierMax)
                trueValue = Default.InfillFlowMultiplier;
            
            // double.Epsilon is the smallest positive double, so this is effectively an exact
            // equality test.
            return Math.Abs(TrueInfillFlowMultiplier - trueValue) < double.Epsilon;
        }

        [JsonIgnore]
        public int TrueInfillPrintSpeed { get; private set; }

        [JsonProperty]
        public int? InfillPrintSpeed
        {
            get => TrueInfillPrintSpeed;
            set
            {
                if (SetIfInRange(value, out var trueValue)) return;

                TrueInfillPrintSpeed = trueValue;

                OnPropertyChanged();
            }
        }

        private bool SetIfInRange(int? value, out int trueValue)
        {
            trueValue = value ?? Default.InfillPrintSpeed;

            if (trueValue < Default.InfillPrintSpeedMin || trueValue > Default.InfillPrintSpeedMax)
                trueValue = Default.InfillPrintSpeed;
            
            // The public getter returns TrueInfillPrintSpeed, so this is an exact int comparison.
            return InfillPrintSpeed == trueValue;
        }

        [JsonIgnore]
        public int TrueInfillFanSpeed { get; private set; }

        [JsonProperty]
        public int? InfillFanSpeed
        {
            get => TrueInfillFanSpeed;
            set
            {
                if (SetFanSpeedIfInRange(value, out var trueValue)) return;

                TrueInfillFanSpeed = trueValue;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Works like the print-speed helper but uses the fan-speed bounds and default.
        /// </summary>
        private bool SetFanSpeedIfInRange(int? value, out int trueValue)
        {
            trueValue = value ?? Default.InfillFanSpeed;

            if (trueValue < Default.InfillFanSpeedMin || trueValue > Default.InfillFanSpeedMax)
                trueValue = Default.InfillFanSpeed;
            
            // The int difference converts to double, so this is true only when the difference is
            // zero.
            return Math.Abs(TrueInfillFanSpeed - trueValue) < double.Epsilon;
        }

        /// <summary>
        /// Leaves every True value at its type default (false or 0), not at the Default values;
        /// SetDefault applies those.
        /// </summary>
        public OverhangInfillSettingsMemento()
        {
            
        }

        [ExcludeFromCodeCoverage]

        public OverhangInfillSettingsMemento(IOverhangInfillSettingsMemento memento)
        {
            GenerateOverhangInfill = memento.GenerateOverhangInfill;
            InfillFlowMultiplier = memento.InfillFlowMultiplier;
            InfillPrintSpeed = memento.InfillPrintSpeed;
            InfillFanSpeed = memento.InfillFanSpeed;
            // Reads the non-null stored flag, so this setter's null fallback is never used here.
            NeedOverrideFanSpeed = memento.TrueNeedOverrideFanSpeed;
        }

        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public OverhangInfillSettingsMemento(bool? generateOverhangInfill, double? infillFlowMultiplier,
            int? infillPrintSpeed, int? infillFanSpeed, bool? assignFanSpeed)
        {
            // No setter reads another setting, so the order of these assignments does not change
            // the result.
            GenerateOverhangInfill = generateOverhangInfill;
            InfillPrintSpeed = infillPrintSpeed;
            NeedOverrideFanSpeed = assignFanSpeed;
            InfillFlowMultiplier = infillFlowMultiplier;
            InfillFanSpeed = infillFanSpeed;
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Going through the setters raises PropertyChanged for each value that differs from
            // what is stored.
            GenerateOverhangInfill = Default.GenerateOverhangInfill;
            InfillPrintSpeed = Default.InfillPrintSpeed;
            NeedOverrideFanSpeed = Default.NeedOverrideFanSpeed;
            InfillFlowMultiplier = Default.InfillFlowMultiplier;
            InfillFanSpeed = Default.InfillFanSpeed;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling setter's property name, for example
        /// "InfillFanSpeed".
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            if (PropertyChanged is null) return;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        [ExcludeFromCodeCoverage]

        protected bool Equals(OverhangInfillSettingsMemento other)
        {
            // The nullable getters return the stored values, so this compares the five stored
            // settings.
            return GenerateOverhangInfill == other.GenerateOverhangInfill &&
                   InfillFlowMultiplier.Equals(other.InfillFlowMultiplier)
                   && InfillPrintSpeed == other.InfillPrintSpeed
                   && InfillFanSpeed == other.InfillFanSpeed
                   && TrueNeedOverrideFanSpeed.Equals(other.TrueNeedOverrideFanSpeed);
        }

        [ExcludeFromCodeCoverage]

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check, so an instance of a derived type never equals a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((OverhangInfillSettingsMemento) obj);
        }
    }
}
