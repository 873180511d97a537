/*
 * Holds the settings of a fiber cellular infill, five numbers and one rib-placement enum, and
 * replaces null or out-of-range input with defaults read from DefaultValueManager. Each number has
 * a private field, a non-nullable True* property for plain reading, and a nullable property that
 * Json.NET serializes. A write to a nullable property goes through a helper that resolves null or
 * out-of-range input to the default and drops writes that would not change the value. Only real
 * changes raise PropertyChanged. The constructors and SetDefault write through those same setters,
 * so they share this handling.
 */
using Aura2.Settings.Entities.Infill;
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Aura2.Aura.Models.Enums;

namespace Aura2.Settings.Memento
{
    public class InfillXFiberCellularSettingsMemento: IInfillXFiberCellularSettingsMemento, INotifyPropertyChanged
    {
        private double ewCoeff;
        /// <summary>
        /// Excluded from JSON so only the nullable EW is written. Code that needs a plain double
        /// reads this, and only the EW setter can change it.
        /// </summary>
        [JsonIgnore]
        public double TrueEW
        {
            get => ewCoeff;
            private set => ewCoeff = value;
        }

        /// <summary>
        /// The getter never yields null because it wraps TrueEW. Example with bounds 0.5 to 2 and
        /// default 1: writing 3 resolves to 1. If TrueEW is already 1, the write is dropped with no
        /// event; otherwise TrueEW becomes 1 and PropertyChanged fires with the name EW.
        /// </summary>
        [JsonProperty]
        public double? EW
        {
            get =>  TrueEW;
            set
            {
                if (IsExpectedEw(value, out var trueValue))
                    return;

                TrueEW = trueValue;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns true when the resolved value matches the current one, meaning the setter should
        /// do nothing; the out value holds the resolved value either way. Values below the minimum
        /// or above the maximum are replaced by the default rather than moved to the nearer bound,
        /// and values equal to a bound are kept.
        /// </summary>
        private bool IsExpectedEw(double? source, out double determinedValue)
        {
            // Null means unset and resolves straight to the default before the range checks.
            determinedValue = source ?? DefaultValueManager.Load().DefaultEw;
            if (determinedValue < DefaultValueManager.Load().MinEw) 
                determinedValue = DefaultValueManager.Load().DefaultEw;
            if (determinedValue > DefaultValueManager.Load().MaxEw) 
                determinedValue = DefaultValueManager.Load().DefaultEw;
            // The 1e-10 tolerance keeps tiny floating-point differences from counting as edits and
            // raising events.
            return Math.Abs(TrueEW - determinedValue) < 1e-10;
        }

        private double extrusionFiberRegularPercent;
        [JsonIgnore]
        public double TrueExtrusionFiberRegularPercent
        {
            get => extrusionFiberRegularPercent;
            private set => extrusionFiberRegularPercent = value;
        }
        
        /// <summary>
        /// Same null, range and no-change handling as EW, using the ExtrusionFiberRegularPercent
        /// minimum, maximum and default.
        /// </summary>
        [JsonProperty]
        public double? ExtrusionFiberRegularPercent
        {
            get => TrueExtrusionFiberRegularPercent;
            set
            {
                if (IsExpectedExtrusionFiberRegularPercent(value, out var trueValue))
                    return;
                
                TrueExtrusionFiberRegularPercent = trueValue;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Returns true when nothing would change. Out-of-range input is replaced by the default,
        /// not bounded.
        /// </summary>
        private bool IsExpectedExtrusionFiberRegularPercent(double? source, out double determinedValue)
        {
            determinedValue = source ?? DefaultValueManager.Load().DefaultExtrusionFiberRegularPercent;
            if (determinedValue < DefaultValueManager.Load().MinExtrusionFiberRegularPercent) 
                determinedValue = DefaultValueManager.Load().DefaultExtrusionFiberRegularPercent;
            if (determinedValue > DefaultValueManager.Load().MaxExtrusionFiberRegularPercent) 
                determinedValue = DefaultValueManager.Load().DefaultExtrusionFiberRegularPercent;
            return Math.Abs(TrueExtrusionFiberRegularPercent - determinedValue) < 1e-10;
        }
        
        private double speedCoefficient;
        [JsonIgnore]
        public double TrueSpeedCoefficient
        {
            get => speedCoefficient;
            private set => speedCoefficient = value;
        }

        /// <summary>
        /// Same handling as EW, with the speed coefficient bounds and default.
        /// </summary>
        [JsonProperty]
        public double? SpeedCoefficient
        {
            get => TrueSpeedCoefficient;
            set
            {
                if (IsExpectedSpeedCoefficient(value, out var trueValue))
                    return;
                
                TrueSpeedCoefficient = trueValue;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Returns true when nothing would change; null and out-of-range input resolve to the
        /// default.
        /// </summary>
        private bool IsExpectedSpeedCoefficient(double? source, out double determinedValue)
        {
            determinedValue = source ?? DefaultValueManager.Load().DefaultSpeedCoefficient;
            if (determinedValue < DefaultValueManager.Load().MinSpeedCoefficient) 
                determinedValue = DefaultValueManager.Load().DefaultSpeedCoefficient;
            if (determinedValue > DefaultValueManager.Load().MaxSpeedCoefficient) 
                determinedValue = DefaultValueManager.Load().DefaultSpeedCoefficient;
            return Math.Abs(TrueSpeedCoefficient - determinedValue) < 1e-10;
        }
        
        private double minSegmentLength;
        [JsonIgnore]
        public double TrueMinSegmentLength
        {
            get => minSegmentLength;
            private set => minSegmentLength = value;
        }

        /// <summary>
        /// Same handling as EW, with the minimum segment length bounds and default.
        /// </summary>
        [JsonProperty]
        public double? MinSegmentLength
        {
            get => TrueMinSegmentLength;
            set
            {
                if (IsExpectedMinSegmentLength(value, out var trueValue))
                    return;
                
                TrueMinSegmentLength = trueValue;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// MinMinSegmentLength and MaxMinSegmentLength are the bounds of this setting, whose own
        /// name starts with Min.
        /// </summary>
        private bool IsExpectedMinSegmentLength(double? source, out double determinedValue)
        {
            determinedValue = source ?? DefaultValueManager.Load().DefaultMinSegmentLength;
            if (determinedValue < DefaultValueManager.Load().MinMinSegmentLength) 
                determinedValue = DefaultValueManager.Load().DefaultMinSegmentLength;
            if (determinedValue > DefaultValueManager.Load().MaxMinSegmentLength) 
                determinedValue = DefaultValueManager.Load().DefaultMinSegmentLength;
            return Math.Abs(TrueMinSegmentLength - determinedValue) < 1e-10;
        }
        
        private double extendIntoPerimeters;
        [JsonIgnore]
        public double TrueExtendIntoPerimeters
        {
            get => extendIntoPerimeters;
            private set => extendIntoPerimeters = value;
        }

        /// <summary>
        /// Same handling as EW, with the extend-into-perimeters bounds and default.
        /// </summary>
        [JsonProperty]
        public double? ExtendIntoPerimeters
        {
            get => TrueExtendIntoPerimeters;
            set
            {
                if (IsExpectedExtendIntoPerimeters(value, out var trueValue))
                    return;
                
                TrueExtendIntoPerimeters = trueValue;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Returns true when nothing would change; null and out-of-range input resolve to the
        /// default.
        /// </summary>
        private bool IsExpectedExtendIntoPerimeters(double? source, out double determinedValue)
        {
            determinedValue = source ?? DefaultValueManager.Load().DefaultExtendIntoPerimeters;
            if (determinedValue < DefaultValueManager.Load().MinExtendIntoPerimeters) 
                determinedValue = DefaultValueManager.Load().DefaultExtendIntoPerimeters;
            if (determinedValue > DefaultValueManager.Load().MaxExtendIntoPerimeters) 
                determinedValue = DefaultValueManager.Load().DefaultExtendIntoPerimeters;
            return Math.Abs(TrueExtendIntoPerimeters - determinedValue) < 1e-10;
        }

        /// <summary>
        /// Backing field for the rib placement. Unlike the numbers, this setting has no range
        /// check.
        /// </summary>
        private AnisogridRibPlacement anisogridTransverseRibPlacement;
        [ExcludeFromCodeCoverage]
        [JsonIgnore]
        public AnisogridRibPlacement TrueAnisogridRibPlacement
        {
            get => anisogridTransverseRibPlacement;
            private set => anisogridTransverseRibPlacement = value;
        }


        /// <summary>
        /// A null write always gets past the equality check, because a lifted comparison with null
        /// is false. It therefore stores the default and raises PropertyChanged even when the
        /// stored value already equals the default. Any non-null value is stored as given.
        /// </summary>
        [JsonProperty]
        public AnisogridRibPlacement? AnisogridRibPlacement
        {
            get => TrueAnisogridRibPlacement;
            set
            {
                if (TrueAnisogridRibPlacement == value)
                    return;
                TrueAnisogridRibPlacement = value ?? DefaultValueManager.Load().DefaultAnisogridRibPlacement;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Leaves every number at 0 and the enum at its zero value. No defaults are applied until
        /// SetDefault or the setters run.
        /// </summary>
        public InfillXFiberCellularSettingsMemento()
        {
        }

        /// <summary>
        /// Used by Json.NET, which matches constructor parameters to JSON properties by name. Each
        /// value goes through the public setters, so null or out-of-range values become defaults.
        /// No handler can be subscribed yet, so no listener sees these assignments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public InfillXFiberCellularSettingsMemento(double? ewCoeff, double? extrusionFiberRegularPercent, double? speedCoefficient, double? minSegmentLength, double? extendIntoPerimeters, AnisogridRibPlacement? anisogridTransverseRibPlacement)
        {
            EW = ewCoeff;
            ExtrusionFiberRegularPercent = extrusionFiberRegularPercent;
            SpeedCoefficient = speedCoefficient;
            MinSegmentLength = minSegmentLength;
            ExtendIntoPerimeters = extendIntoPerimeters;
            AnisogridRibPlacement = anisogridTransverseRibPlacement;
        }

        /// <summary>
        /// Copies another memento through its nullable properties and reruns validation. A source
        /// that returns null or out-of-range values yields defaults here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfillXFiberCellularSettingsMemento(IInfillXFiberCellularSettingsMemento memento)
        {
            EW = memento.EW;
            ExtrusionFiberRegularPercent = memento.ExtrusionFiberRegularPercent;
            SpeedCoefficient = memento.SpeedCoefficient;
            MinSegmentLength = memento.MinSegmentLength;
            ExtendIntoPerimeters = memento.ExtendIntoPerimeters;
            AnisogridRibPlacement = memento.AnisogridRibPlacement;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the setter's property, so events carry names such as EW rather
        /// than TrueEW.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        
        /// <summary>
        /// Resets each setting through its setter, so only settings that actually change raise
        /// PropertyChanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            EW = DefaultValueManager.Load().DefaultEw;
            ExtrusionFiberRegularPercent = DefaultValueManager.Load().DefaultExtrusionFiberRegularPercent;
            SpeedCoefficient = DefaultValueManager.Load().DefaultSpeedCoefficient;
            MinSegmentLength = DefaultValueManager.Load().DefaultMinSegmentLength;
            ExtendIntoPerimeters = DefaultValueManager.Load().DefaultExtendIntoPerimeters;
            AnisogridRibPlacement = DefaultValueManager.Load().DefaultAnisogridRibPlacement;
        }
        
        /// <summary>
        /// Compares the exact values of the nullable getters without the 1e-10 tolerance the
        /// setters use. Two instances whose numbers differ by any amount are unequal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(InfillXFiberCellularSettingsMemento other)
        {
            return EW.Equals(other.EW) &&
                   ExtrusionFiberRegularPercent.Equals(other.ExtrusionFiberRegularPercent) &&
                   SpeedCoefficient.Equals(other.SpeedCoefficient) &&
                   MinSegmentLength.Equals(other.MinSegmentLength) &&
                   ExtendIntoPerimeters.Equals(other.ExtendIntoPerimeters) &&
                   AnisogridRibPlacement == other.AnisogridRibPlacement;
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a derived class never equals a
        /// base-class instance, nor the reverse.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((InfillXFiberCellularSettingsMemento)obj);
        }
    }
}
