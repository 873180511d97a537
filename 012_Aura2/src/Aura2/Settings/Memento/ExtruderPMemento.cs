/*
 * Holds one extruder's print settings (index, X/Y/Z offsets, nozzle diameter, heat-up speed, fan
 * presence and fan index) as a change-notifying, JSON-serializable snapshot. Every nullable
 * property setter passes its input through a private IsUnchanged check, which swaps null or
 * out-of-range input for the NumberRules default and compares the result with the stored field.
 * Only a real change updates the field and raises PropertyChanged with the property's name. The
 * constructors and SetDefault all assign through those same setters, so every way of filling the
 * object applies the same range rules. Equals compares the stored fields, with a tolerance on the
 * doubles.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento
{
    public class ExtruderPMemento : IExtruderPMemento
    {
        /// <summary>
        /// The print temperature the extruder is set to.
        /// </summary>
        public int Temperature { get; set; }

        /// <summary>
        /// Backing fields for the notifying properties; they start at zero or false until a
        /// constructor or setter assigns them.
        /// </summary>
        private double offsetZ;
        private double nozzleDiameter;
        private int extruderIndex;
        private bool hasFan;
        private int fanIndex;
        private double heatupSpeed;
        private double offsetY;
        private double offsetX;
        /// <summary>
        /// Delegate lists behind the custom event accessors below, updated only through
        /// Interlocked.CompareExchange.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        private PropertyChangingEventHandler propertyChanging;

        /// <summary>
        /// Name and the approval flag are JsonIgnore, so they are not written to JSON and are not
        /// part of Equals.
        /// </summary>
        private string _name;
        [JsonIgnore]
        public string Name { get => _name; set => _name = value; }
        private bool? _isBelmetoApproved;
        [JsonIgnore]
        public bool? IsBelmetoApproved { get => _isBelmetoApproved; set => _isBelmetoApproved = value; }
        /// <summary>
        /// TrueIsBelmetoApproved returns the nullable IsBelmetoApproved when it has a value, and
        /// otherwise falls back to this readonly field.
        /// </summary>
        private readonly bool _trueIsBelmetoApproved;
        [JsonIgnore]
        public bool TrueIsBelmetoApproved => _isBelmetoApproved ?? _trueIsBelmetoApproved;


        /// <summary>
        /// The True* properties expose the non-nullable stored value; the copy constructor reads
        /// these from the source memento.
        /// </summary>
        [JsonIgnore]
        public int TrueExtruderIndex => extruderIndex;
        /// <summary>
        /// The getter never returns null because it returns the field; null is accepted only on set
        /// and means "use the default".
        /// </summary>
        [JsonProperty]
        public int? ExtruderIndex
        {
            get => extruderIndex;
            set
            {
                // Nothing is stored and no event fires when the normalized value matches the
                // current one.
                if (IsUnchangedExtruderIndex(value, out var normalized))
                {
                    return;
                }

                extruderIndex = normalized;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Computes the value the setter would store and reports whether it equals the current
        /// field within the ConstantProvider.NumericConstants(10) tolerance.
        /// </summary>
        private bool IsUnchangedExtruderIndex(int? value, out int normalized)
        {
            normalized = value ?? NumberRules.GetDefaultCount();
            // Out-of-range input is reset to the default, not clamped: a value just above the
            // maximum becomes the default rather than the maximum.
            if (normalized < NumberRules.GetMinCount())
                normalized = NumberRules.GetDefaultCount();
            else if (normalized > NumberRules.GetMaxCount())
                normalized = NumberRules.GetDefaultCount();

            // The tolerance comparison is applied to the integer difference in the same way as for
            // the double offsets.
            return Math.Abs(extruderIndex - normalized) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public double TrueOffsetX => offsetX;

        [JsonProperty]
        public double? OffsetX
        {
            get => offsetX;
            set
            {
                if (IsUnchangedOffsetX(value, out var normalized))
                {
                    return;
                }

                offsetX = normalized;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same normalize-then-compare rule as the index, using the offset range and default;
        /// OffsetY and OffsetZ below repeat it for their own fields.
        /// </summary>
        private bool IsUnchangedOffsetX(double? value, out double normalized)
        {
            normalized = value ?? NumberRules.GetDefaultOffset();
            if (normalized < NumberRules.GetMinOffset())
                normalized = NumberRules.GetDefaultOffset();
            else if (normalized > NumberRules.GetMaxOffset())
                normalized = NumberRules.GetDefaultOffset();

            return Math.Abs(offsetX - normalized) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public double TrueOffsetY => offsetY;

        [JsonProperty]
        public double? OffsetY
        {
            get => offsetY;
            set
            {
                if (IsUnchangedOffsetY(value, out var normalized))
                {
                    return;
                }

                offsetY = normalized;
                OnPropertyChanged();
            }
        }

        private bool IsUnchangedOffsetY(double? value, out double normalized)
        {
            normalized = value ?? NumberRules.GetDefaultOffset();
            if (normalized < NumberRules.GetMinOffset())
                normalized = NumberRules.GetDefaultOffset();
            else if (normalized > NumberRules.GetMaxOffset())
                normalized = NumberRules.GetDefaultOffset();

            return Math.Abs(offsetY - normalized) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public double TrueOffsetZ => offsetZ;

        [JsonProperty]
        public double? OffsetZ
        {
            get => offsetZ;
            set
            {
                if (IsUnchangedOffsetZ(value, out var normalized))
                {
                    return;
                }

                offsetZ = normalized;
                OnPropertyChanged();
            }
        }

        private bool IsUnchangedOffsetZ(double? value, out double normalized)
        {
            normalized = value ?? NumberRules.GetDefaultOffset();
            if (normalized < NumberRules.GetMinOffset())
                normalized = NumberRules.GetDefaultOffset();
            else if (normalized > NumberRules.GetMaxOffset())
                normalized = NumberRules.GetDefaultOffset();

            return Math.Abs(offsetZ - normalized) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public double TrueNozzleDiameter => nozzleDiameter;

        [JsonProperty]
        public double? NozzleDiameter
        {
            get => nozzleDiameter;
            set
            {
                if (IsUnchangedNozzleDiameter(value, out var normalized))
                {
                    return;
                }

                nozzleDiameter = normalized;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nozzle diameter uses its own range and default from NumberRules, with the same
        /// reset-on-out-of-range behaviour.
        /// </summary>
        private bool IsUnchangedNozzleDiameter(double? value, out double normalized)
        {
            normalized = value ?? NumberRules.GetDefaultDiameter();
            if (normalized < NumberRules.GetMinDiameter())
                normalized = NumberRules.GetDefaultDiameter();
            else if (normalized > NumberRules.GetMaxDiameter())
                normalized = NumberRules.GetDefaultDiameter();

            return Math.Abs(nozzleDiameter - normalized) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public double TrueHeatupSpeed => heatupSpeed;

        [JsonProperty]
        public double? HeatupSpeed
        {
            get => heatupSpeed;
            set
            {
                if (IsUnchangedHeatupSpeed(value, out var normalized))
                {
                    return;
                }

                heatupSpeed = normalized;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Heat-up speed is checked against the speed range; an out-of-range value becomes the
        /// default speed.
        /// </summary>
        private bool IsUnchangedHeatupSpeed(double? value, out double normalized)
        {
            normalized = value ?? NumberRules.GetDefaultSpeed();
            if (normalized < NumberRules.GetMinSpeed())
                normalized = NumberRules.GetDefaultSpeed();
            else if (normalized > NumberRules.GetMaxSpeed())
                normalized = NumberRules.GetDefaultSpeed();

            return Math.Abs(heatupSpeed - normalized) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public bool TrueHasFan => hasFan;

        [JsonProperty]
        public bool? HasFan
        {
            get => hasFan;
            set
            {
                // There is no range to check, so the lifted comparison is exact. A null value
                // never equals the stored bool, so setting null always stores the default and
                // raises PropertyChanged, even if the stored value is already the default.
                if (hasFan == value)
                {
                    return;
                }

                hasFan = value ?? FlagRules.GetDefaultStatus();
                OnPropertyChanged();
            }
        }

        [JsonIgnore]
        public int TrueFanIndex => fanIndex;

        [JsonProperty]
        public int? FanIndex
        {
            get => fanIndex;
            set
            {
                if (IsUnchangedFanIndex(value, out var normalized))
                {
                    return;
                }

                fanIndex = normalized;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The fan index shares the count range and default with ExtruderIndex.
        /// </summary>
        private bool IsUnchangedFanIndex(int? value, out int normalized)
        {
            normalized = value ?? NumberRules.GetDefaultCount();
            if (normalized < NumberRules.GetMinCount())
                normalized = NumberRules.GetDefaultCount();
            else if (normalized > NumberRules.GetMaxCount())
                normalized = NumberRules.GetDefaultCount();

            return Math.Abs(fanIndex - normalized) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// The parameterless constructor leaves every field at zero or false without normalizing
        /// it; call SetDefault to get NumberRules defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ExtruderPMemento() { }

        /// <summary>
        /// Copies through the public setters, so the source's values are checked against the ranges
        /// again. Temperature, Name and the approval flag are not copied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ExtruderPMemento(IExtruderPMemento memento)
        {
            ExtruderIndex = memento.TrueExtruderIndex;
            OffsetX = memento.TrueOffsetX;
            OffsetY = memento.TrueOffsetY;
            OffsetZ = memento.TrueOffsetZ;
            HeatupSpeed = memento.TrueHeatupSpeed;
            NozzleDiameter = memento.TrueNozzleDiameter;
            HasFan = memento.TrueHasFan;
            FanIndex = memento.TrueFanIndex;
        }

        /// <summary>
        /// Json.NET matches these parameter names to the JSON property names. A property missing
        /// from the JSON arrives as null and becomes the default through the setter.
        /// </summary>
        [JsonConstructor]
        [ExcludeFromCodeCoverage]
        public ExtruderPMemento(
            int? extruderIndex,
            double? offsetX,
            double? offsetY,
            double? offsetZ,
            double? heatupSpeed,
            double? nozzleDiameter,
            bool? hasFan,
            int? fanIndex
        )
        {
            ExtruderIndex = extruderIndex;
            OffsetX = offsetX;
            OffsetY = offsetY;
            OffsetZ = offsetZ;
            HeatupSpeed = heatupSpeed;
            NozzleDiameter = nozzleDiameter;
            HasFan = hasFan;
            FanIndex = fanIndex;
        }

        /// <summary>
        /// Assigns every default through the setters, so PropertyChanged fires only for properties
        /// whose value actually changes; the assignment order has no effect on the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            ExtruderIndex = NumberRules.GetDefaultCount();
            HasFan = FlagRules.GetDefaultStatus();
            OffsetX = NumberRules.GetDefaultOffset();
            HeatupSpeed = NumberRules.GetDefaultSpeed();
            OffsetZ = NumberRules.GetDefaultOffset();
            FanIndex = NumberRules.GetDefaultCount();
            OffsetY = NumberRules.GetDefaultOffset();
            NozzleDiameter = NumberRules.GetDefaultDiameter();
        }

        /// <summary>
        /// Integer and bool fields must match exactly, while the four doubles only need to be
        /// within the shared tolerance. Temperature, Name and the approval fields are not compared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(ExtruderPMemento other)
        {
            return extruderIndex == other.extruderIndex
                && Math.Abs(nozzleDiameter - other.nozzleDiameter) < ConstantProvider.NumericConstants(10)
                && Math.Abs(heatupSpeed - other.heatupSpeed) < ConstantProvider.NumericConstants(10)
                && Math.Abs(offsetX - other.offsetX) < ConstantProvider.NumericConstants(10)
                && Math.Abs(offsetY - other.offsetY) < ConstantProvider.NumericConstants(10)
                && Math.Abs(offsetZ - other.offsetZ) < ConstantProvider.NumericConstants(10)
                && hasFan == other.hasFan
                && fanIndex == other.fanIndex;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type check means an instance of a derived class never equals a base-class
            // instance, even when every field matches.
            if (obj.GetType() != GetType()) return false;
            return Equals((ExtruderPMemento)obj);
        }

        /// <summary>
        /// Subscription is lock-free. Each pass combines the handler into a snapshot and publishes
        /// it only if the field still holds that snapshot. For example, if thread A reads the list,
        /// thread B adds its handler first, and then A's CompareExchange runs, A gets B's list back
        /// and retries with it, so neither handler is lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var swap = propertyChanged; // read before write 
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = swap;
                    var value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    // CompareExchange returns the value it found. When that value differs from the
                    // comparand, another thread wrote first, and the loop repeats with the
                    // returned value.
                    swap = Interlocked.CompareExchange(ref propertyChanged, value2, comparand);
                } while (ReferenceEquals(swap, comparand) == false);
            }
            remove
            {
                var swap = propertyChanged; // read before write 
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = swap;
                    var value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    swap = Interlocked.CompareExchange(ref propertyChanged, value2, comparand);
                } while (ReferenceEquals(swap, comparand) == false);
            }
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so a call from the OffsetX setter
        /// reports "OffsetX". The null-conditional call skips raising when there are no
        /// subscribers.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        /// <summary>
        /// Uses the same compare-exchange add and remove loop as PropertyChanged, applied to the
        /// propertyChanging field.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                var swap = propertyChanging; // read before write 
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = swap;
                    var value2 = (PropertyChangingEventHandler)Delegate.Combine(comparand, value);
                    swap = Interlocked.CompareExchange(ref propertyChanging, value2, comparand);
                } while (ReferenceEquals(swap, comparand) == false);
            }
            remove
            {
                var swap = propertyChanging; // read before write 
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = swap;
                    var value2 = (PropertyChangingEventHandler)Delegate.Remove(comparand, value);
                    swap = Interlocked.CompareExchange(ref propertyChanging, value2, comparand);
                } while (ReferenceEquals(swap, comparand) == false);
            }
        }
    }
}
