/*
 * Holds six plastic print settings for the first inset and notifies listeners when any of them
 * changes. Five settings are exposed through nullable JSON properties whose setters clean up the
 * incoming value: null becomes the rule factory's default, and a value outside the print rule's
 * Min–Max range also becomes the default. The result is then compared with the stored value, and
 * nothing is written or raised when they match. Each stored value lives in a non-nullable "True"
 * property. PropertyChanged reports that property's name, not the name of the setter that was
 * called.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Factory = Aura2.SettingsDB.Factory;

namespace Aura2.Settings.Memento
{
    public class Inset0PlasticSettingsMemento : IInset0PlasticSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at zero. Only SetDefault or a constructor with arguments moves them
        /// to the factory defaults.
        /// </summary>
        private int trueInset0PrintOrder;
        private double trueEwCoeff;
        private double trueExtrusionMultiplierP;
        private int trueSpeed;
        private double trueOuterContourExpansion;
        private double trueHolesExpansion;

        [JsonIgnore]
        public int TrueInset0PrintOrder
        {
            get
            {
                return this.trueInset0PrintOrder;
            }
            private set
            {
                this.trueInset0PrintOrder = value;
            }
        }

        /// <summary>
        /// Unlike the other settings, this one has no null handling and no range check. Every
        /// assignment raises PropertyChanged, even when the value is unchanged. It is not a
        /// JsonConstructor parameter, so Newtonsoft assigns it after construction.
        /// </summary>
        [JsonProperty]
        public int Inset0PrintOrder
        {
            get
            {
                return this.TrueInset0PrintOrder;
            }
            set
            {
                this.TrueInset0PrintOrder = value;
                OnPropertyChanged("TrueInset0PrintOrder");
            }
        }

        [JsonIgnore]
        public double TrueEWCoeff
        {
            get
            {
                return this.trueEwCoeff;
            }
            private set
            {
                this.trueEwCoeff = value;
            }
        }

        /// <summary>
        /// The getter wraps the stored double, so the property never reads back as null, and
        /// serialization always writes a number.
        /// </summary>
        [JsonProperty]
        public double? EWCoeff
        {
            get
            {
                return this.TrueEWCoeff;
            }
            set
            {
                double num = default(double);
                // IsSameEWCoeff both normalizes the value into num and reports whether storing it
                // would be a no-op.
                if (this.IsSameEWCoeff(value, out num))
                {
                    return;
                }
                // Stores the normalized value and raises PropertyChanged only when it differs from
                // the current one.
                this.TrueEWCoeff = num;
                OnPropertyChanged("TrueEWCoeff");
            }
        }

        /// <summary>
        /// Example: if the incoming value is null or above EWCoeff.Max, trueEwCoeff becomes the
        /// default. If TrueEWCoeff already holds that default, the method returns true and the
        /// setter exits without an event.
        /// </summary>
        private bool IsSameEWCoeff(double? ewCoeff, out double trueEwCoeff)
        {
            trueEwCoeff = ewCoeff ?? Factory.MaskRuleFactory.DefaultSettings.EWCoeff;
            if (trueEwCoeff < Factory.MaskRuleFactory.PrintRules.EWCoeff.Min || trueEwCoeff > Factory.MaskRuleFactory.PrintRules.EWCoeff.Max)
            {
                trueEwCoeff = Factory.MaskRuleFactory.DefaultSettings.EWCoeff;
            }
            // The comparison uses ConstantProvider.NumericConstants(10) as a tolerance. Any change
            // smaller than that counts as "same" and is dropped.
            return Math.Abs(TrueEWCoeff - trueEwCoeff) < ConstantProvider.NumericConstants(10);
        }

        public double TrueExtrusionMultiplierP
        {
            get
            {
                return this.trueExtrusionMultiplierP;
            }
            private set
            {
                this.trueExtrusionMultiplierP = value;
            }
        }

        /// <summary>
        /// Same normalize-then-compare path as EWCoeff, checked against the ExtrusionMultiplierP
        /// rule range and default.
        /// </summary>
        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get
            {
                return this.TrueExtrusionMultiplierP;
            }
            set
            {
                double num = default(double);
                if (this.IsSameExtrusionMultiplierP(value, out num))
                {
                    return;
                }
                this.TrueExtrusionMultiplierP = num;
                OnPropertyChanged("TrueExtrusionMultiplierP");
            }
        }

        /// <summary>
        /// Null or out-of-range input falls back to the ExtrusionMultiplierP default. It returns
        /// true when the result is within tolerance of the stored value.
        /// </summary>
        private bool IsSameExtrusionMultiplierP(double? extrusionMultiplierP, out double trueExtrusionMultiplierP)
        {
            trueExtrusionMultiplierP = extrusionMultiplierP ?? Factory.MaskRuleFactory.DefaultSettings.ExtrusionMultiplierP;
            if (trueExtrusionMultiplierP < Factory.MaskRuleFactory.PrintRules.ExtrusionMultiplierP.Min || trueExtrusionMultiplierP > Factory.MaskRuleFactory.PrintRules.ExtrusionMultiplierP.Max)
            {
                trueExtrusionMultiplierP = Factory.MaskRuleFactory.DefaultSettings.ExtrusionMultiplierP;
            }
            return Math.Abs(TrueExtrusionMultiplierP - trueExtrusionMultiplierP) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public int TrueSpeed
        {
            get
            {
                return this.trueSpeed;
            }
            private set
            {
                this.trueSpeed = value;
            }
        }

        /// <summary>
        /// Example: with TrueSpeed at 0 after the parameterless constructor, assigning null stores
        /// the Speed default and raises "TrueSpeed", unless that default is 0.
        /// </summary>
        [JsonProperty]
        public int? Speed
        {
            get
            {
                return this.TrueSpeed;
            }
            set
            {
                int num = default(int);
                if (this.IsSameSpeed(value, out num))
                {
                    return;
                }
                this.TrueSpeed = num;
                OnPropertyChanged("TrueSpeed");
            }
        }

        private bool IsSameSpeed(int? speed, out int trueSpeed)
        {
            trueSpeed = speed ?? Factory.MaskRuleFactory.DefaultSettings.Speed;
            if (trueSpeed < Factory.MaskRuleFactory.PrintRules.Speed.Min || trueSpeed > Factory.MaskRuleFactory.PrintRules.Speed.Max)
            {
                trueSpeed = Factory.MaskRuleFactory.DefaultSettings.Speed;
            }
            // Integers are compared exactly, so no tolerance applies to speed.
            return TrueSpeed == trueSpeed;
        }

        [JsonIgnore]
        public double TrueOuterContourExpansion
        {
            get
            {
                return this.trueOuterContourExpansion;
            }
            private set
            {
                this.trueOuterContourExpansion = value;
            }
        }

        /// <summary>
        /// The OuterContourExpansion range and default drive the normalization. The setter raises
        /// "TrueOuterContourExpansion" only on an actual change.
        /// </summary>
        [JsonProperty]
        public double? OuterContourExpansion
        {
            get
            {
                return this.TrueOuterContourExpansion;
            }
            set
            {
                double num = default(double);
                if (this.IsSameOuterContourExpansion(value, out num))
                {
                    return;
                }
                this.TrueOuterContourExpansion = num;
                OnPropertyChanged("TrueOuterContourExpansion");
            }
        }

        private bool IsSameOuterContourExpansion(double? outerContourExpansion, out double trueOuterContourExpansion)
        {
            trueOuterContourExpansion = outerContourExpansion ?? Factory.MaskRuleFactory.DefaultSettings.OuterContourExpansion;
            if (trueOuterContourExpansion < Factory.MaskRuleFactory.PrintRules.OuterContourExpansion.Min || trueOuterContourExpansion > Factory.MaskRuleFactory.PrintRules.OuterContourExpansion.Max)
            {
                trueOuterContourExpansion = Factory.MaskRuleFactory.DefaultSettings.OuterContourExpansion;
            }
            return Math.Abs(TrueOuterContourExpansion - trueOuterContourExpansion) < ConstantProvider.NumericConstants(10);
        }

        [JsonIgnore]
        public double TrueHolesExpansion
        {
            get
            {
                return this.trueHolesExpansion;
            }
            private set
            {
                this.trueHolesExpansion = value;
            }
        }

        /// <summary>
        /// The HolesExpansion range and default drive the normalization. The setter raises
        /// "TrueHolesExpansion" only on an actual change.
        /// </summary>
        [JsonProperty]
        public double? HolesExpansion
        {
            get
            {
                return this.TrueHolesExpansion;
            }
            set
            {
                double num = default(double);
                if (this.IsSameHolesExpansion(value, out num))
                {
                    return;
                }
                this.TrueHolesExpansion = num;
                OnPropertyChanged("TrueHolesExpansion");
            }
        }

        private bool IsSameHolesExpansion(double? holesExpansion, out double trueHolesExpansion)
        {
            trueHolesExpansion = holesExpansion ?? Factory.MaskRuleFactory.DefaultSettings.HolesExpansion;
            if (trueHolesExpansion < Factory.MaskRuleFactory.PrintRules.HolesExpansion.Min || trueHolesExpansion > Factory.MaskRuleFactory.PrintRules.HolesExpansion.Max)
            {
                trueHolesExpansion = Factory.MaskRuleFactory.DefaultSettings.HolesExpansion;
            }
            return Math.Abs(TrueHolesExpansion - trueHolesExpansion) < ConstantProvider.NumericConstants(10);
        }

        /// <summary>
        /// Copies through the public setters, so every value is normalized again against the
        /// current rules. Inset0PrintOrder is not copied and stays zero.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Inset0PlasticSettingsMemento(IInset0PlasticSettingsMemento memento)
        {
            EWCoeff = memento.EWCoeff;
            HolesExpansion = memento.HolesExpansion;
            Speed = memento.Speed;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
            OuterContourExpansion = memento.OuterContourExpansion;
        }

        /// <summary>
        /// Leaves every setting at zero rather than at the factory defaults. Call SetDefault for
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Inset0PlasticSettingsMemento()
        {
        }

        /// <summary>
        /// Newtonsoft passes the JSON values here. Missing or null entries arrive as null and
        /// become defaults through the setters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public Inset0PlasticSettingsMemento(double? ewCoeff, double? extrusionMultiplierP, int? speed, double? outerContourExpansion, double? holesExpansion)
        {
            EWCoeff = ewCoeff;
            ExtrusionMultiplierP = extrusionMultiplierP;
            Speed = speed;
            OuterContourExpansion = outerContourExpansion;
            HolesExpansion = holesExpansion;
        }

        /// <summary>
        /// Assigns the defaults via the setters, so events fire only for settings that actually
        /// change. Inset0PrintOrder is left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            EWCoeff = Factory.MaskRuleFactory.DefaultSettings.EWCoeff;
            ExtrusionMultiplierP = Factory.MaskRuleFactory.DefaultSettings.ExtrusionMultiplierP;
            Speed = Factory.MaskRuleFactory.DefaultSettings.Speed;
            OuterContourExpansion = Factory.MaskRuleFactory.DefaultSettings.OuterContourExpansion;
            HolesExpansion = Factory.MaskRuleFactory.DefaultSettings.HolesExpansion;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Each caller passes an explicit property name, so the CallerMemberName default is not
        /// relied on here.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate, even if a subscriber detaches in between.
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(caller));
            }
        }

        #region equality members

        /// <summary>
        /// Inset0PrintOrder does not take part in equality.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected bool Equals(Inset0PlasticSettingsMemento other)
        {
            // EWCoeff is compared exactly with double.Equals and speed as an integer. The three
            // other doubles are equal when they differ by less than the NumericConstants(10)
            // tolerance.
            return TrueEWCoeff.Equals(other.TrueEWCoeff)
                && TrueSpeed == other.TrueSpeed
                && Math.Abs(TrueOuterContourExpansion - other.TrueOuterContourExpansion) < ConstantProvider.NumericConstants(10)
                && Math.Abs(TrueHolesExpansion - other.TrueHolesExpansion) < ConstantProvider.NumericConstants(10)
                && Math.Abs(TrueExtrusionMultiplierP - other.TrueExtrusionMultiplierP) < ConstantProvider.NumericConstants(10);
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so an instance of a derived type never equals
            // an instance of this class.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((Inset0PlasticSettingsMemento)obj);
        }

        #endregion
    }
}
