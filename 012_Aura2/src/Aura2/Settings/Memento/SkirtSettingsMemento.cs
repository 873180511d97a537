/*
 * Holds three skirt settings (distance, loops and extrusion multiplier), exposed as nullable
 * properties for JSON and as plain True* values for use. Each setter passes its input through a
 * TryGetTrue helper that swaps null or out-of-range input for the value in Defaults and reports
 * whether that matches what is already stored. Only a real change is stored and raises
 * PropertyChanged. Constructors and SetDefault assign through the same setters, so their values
 * are normalized too.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Aura2.Settings.Memento
{
    public class SkirtSettingsMemento : ISkirtSettingsMemento, INotifyPropertyChanged
    {
        private double distance;
        private int loops;

        /// <summary>
        /// Serialized ExtrusionMultiplierP
        /// </summary>
        [JsonProperty]
        public double? ExtrusionMultiplierP
        {
            get => TrueExtrusionMultiplierP;
            set
            {
                // A true result means the value is unchanged, so the setter stores nothing and
                // raises no event.
                if (TryGetTrueExtrusionMultiplierP(value, out var val)) return;
                TrueExtrusionMultiplierP = val;
                OnPropertyChanged();
            }
        }

        public double TrueExtrusionMultiplierP { get; private set; }
        private bool TryGetTrueExtrusionMultiplierP(double? extrusionMultiplierP, out double val )
        {
            // A value outside the range is replaced by the default, not clamped, so anything above
            // Maximum becomes the default rather than Maximum.
            val = extrusionMultiplierP ?? Defaults.SkirtExtrusionMultiplierP;
            
            if (val > Validations.SkirtExtrusionMultiplierP.Maximum)
                val = Defaults.SkirtExtrusionMultiplierP;
            else if (val < Validations.SkirtExtrusionMultiplierP.Minimum)
                val = Defaults.SkirtExtrusionMultiplierP;

            // Differences within Constants.Precision count as equal, so tiny floating-point drift
            // does not raise PropertyChanged.
            return Math.Abs(TrueExtrusionMultiplierP - val) < Constants.Precision;
        }

        
        [JsonIgnore]
        public double TrueDistance => distance;
        
        [JsonProperty]
        public double? Distance 
        {
            get => distance;
            set
            {
                if (TryGetTrueDistance(value, out var val)) return;
                distance = val;
                OnPropertyChanged();
            }
        }
        
        

        private bool TryGetTrueDistance(double? distance, out double val)
        {
            val = distance ?? Defaults.SkirtDistance;
            
            if (val > Validations.SkirtDistance.Maximum)
                val = Defaults.SkirtDistance;
            else if (val < Validations.SkirtDistance.Minimum)
                val = Defaults.SkirtDistance;
            
            // Compares against the stored field, which is shadowed here by the parameter of the
            // same name.
            return Math.Abs(this.distance - val) < Constants.Precision;
        }
        
        [JsonIgnore]
        public int TrueLoops => loops;
        
        [JsonProperty]
        public int? Loops
        {
            get => loops;
            set
            {
                if (TryGetTrueLoops(value, out var val)) return;
                loops = val;
                OnPropertyChanged();
            }
        }

        private bool TryGetTrueLoops(int? loops, out int val)
        {
            val = loops ?? Defaults.SkirtLoops;
            
            if (val > Validations.SkirtLoops.Maximum)
                val = Defaults.SkirtLoops;
            else if (val < Validations.SkirtLoops.Minimum)
                val = Defaults.SkirtLoops;

            // The integer difference is checked against the same tolerance used for the doubles.
            return Math.Abs(this.loops - val) < Constants.Precision;
        }
        

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the setter that calls this, so each property
        /// reports itself.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? caller = null)
        {
            // Copying the delegate to a local first means a handler removed between the check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler? handler = PropertyChanged;
            if (handler is null) return;
            handler(this, new PropertyChangedEventArgs(caller));
        }

        [ExcludeFromCodeCoverage]
        public SkirtSettingsMemento(ISkirtSettingsMemento iss)
        {
            // Values from the source are normalized again by the setters rather than copied as
            // they are.
            Distance = iss.Distance;
            Loops = iss.Loops;
            ExtrusionMultiplierP = iss.ExtrusionMultiplierP;
        }

        /// <summary>
        /// Leaves all three stored values at zero without applying defaults, until a property is
        /// assigned.
        /// </summary>
        public SkirtSettingsMemento() {}
        
        [ExcludeFromCodeCoverage]
        [JsonConstructor]
        public SkirtSettingsMemento(double? distance, int? loops, double? extrusionMultiplierP)
        {
            Distance = distance;
            Loops = loops;
            ExtrusionMultiplierP = extrusionMultiplierP;
        }

        [ExcludeFromCodeCoverage]
        public void SetDefault()
        {
            // Raises events only for properties whose current value differs from the default.
            Distance = Defaults.SkirtDistance;
            Loops = Defaults.SkirtLoops;
            ExtrusionMultiplierP = Defaults.SkirtExtrusionMultiplierP;
        }

        /// <summary>
        /// Compares the stored values exactly, with no Precision tolerance: the multiplier, then
        /// distance, then loops.
        /// </summary>
        protected bool Equals(SkirtSettingsMemento other)
        {
            double level = TrueExtrusionMultiplierP;
            
            if (!level.Equals(other.ExtrusionMultiplierP)) 
                return false;
            
            switch (TrueDistance, TrueLoops)
            {
                case (var tDis, _) when tDis != other.TrueDistance: return false; 
                case (_, var tLoops) when tLoops != other.TrueLoops: return false; 
                default: return level.Equals(other.TrueExtrusionMultiplierP); 
            }
        }

        [ExcludeFromCodeCoverage]
        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because of this exact type check, an instance of a derived type never equals an
            // instance of this class.
            if (obj.GetType() != GetType()) return false;
            return Equals((SkirtSettingsMemento)obj);
        }
    }
}
