/*
 * Holds three printing parameters (an extrusion-width coefficient, an extrusion multiplier and a
 * speed) as a JSON-serializable memento that raises change notifications. Every write to a
 * nullable public property passes through a TryValidate helper. That helper substitutes the
 * SettingsConstants default for null or out-of-range input and reports whether the result differs
 * from the stored field by at least a tolerance. Only then is the field written and
 * PropertyChanged raised. The constructors and SetDefault all assign through these setters, so
 * they get the same substitution.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Aura2.PostProcessors.Blocks;

namespace Aura2.Settings.Memento
{
    /// <summary>
    /// Memento class for the Inset X Plastic settings
    /// </summary>
    public class InsetXPlasticSettingsMemento : IInsetXPlasticSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at zero and are written only when validation reports a change.
        /// </summary>
        private double ewCoeff;
        private double extrusionMultiplierP;
        private int speed;

        #region IInsetXPlasticSettingsMemento implementation

        [JsonIgnore]
        public double TrueEWCoeff => ewCoeff;
        [JsonProperty("EWCoeff")]
        public double? EWCoeff
        {
            set
            {
                // A false result means the value counts as unchanged, so the field is not written
                // and no event fires.
                if (!TryValidateEWCoeff(value, out var ewCoeffValue)) return;

                ewCoeff = ewCoeffValue;
                OnPropertyChanged();
            }
            get => ewCoeff;
        }

        private bool TryValidateEWCoeff(double? ewCoeffValue, out double ewCoeff)
        {
            // Null falls back to the default. A value outside EWCoeffMin to EWCoeffMax is replaced
            // by the default rather than clamped to the nearer bound.
            ewCoeff = ewCoeffValue ?? SettingsConstants.InsetXPlastic.EWCoeff;
            if (ewCoeff < SettingsConstants.InsetXPlastic.EWCoeffMin || ewCoeff > SettingsConstants.InsetXPlastic.EWCoeffMax)
                ewCoeff = SettingsConstants.InsetXPlastic.EWCoeff;

            // this.ewCoeff is the stored field, while the bare ewCoeff is the out parameter, and a
            // difference below the tolerance counts as no change. For example, setting a value
            // above EWCoeffMax while the default is already stored returns false.
            if (Math.Abs(this.ewCoeff - ewCoeff) < ConstantProvider.NumericConstants(10)) return false;
            return true;
        }

        public double TrueExtrusionMultiplierP
        {
            get => extrusionMultiplierP;
            // Only the ExtrusionMultiplierP setter writes through this.
            private set => extrusionMultiplierP = value;
        }
        [JsonProperty("ExtrusionMultiplierP")]
        public double? ExtrusionMultiplierP
        {
            set
            {
                if (!TryValidateExtrusionMultiplierP(value, out var extrusionMultiplierP)) return;

                TrueExtrusionMultiplierP = extrusionMultiplierP;
                OnPropertyChanged();
            }
            get => this.extrusionMultiplierP;
        }

        private bool TryValidateExtrusionMultiplierP(double? extrusionMultiplierPValue, out double extrusionMultiplierP)
        {
            extrusionMultiplierP = extrusionMultiplierPValue ?? SettingsConstants.InsetXPlastic.ExtrusionMultiplierP;
            if (extrusionMultiplierP < SettingsConstants.InsetXPlastic.ExtrusionMultiplierPMin || extrusionMultiplierP > SettingsConstants.InsetXPlastic.ExtrusionMultiplierPMax)
                extrusionMultiplierP = SettingsConstants.InsetXPlastic.ExtrusionMultiplierP;

            // The getter never returns null, so .Value reads the stored field for the same
            // no-change comparison.
            if (Math.Abs(ExtrusionMultiplierP.Value - extrusionMultiplierP) < ConstantProvider.NumericConstants(10)) return false;
            return true;
        }

        [JsonIgnore]
        public int TrueSpeed => speed;
        [JsonProperty("Speed")]
        public int? Speed
        {
            set
            {
                if (!TryValidateSpeed(value, out var speedValue)) return;

                speed = speedValue;
                OnPropertyChanged();
            }
            get => speed;
        }

        private bool TryValidateSpeed(int? speedValue, out int speed)
        {
            speed = speedValue ?? SettingsConstants.InsetXPlastic.Speed;
            if (speed < SettingsConstants.InsetXPlastic.SpeedMin || speed > SettingsConstants.InsetXPlastic.SpeedMax)
                speed = SettingsConstants.InsetXPlastic.Speed;

            // The same tolerance check as for the doubles, applied to the integer difference.
            if (Math.Abs(this.speed - speed) < ConstantProvider.NumericConstants(10)) return false;
            return true;
        }

        #endregion

        /// <summary>
        /// Memento constructor for a copy constructor
        /// </summary>
        public InsetXPlasticSettingsMemento(IInsetXPlasticSettingsMemento memento)
        {
            // Assigning through the setters re-validates the source values, so a null source value
            // arrives here as the default.
            EWCoeff = memento.EWCoeff;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
            Speed = memento.Speed;
        }

        /// <summary>
        /// Memento constructor for json deserialization
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public InsetXPlasticSettingsMemento(double? ewCoeff, double? extrusionMultiplierP, int? speed)
        {
            // Null or missing JSON values become defaults through the setters.
            EWCoeff = ewCoeff;
            ExtrusionMultiplierP = extrusionMultiplierP;
            Speed = speed;
        }

        /// <summary>
        /// Leaves all three fields at zero, without validation or events.
        /// </summary>
        public InsetXPlasticSettingsMemento()
        {
            
        }

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the property name, for example "Speed" when called from the
        /// Speed setter.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Properties already at their defaults raise no event.
            EWCoeff = SettingsConstants.InsetXPlastic.EWCoeff;
            ExtrusionMultiplierP = SettingsConstants.InsetXPlastic.ExtrusionMultiplierP;
            Speed = SettingsConstants.InsetXPlastic.Speed;
        }

        #region Equality members

        protected bool Equals(InsetXPlasticSettingsMemento other)
        {
            // The coefficient uses exact double equality, not the setters' tolerance.
            if (!ewCoeff.Equals(other.ewCoeff)) return false;
            if (ExtrusionMultiplierP != other.ExtrusionMultiplierP) return false;
            if (Speed != other.Speed) return false;

            return true;
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((InsetXPlasticSettingsMemento) obj);
        }
        #endregion
    }
}
