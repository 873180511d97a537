namespace Aura2.Settings.Memento
{
	using Newtonsoft.Json;
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Memento of the settings for overhang displacement.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class OverhangInsetSettingsMemento : IOverhangInsetSettingsMemento, INotifyPropertyChanged
	{
		private bool generateOverhangPerimeters;
		private double perimetersFlowMultiplier;
		private int perimetersPrintSpeed;

		/// <summary>
		/// Actual setting for generating overhang inset loops.
		/// </summary>
		[JsonIgnore]
		public bool TrueGenerateOverhangPerimeters
		{
			get => generateOverhangPerimeters;
			private set => generateOverhangPerimeters = value;
		}

		/// <summary>
		/// Setting for generating overhang inset loops.
		/// </summary>
		/// <remarks>
		/// Nullable for when this file wasn't present in settings.
		/// </remarks>
		[JsonProperty]
		public bool? GenerateOverhangPerimeters
		{
			get => TrueGenerateOverhangPerimeters;
			set
			{
				// The comparison lifts to bool?, so a null value never equals the stored flag.
				// Null therefore always continues, stores the default and raises PropertyChanged
				// even when the flag already holds that default.
				if (TrueGenerateOverhangPerimeters == value)
				{
					return;
				}

				TrueGenerateOverhangPerimeters = value ?? PrintOverhangInsetSettingDefaults.GENERATE_OVERHANG_PERIMETERS;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Actual setting for the flow multiplier to the base flow, in percent.
		/// </summary>
		[JsonIgnore]
		public double TruePerimetersFlowMultiplier => perimetersFlowMultiplier;

		/// <summary>
		/// Setting for the flow multiplier to the base flow, in percent.
		/// </summary>
		/// <remarks>
		/// Nullable for when this file wasn't present in settings.
		/// </remarks>
		[JsonProperty]
		public double? PerimetersFlowMultiplier
		{
			get => perimetersFlowMultiplier;
			set
			{
				if (IsUnchanged(value, out double flowMultiplier))
				{
					return;
				}

				perimetersFlowMultiplier = flowMultiplier;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Normalizes the incoming multiplier: null or out of range becomes the default. It returns
		/// true when the normalized value matches the stored one, and the setter stores the
		/// normalized value.
		/// </summary>
		private bool IsUnchanged(double? flowMultiplier, out double simplifiedFlowMultiplier)
		{
			simplifiedFlowMultiplier = flowMultiplier ?? PrintOverhangInsetSettingDefaults.PRINT_FLOW_MULTIPLIER;
			// Out-of-range values are replaced by the default, not clamped to the nearest bound.
			// Anything above MAX_PRINT_FLOW_MULTIPLIER becomes PRINT_FLOW_MULTIPLIER, not
			// MAX_PRINT_FLOW_MULTIPLIER.
			if (simplifiedFlowMultiplier > PrintOverhangInsetSettingDefaults.MAX_PRINT_FLOW_MULTIPLIER)
			{
				simplifiedFlowMultiplier = PrintOverhangInsetSettingDefaults.PRINT_FLOW_MULTIPLIER;
			}
			else if (simplifiedFlowMultiplier < PrintOverhangInsetSettingDefaults.MIN_PRINT_FLOW_MULTIPLIER)
			{
				simplifiedFlowMultiplier = PrintOverhangInsetSettingDefaults.PRINT_FLOW_MULTIPLIER;
			}

			// Values within 0.00001 of the stored multiplier count as unchanged, so float noise
			// from JSON round trips raises no event. Equals below compares exactly instead.
			return Math.Abs(perimetersFlowMultiplier - simplifiedFlowMultiplier) < 0.00001;
		}

		/// <summary>
		/// Actual setting for the speed of perimeters on overhangs, in mm per minute.
		/// </summary>
		[JsonIgnore]
		public int TruePerimetersPrintSpeed => perimetersPrintSpeed;

		/// <summary>
		/// Setting for the speed of perimeters on overhangs, in mm per minute.
		/// </summary>
		/// <remarks>
		/// Nullable for when this file wasn't present in settings.
		/// </remarks>
		[JsonProperty]
		public int? PerimetersPrintSpeed
		{
			get => perimetersPrintSpeed;
			set
			{
				if (IsUnchanged(value, out int speed))
				{
					return;
				}

				perimetersPrintSpeed = speed;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Same rule as the flow overload, with exact integer comparison. Null or out-of-range
		/// speeds become PRINT_SPEED.
		/// </summary>
		private bool IsUnchanged(int? printSpeed, out int simplifiedPrintSpeed)
		{
			simplifiedPrintSpeed = printSpeed ?? PrintOverhangInsetSettingDefaults.PRINT_SPEED;
			if (simplifiedPrintSpeed > PrintOverhangInsetSettingDefaults.MAX_PRINT_SPEED)
			{
				simplifiedPrintSpeed = PrintOverhangInsetSettingDefaults.PRINT_SPEED;
			}
			else if (simplifiedPrintSpeed < PrintOverhangInsetSettingDefaults.MIN_PRINT_SPEED)
			{
				simplifiedPrintSpeed = PrintOverhangInsetSettingDefaults.PRINT_SPEED;
			}

			return perimetersPrintSpeed == simplifiedPrintSpeed;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OverhangInsetSettingsMemento()
		{
		}

		/// <summary>
		/// Origin-destination constructor for cloning data.
		/// </summary>
		/// <param name="memento">Origin to clone data from.</param>
		[ExcludeFromCodeCoverage]
		public OverhangInsetSettingsMemento(IOverhangInsetSettingsMemento memento)
			: this(memento.GenerateOverhangPerimeters, memento.PerimetersFlowMultiplier, memento.PerimetersPrintSpeed)
		{
		}

		/// <summary>
		/// Partially destructuring constructor for cloning data.
		/// </summary>
		/// <param name="generateOverhangPerimeters">Whether to generate inner inset wall loops for the parts of the model that are found to be overhanging.</param>
		/// <param name="perimetersFlowMultiplier">Flow multiplier for the perimeter loops.</param>
		/// <param name="perimetersPrintSpeed">Print speed for the overhang perimeters.</param>
		[ExcludeFromCodeCoverage]
		[JsonConstructor]
		public OverhangInsetSettingsMemento(bool? generateOverhangPerimeters, double? perimetersFlowMultiplier, int? perimetersPrintSpeed)
		{
			// Assigning through the setters applies the null and range fallbacks to deserialized
			// or cloned input. Fields start at false and 0, so each assignment may raise
			// PropertyChanged, but no listener can be attached yet.
			GenerateOverhangPerimeters = generateOverhangPerimeters;
			PerimetersFlowMultiplier = perimetersFlowMultiplier;
			PerimetersPrintSpeed = perimetersPrintSpeed;
		}

		/// <summary>
		/// Brings all settings back to their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public void SetDefault()
		{
			// Goes through the setters, so only settings that actually differ from their defaults
			// raise PropertyChanged.
			GenerateOverhangPerimeters = PrintOverhangInsetSettingDefaults.GENERATE_OVERHANG_PERIMETERS;
			PerimetersFlowMultiplier = PrintOverhangInsetSettingDefaults.PRINT_FLOW_MULTIPLIER;
			PerimetersPrintSpeed = PrintOverhangInsetSettingDefaults.PRINT_SPEED;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string caller = null)
		{
			// The property name comes from CallerMemberName, so listeners receive the public
			// nullable property's name.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(caller));
		}

		[ExcludeFromCodeCoverage]
		protected bool Equals(OverhangInsetSettingsMemento other)
		{
			// Compares the normalized backing values, so mementos built from null and from the
			// explicit default are equal.
			return TrueGenerateOverhangPerimeters == other.TrueGenerateOverhangPerimeters && TruePerimetersFlowMultiplier.Equals(other.TruePerimetersFlowMultiplier) && TruePerimetersPrintSpeed == other.TruePerimetersPrintSpeed;
		}

		/// <inheritdoc />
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

			// Requires the exact runtime type, so a subclass instance never equals a base
			// instance, even with identical values.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((OverhangInsetSettingsMemento)obj);
		}
	}
}
