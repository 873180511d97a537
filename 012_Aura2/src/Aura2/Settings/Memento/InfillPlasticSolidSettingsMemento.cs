/*
 * Holds the solid infill settings as nullable values for JSON and for callers, each backed by a
 * non-nullable True* property that stores the value actually in use. Every nullable setter runs a
 * matching check method that turns null or an out-of-range value into the default from
 * PostprocConstants. The setter then stores the checked value and raises PropertyChanged, but only
 * if it differs from the stored one. The copy and JSON constructors send their values through
 * these same setters, so copied or loaded data is checked again. SetDefault also goes through the
 * setters, and Equals compares the stored values of two instances of the same runtime type.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento
{
    public class InfillPlasticSolidSettingsMemento : IInfillPlasticSolidSettingsMemento, INotifyPropertyChanged
    {
        /// <summary>
        /// Leaves every True* property at its type's zero value (0 or false) without any check,
        /// since no setter runs; call SetDefault to get the defaults.
        /// </summary>
        public InfillPlasticSolidSettingsMemento()
        {
        }

        /// <summary>
        /// Reads each property of the source through its nullable getter and passes it through this
        /// instance's setters, so every value is checked against the limits again. No handler can
        /// be attached yet, so the PropertyChanged events raised here reach no one.
        /// </summary>
        public InfillPlasticSolidSettingsMemento(IInfillPlasticSolidSettingsMemento memento)
        {
            EWCoeff = memento.EWCoeff;
            ExtrusionMultiplierP = memento.ExtrusionMultiplierP;
            Speed = memento.Speed;
            ExtendIntoPerimeter = memento.ExtendIntoPerimeter;
            StartingAngle = memento.StartingAngle;
            AngleStep = memento.AngleStep;
            DoThinSolidOnEdges = memento.DoThinSolidOnEdges;
        }

        /// <summary>
        /// Used by Json.NET to build the object from serialized data; a null value passed here
        /// becomes the default through the setters.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfillPlasticSolidSettingsMemento(double? ewCoeff, double? extendxtrusionMultiplierP, int? speed,
                                                 double? extendIntoPerimeter, double? startingAngle, double? angleStep,
                                                 bool? doThinSolidOnEdges)
        {
            EWCoeff = ewCoeff;
            ExtrusionMultiplierP = extendxtrusionMultiplierP;
            Speed = speed;
            ExtendIntoPerimeter = extendIntoPerimeter;
            StartingAngle = startingAngle;
            AngleStep = angleStep;
            DoThinSolidOnEdges = doThinSolidOnEdges;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Stored coefficient; EWCoeff never returns null because its getter reads this value.
        /// </summary>
        [JsonIgnore] public double TrueEWCoeff { get; private set; }

        [JsonProperty] public double? EWCoeff
        {
            get => TrueEWCoeff;
            set
            {
                // The check method returns true when the checked value matches the stored one, and
                // the setter then stops without storing or raising an event.
                if (TrySetEWCoeff(value, out var newValue)) return;
                TrueEWCoeff = newValue;
                OnPropertyChanged();
            }
        }

        private bool TrySetEWCoeff(double? parameter, out double value)
        {
            // Null and out-of-range input both fall back to the default, not to the nearest limit:
            // a value just below LowerLimitEWCoeff becomes DefaultEWCoeff, not LowerLimitEWCoeff.
            value = parameter ?? PostprocConstants.DefaultEWCoeff;

            if (value < PostprocConstants.LowerLimitEWCoeff)
            {
                value = PostprocConstants.DefaultEWCoeff;
            }

            if (value > PostprocConstants.UpperLimitEWCoeff)
            {
                value = PostprocConstants.DefaultEWCoeff;
            }

            // Differences smaller than Epsilon count as no change, so an edit that small is
            // dropped and the older stored value stays.
            return System.Math.Abs(TrueEWCoeff - value) < PostprocConstants.Epsilon;
        }

        public double TrueExtrusionMultiplierP { get; private set; }

        [JsonProperty] public double? ExtrusionMultiplierP
        {
            get => TrueExtrusionMultiplierP;
            set
            {
                if (TrySetExtrusionMultiplierP(value, out var newValue)) return;
                TrueExtrusionMultiplierP = newValue;
                OnPropertyChanged();
            }
        }

        private bool TrySetExtrusionMultiplierP(double? parameter, out double value)
        {
            // Same rule as for EWCoeff: null or a value outside the multiplier limits becomes
            // DefaultExtrusionMultiplier.
            value = parameter ?? PostprocConstants.DefaultExtrusionMultiplier;

            if (value < PostprocConstants.LowerLimitExtrusionMultiplier)
            {
                value = PostprocConstants.DefaultExtrusionMultiplier;
            }

            if (value > PostprocConstants.UpperLimitExtrusionMultiplier)
            {
                value = PostprocConstants.DefaultExtrusionMultiplier;
            }

            return System.Math.Abs(TrueExtrusionMultiplierP - value) < PostprocConstants.Epsilon;
        }

        [JsonIgnore] public int TrueSpeed { get; private set; }

        [JsonProperty] public int? Speed
        {
            get => TrueSpeed;
            set
            {
                if (TrySetSpeed(value, out var newValue)) return;
                TrueSpeed = newValue;
                OnPropertyChanged();
            }
        }

        private bool TrySetSpeed(int? parameter, out int value)
        {
            // Null or a speed outside the infill speed limits becomes DefaultInfillSpeed.
            value = parameter ?? PostprocConstants.DefaultInfillSpeed;

            if (value < PostprocConstants.LowerLimitInfillSpeed)
            {
                value = PostprocConstants.DefaultInfillSpeed;
            }

            if (value > PostprocConstants.UpperLimitInfillSpeed)
            {
                value = PostprocConstants.DefaultInfillSpeed;
            }

            // Integers are compared exactly, and Speed returns TrueSpeed, so this compares the
            // checked value with the stored one.
            return Speed == value;
        }

        [JsonIgnore] public double TrueExtendIntoPerimeter { get; private set; }

        [JsonProperty] public double? ExtendIntoPerimeter
        {
            get => TrueExtendIntoPerimeter;
            set
            {
                if (TrySetExtendIntoPerimeter(value, out var newValue)) return;
                TrueExtendIntoPerimeter = newValue;
                OnPropertyChanged();
            }
        }

        private bool TrySetExtendIntoPerimeter(double? parameter, out double value)
        {
            // Null or a value outside the extension limits becomes DefaultExtendIntoPerimeter.
            value = parameter ?? PostprocConstants.DefaultExtendIntoPerimeter;

            if (value < PostprocConstants.LowerLimitExtendIntoPerimeter)
            {
                value = PostprocConstants.DefaultExtendIntoPerimeter;
            }

            if (value > PostprocConstants.UpperLimitExtendIntoPerimeter)
            {
                value = PostprocConstants.DefaultExtendIntoPerimeter;
            }

            return System.Math.Abs(TrueExtendIntoPerimeter - value) < PostprocConstants.Epsilon;
        }

        [JsonIgnore] public double TrueStartingAngle { get; private set; }

        [JsonProperty] public double? StartingAngle
        {
            get => TrueStartingAngle;
            set
            {
                if (TrySetStartingAngle(value, out var newValue)) return;
                TrueStartingAngle = newValue;
                OnPropertyChanged();
            }
        }

        private bool TrySetStartingAngle(double? parameter, out double value)
        {
            // Null or an angle outside the starting angle limits becomes DefaultStartingAngle.
            value = parameter ?? PostprocConstants.DefaultStartingAngle;

            if (value < PostprocConstants.LowerLimitStartingAngle)
            {
                value = PostprocConstants.DefaultStartingAngle;
            }

            if (value > PostprocConstants.UpperLimitStartingAngle)
            {
                value = PostprocConstants.DefaultStartingAngle;
            }

            // Angles use EpsilonAngle rather than Epsilon as the tolerance that decides whether
            // the value changed.
            return System.Math.Abs(TrueStartingAngle - value) < PostprocConstants.EpsilonAngle;
        }

        [JsonIgnore] public double TrueAngleStep { get; private set; }

        [JsonProperty] public double? AngleStep
        {
            get => TrueAngleStep;
            set
            {
                if (TrySetAngleStep(value, out var newValue)) return;
                TrueAngleStep = newValue;
                OnPropertyChanged();
            }
        }

        private bool TrySetAngleStep(double? parameter, out double value)
        {
            // Null or a step outside the angle step limits falls back to DefaultStartingAngleStep,
            // and changes are then judged with EpsilonAngle.
            value = parameter ?? PostprocConstants.DefaultStartingAngleStep;

            if (value < PostprocConstants.LowerLimitAngleStep)
            {
                value = PostprocConstants.DefaultStartingAngleStep;
            }

            if (value > PostprocConstants.UpperLimitAngleStep)
            {
                value = PostprocConstants.DefaultStartingAngleStep;
            }

            return System.Math.Abs(TrueAngleStep - value) < PostprocConstants.EpsilonAngle;
        }


        [JsonIgnore] public bool TrueDoThinSolidOnEdges { get; private set; }

        [JsonProperty] public bool? DoThinSolidOnEdges
        {
            get => TrueDoThinSolidOnEdges;
            set
            {
                if (TrySetDoThinSolidOnEdges(value, out var newValue)) return;
                TrueDoThinSolidOnEdges = newValue;
                OnPropertyChanged();
            }
        }

        private bool TrySetDoThinSolidOnEdges(bool? parameter, out bool value)
        {
            // A flag has no range, so only null is replaced, by DefaultThinSolidOnEdges.
            value = parameter ?? PostprocConstants.DefaultThinSolidOnEdges;
            return TrueDoThinSolidOnEdges == value;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            EWCoeff = PostprocConstants.DefaultEWCoeff;
            ExtrusionMultiplierP = PostprocConstants.DefaultExtrusionMultiplier;
            ExtendIntoPerimeter = PostprocConstants.DefaultExtendIntoPerimeter;
            DoThinSolidOnEdges = PostprocConstants.DefaultThinSolidOnEdges;
            StartingAngle = PostprocConstants.DefaultStartingAngle;
            AngleStep = PostprocConstants.DefaultStartingAngleStep;
            Speed = PostprocConstants.DefaultInfillSpeed;
        }

        /// <summary>
        /// CallerMemberName fills in the name of the calling property setter, so each event names
        /// the public nullable property, for example EWCoeff.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string caller = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected bool Equals(InfillPlasticSolidSettingsMemento other)
        {
            return TrueEWCoeff.Equals(other.EWCoeff) &&
                   TrueExtrusionMultiplierP.Equals(other.ExtrusionMultiplierP) &&
                   TrueSpeed == other.Speed && TrueExtendIntoPerimeter.Equals(other.ExtendIntoPerimeter) &&
                   TrueStartingAngle.Equals(other.StartingAngle) && TrueAngleStep.Equals(other.AngleStep) &&
                   TrueDoThinSolidOnEdges == other.DoThinSolidOnEdges;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool Equals(object obj)
        {
            // Only objects of exactly the same runtime type are compared value by value, so an
            // instance of a subclass never equals an instance of this class.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((InfillPlasticSolidSettingsMemento) obj);
        }
    }
}
