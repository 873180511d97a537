/*
 * Holds three inset fiber parameters (extrusion width, fiber regular percent, speed coefficient)
 * as nullable values for JSON and binding, each backed by a non-null double. Every assignment
 * passes through a validator for that property, whether it comes from JSON, the copy constructor,
 * SetDefault or a binding. The validator swaps in the InsetXFiberSettings default for null or
 * out-of-range input. It also reports whether the result differs from the stored value by at least
 * Constants.Epsilon, and only then is the value stored and PropertyChanged raised.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Aura2.Settings.Memento
{
	public class InsetXFiberSettingsMemento
		: IInsetXFiberSettingsMemento
		, INotifyPropertyChanged
	{
		[JsonIgnore]
		public double TrueEW { get; private set; }

		/// <summary>
		/// Serialized under the name "EW", which the JSON constructor's ew parameter also matches.
		/// </summary>
		[JsonProperty("EW")]
		public double? ExtrusionWidth
		{
			get => TrueEW;
			set
			{
				if (!validateDoubleSetter(value, out var validatedValue)) return;
				TrueEW = validatedValue;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Returns false when the candidate is within Constants.Epsilon of the stored width, so the
		/// setter skips both the store and the event. For example, if the bounds were 0.2 and 1.0
		/// with a default of 0.4, assigning 1.5 yields 0.4, and if 0.4 is already stored nothing
		/// changes.
		/// </summary>
		private bool validateDoubleSetter(double? value, out double toSet)
		{
			var newValue = value ?? InsetXFiberSettings.GetDefault().TrueEW;
			if (newValue < InsetXFiberSettings.GetDefault().EWMin || newValue > InsetXFiberSettings.GetDefault().EWMax) newValue = InsetXFiberSettings.GetDefault().TrueEW;
			toSet = newValue;
			return Math.Abs(TrueEW - toSet) >= Constants.Epsilon;
		}

		[JsonIgnore]
		public double TrueExtrusionFiberRegularPercent { get; private set; }

		[JsonProperty]
		public double? ExtrusionFiberRegularPercent
		{
			get => TrueExtrusionFiberRegularPercent;
			set
			{
				if (!validateDoubleSetter2(value, out var validatedValue)) return;
				TrueExtrusionFiberRegularPercent = validatedValue;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Same rule as validateDoubleSetter, checked against the fiber-percent bounds and default.
		/// </summary>
		private bool validateDoubleSetter2(double? value, out double toSet)
		{
			var newValue = value ?? InsetXFiberSettings.GetDefault().TrueExtrusionFiberRegularPercent;
			if (newValue < InsetXFiberSettings.GetDefault().ExtrusionFiberRegularPercentMin || newValue > InsetXFiberSettings.GetDefault().ExtrusionFiberRegularPercentMax) newValue = InsetXFiberSettings.GetDefault().TrueExtrusionFiberRegularPercent;
			toSet = newValue;
			return Math.Abs(TrueExtrusionFiberRegularPercent - toSet) >= Constants.Epsilon;
		}

		[JsonIgnore]
		public double TrueSpeedCoefficient { get; private set; }

		[JsonProperty]
		public double? SpeedCoefficient
		{
			get => TrueSpeedCoefficient;
			set
			{
				if (!validateDoubleSetter3(value, out var validatedValue)) return;
				TrueSpeedCoefficient = validatedValue;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Same rule again, checked against the speed-coefficient bounds and default.
		/// </summary>
		private bool validateDoubleSetter3(double? value, out double toSet)
		{
			var newValue = value ?? InsetXFiberSettings.GetDefault().TrueSpeedCoefficient;
			if (newValue < InsetXFiberSettings.GetDefault().SpeedCoefficientMin || newValue > InsetXFiberSettings.GetDefault().SpeedCoefficientMax) newValue = InsetXFiberSettings.GetDefault().TrueSpeedCoefficient;
			toSet = newValue;
			return Math.Abs(TrueSpeedCoefficient - toSet) >= Constants.Epsilon;
		}

		/// <summary>
		/// Copying through the setters validates the source again, so any out-of-range value it
		/// reports becomes the default here.
		/// </summary>
		[ExcludeFromCodeCoverage(Justification = "Convenience. If we can't construct an InsetXFiberSettingsMemento from a Json string, then the deserializer is broken.")]
		public InsetXFiberSettingsMemento(IInsetXFiberSettingsMemento memento)
		{
			ExtrusionWidth = memento.ExtrusionWidth;
			ExtrusionFiberRegularPercent = memento.ExtrusionFiberRegularPercent;
			SpeedCoefficient = memento.SpeedCoefficient;
		}

		/// <summary>
		/// Leaves all three values at 0, the double default, until a setter or SetDefault runs;
		/// this 0 is not checked against the ranges.
		/// </summary>
		[ExcludeFromCodeCoverage(Justification = "Convenience. If we can't construct an InsetXFiberSettingsMemento from a Json string, then the deserializer is broken.")]
		public InsetXFiberSettingsMemento() { }

		[ExcludeFromCodeCoverage(Justification = "Convenience. If we can't construct an InsetXFiberSettingsMemento from a Json string, then the deserializer is broken.")]
		[JsonConstructor]
		public InsetXFiberSettingsMemento(double? ew, double? extrusionFiberRegularPercent, double? speedCoefficient)
		{
			ExtrusionWidth = ew;
			ExtrusionFiberRegularPercent = extrusionFiberRegularPercent;
			SpeedCoefficient = speedCoefficient;
		}

		public event PropertyChangedEventHandler? PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string? caller = null)
		{
			if (PropertyChanged == null) return;
			PropertyChanged(this, new PropertyChangedEventArgs(caller));
		}

		[ExcludeFromCodeCoverage]
		public void SetDefault()
		{
			ExtrusionWidth = InsetXFiberSettings.GetDefault().TrueEW;
			ExtrusionFiberRegularPercent = InsetXFiberSettings.GetDefault().TrueExtrusionFiberRegularPercent;
			SpeedCoefficient = InsetXFiberSettings.GetDefault().TrueSpeedCoefficient;
		}

		/// <summary>
		/// Width and percent are compared exactly, while the speed coefficient is compared within
		/// Constants.Epsilon.
		/// </summary>
		[ExcludeFromCodeCoverage(Justification = "Compiler generated")]
		protected bool Equals(InsetXFiberSettingsMemento other)
		{
			return TrueEW.Equals(other.TrueEW) && TrueExtrusionFiberRegularPercent.Equals(other.TrueExtrusionFiberRegularPercent) && Math.Abs(TrueSpeedCoefficient - other.TrueSpeedCoefficient) < Constants.Epsilon;
		}

		[ExcludeFromCodeCoverage(Justification = "Compiler generated")]
		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((InsetXFiberSettingsMemento)obj);
		}
	}
}
