/*
 * Collects the defaults, bounds and edition tags for plastic material settings and adds a static
 * range check for maximum volumetric speed. The three speed constants feed both the
 * MaxVolumetricSpeed entry and ValidateMaxVolumetricSpeed, so changing a constant moves the stored
 * bounds and the check together. ValidateMaxVolumetricSpeed reads only the constants, not the
 * instance properties, so replacing the MaxVolumetricSpeed entry with other bounds does not change
 * what the check accepts.
 */
using Aura2.Aura.Models.Enums;
using System;
using EditionLevel = Aura2.Aura.Models.Enums.Edition;

namespace Aura.Models.Limits
{
	public class PlasticLimits
	{
		public const double DefaultMaxVolumetricSpeed = 25.0;
		public const double MinimumMaxVolumetricSpeed = 0.5;
		public const double MaximumMaxVolumetricSpeed = 200.0;

		/// <summary>
		/// Throws ArgumentOutOfRangeException carrying parameterName and the offending value when
		/// the value is NaN, infinite, or outside the closed interval. Both ends are accepted, so
		/// 0.5 and 200 pass while 0.49 and 200.01 throw. The IsFinite test is needed for NaN
		/// because every comparison with NaN is false, so NaN would otherwise pass both bound
		/// checks.
		/// </summary>
		public static void ValidateMaxVolumetricSpeed(double value, string parameterName)
		{
			if (!double.IsFinite(value) || value < MinimumMaxVolumetricSpeed || value > MaximumMaxVolumetricSpeed)
			{
				throw new ArgumentOutOfRangeException(
					parameterName,
					value,
					$"Value must be finite and within the closed interval [{MinimumMaxVolumetricSpeed}, {MaximumMaxVolumetricSpeed}].");
			}
		}

		/// <summary>
		/// Nullable with a null default, so no percentage is set unless one is assigned; the bounds
		/// are 0 to 100.
		/// </summary>
		public ValueInfoLimit<double?> RetractBeforeWipePercent { get; set; } = new(EditionLevel.Experimental, null, 0, 100d);
		/// <summary>
		/// The edition of a material record is itself a setting, both tagged with and defaulting to
		/// Experimental.
		/// </summary>
		public ValueInfo<Edition> Edition { get; set; } = new(EditionLevel.Experimental, EditionLevel.Experimental);
		public ValueInfo<string> Name { get; set; } = new(EditionLevel.MultiMaterial, "Plastic material");
		public ValueInfo<string> PlasticType { get; set; } = new(EditionLevel.MultiMaterial, "PLA");
		public ValueInfo<string> Manufacturer { get; set; } = new(EditionLevel.Experimental, "");
		public ValueInfo<string> Color { get; set; } = new(EditionLevel.Experimental, "#FFFFFFFF");
		public ValueInfoLimit<double> FilamentDiameter { get; set; } = new(EditionLevel.Experimental, 1.75, 0.1, 10.0);
		/// <summary>
		/// Built from the class constants, so its default of 25 and its bounds of 0.5 and 200 match
		/// ValidateMaxVolumetricSpeed.
		/// </summary>
		public ValueInfoLimit<double> MaxVolumetricSpeed { get; set; } = new(EditionLevel.Experimental, DefaultMaxVolumetricSpeed, MinimumMaxVolumetricSpeed, MaximumMaxVolumetricSpeed);
		public ValueInfoLimit<double> ExtrusionMultiplierP { get; set; } = new(EditionLevel.Professional, 1, 0.1, 10.0);
		public ValueInfoLimit<int> TemperaturePrint { get; set; } = new(EditionLevel.Professional, 200, 50, 500);
		public ValueInfoLimit<int> TemperatureOnFLs { get; set; } = new(EditionLevel.Professional, 210, 50, 500);
		public ValueInfoLimit<int> TemperatureWait { get; set; } = new(EditionLevel.Professional, 150, 20, 500);
		public ValueInfo<bool> EnablePreheat { get; set; } = new(EditionLevel.Professional, false);
		public ValueInfoLimit<int> TemperaturePreheat { get; set; } = new(EditionLevel.Professional, 180, 20, 500);
		public ValueInfoLimit<int> BedTemperature { get; set; } = new(EditionLevel.Professional, 40, 20, 500);
		public ValueInfoLimit<int> ChamberTemperature { get; set; } = new(EditionLevel.Professional, 25, 0, 500);
		public ValueInfoLimit<int> BedTemperatureOnFLs { get; set; } = new(EditionLevel.Professional, 40, 20, 500);
		public ValueInfoLimit<double> FirstLayersHeight { get; set; } = new(EditionLevel.Professional, 0.5, 0, 10000d);
		public ValueInfoLimit<int> RetractionSpeed { get; set; } = new(EditionLevel.Professional, 10, 1, 1000);
		public ValueInfoLimit<double> RetractionLengthOnTravel { get; set; } = new(EditionLevel.Professional, 4.5, 0, 1000d);
		public ValueInfoLimit<double> RetractionLengthOnToolChange { get; set; } = new(EditionLevel.Professional, 15, 0, 1000d);
		public ValueInfoLimit<double> RetractMinimumTravelNoCrossing { get; set; } = new(EditionLevel.Professional, 20, 0, 1000d);
		public ValueInfoLimit<double> RetractMinimumTravelOnCrossing { get; set; } = new(EditionLevel.Professional, 3, 0, 1000d);
		public ValueInfoLimit<double> CoastAtEndLength { get; set; } = new(EditionLevel.Professional, 0.2, 0, 1000d);
		public ValueInfoLimit<double> WipeNozzleLength { get; set; } = new(EditionLevel.Professional, 4, 0, 20);
		public ValueInfoLimit<int> ExtrusionSpeedP { get; set; } = new(EditionLevel.Professional, 6, 1, 1000);
		/// <summary>
		/// Extra lengths may be negative, ranging symmetrically from -1000 to 1000 around a default
		/// of 0.
		/// </summary>
		public ValueInfoLimit<double> ExtraLengthP { get; set; } = new(EditionLevel.Professional, 0, -1000d, 1000d);
		public ValueInfoLimit<double> ExtraLengthPOnToolChange { get; set; } = new(EditionLevel.Professional, 0, -1000d, 1000d);
		public ValueInfoLimit<double> ZHopP { get; set; } = new(EditionLevel.Professional, 0.5, 0d, 100d);
		public ValueInfo<bool> EnablePrintCooling { get; set; } = new(EditionLevel.Experimental, true);
		public ValueInfoLimit<double> FirstLayersFanHeight { get; set; } = new(EditionLevel.Experimental, 0.5, 0, 1000000d);
		public ValueInfoLimit<int> FirstLayersFanSpeed { get; set; } = new(EditionLevel.Experimental, 25, 0, 100);
		public ValueInfoLimit<int> RegularFanSpeed { get; set; } = new(EditionLevel.Experimental, 50, 0, 100);
		/// <summary>
		/// Fan speeds are bounded 0 to 100; the defaults rise from 25 for the first layers, through
		/// 50 for regular layers, to 100 for the maximum.
		/// </summary>
		public ValueInfoLimit<int> MaximumFanSpeed { get; set; } = new(EditionLevel.Experimental, 100, 0, 100);
		public ValueInfoLimit<int> LayerTimeForMaxCooling { get; set; } = new(EditionLevel.Experimental, 50, 0, 1000000);
		public ValueInfo<bool> EnableSlowDownAtShortPrintTimeLayer { get; set; } = new(EditionLevel.Experimental, true);
		public ValueInfoLimit<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; } = new(EditionLevel.Experimental, 10, 0, 1000d);
		public ValueInfoLimit<double> Density { get; set; } = new(EditionLevel.Experimental, 1.23, 0.1, 10.0);
		public ValueInfoLimit<double> CostPerSpool { get; set; } = new(EditionLevel.Experimental, 20, 0, 10000000);
		public ValueInfoLimit<double> SpoolWeight { get; set; } = new(EditionLevel.Experimental, 1000, 1, 20000);
		public ValueInfo<string> Description { get; set; } = new(EditionLevel.MultiMaterial, "");
		public ValueInfoLimit<int> Version { get; set; } = new(EditionLevel.MultiMaterial, 1, 0, 214748364);
	}
}
