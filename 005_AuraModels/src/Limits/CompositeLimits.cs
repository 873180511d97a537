/*
 * Holds per-setting metadata for a composite material that is described by fiber and plastic
 * settings. Each property wraps its setting in one of two types. A ValueInfo is built from an
 * edition mask and a default value. A ValueInfoLimit is built from an edition mask and three
 * numbers, and in every ValueInfoLimit here the first number lies between the other two, as in
 * FiberDiameter with 0.35 inside 0.1 to 2.0. Initializers run for each instance, so every
 * CompositeLimits object holds its own wrappers. Every property also has a setter, so a whole
 * wrapper can be swapped out.
 */
using Aura2.Aura.Models.Enums;
using Editions = Aura2.Aura.Models.Enums.Edition;

namespace Aura.Models.Limits;

public class CompositeLimits
{
	/// <summary>
	/// Inside this class the simple name Edition also refers to this property, so enum members are
	/// reached through the Editions alias instead of Edition.P.
	/// </summary>
	public ValueInfo<Edition> Edition { get; set; } = new ValueInfo<Edition>(Editions.P, Editions.P);

	/// <summary>
	/// Name, Version and Description are the only entries whose mask combines F, C and P; every
	/// other entry carries P alone.
	/// </summary>
	public ValueInfo<string> Name { get; set; } = new ValueInfo<string>(Editions.F | Editions.C | Editions.P, "Composite material");

	public ValueInfo<string> FiberName { get; set; } = new ValueInfo<string>(Editions.P, "Fiber name");

	public ValueInfo<string> FiberType { get; set; } = new ValueInfo<string>(Editions.P, "Carbon");

	public ValueInfo<string> FiberManufacturer { get; set; } = new ValueInfo<string>(Editions.P, "Belmeto");

	public ValueInfo<string> PlasticName { get; set; } = new ValueInfo<string>(Editions.P, "Plastic name");

	public ValueInfo<string> PlasticType { get; set; } = new ValueInfo<string>(Editions.P, "PLA");

	public ValueInfo<string> PlasticManufacturer { get; set; } = new ValueInfo<string>(Editions.P, "");

	public ValueInfo<string> Color { get; set; } = new ValueInfo<string>(Editions.P, "#FFFFFFFF");

	/// <summary>
	/// Diameters, lengths, heights, densities and costs are doubles, while temperatures, fan
	/// speeds, extrusion and retraction speeds, and Version are ints.
	/// </summary>
	public ValueInfoLimit<double> FiberDiameter { get; set; } = new ValueInfoLimit<double>(Editions.P, 0.35, 0.1, 2.0);

	public ValueInfoLimit<double> PlasticDiameter { get; set; } = new ValueInfoLimit<double>(Editions.P, 1.75, 0.1, 10.0);

	public ValueInfoLimit<double> ExtrusionMultiplierP { get; set; } = new ValueInfoLimit<double>(Editions.P, 1.0, 0.1, 10.0);

	public ValueInfoLimit<int> TemperaturePrint { get; set; } = new ValueInfoLimit<int>(Editions.P, 200, 50, 500);

	public ValueInfo<bool> EnablePreheat { get; set; } = new ValueInfo<bool>(Editions.P, false);

	public ValueInfoLimit<int> TemperaturePreheat { get; set; } = new ValueInfoLimit<int>(Editions.P, 180, 20, 500);

	public ValueInfoLimit<int> BedTemperature { get; set; } = new ValueInfoLimit<int>(Editions.P, 40, 20, 500);

	/// <summary>
	/// ChamberTemperature is the only temperature whose lower bound is 0; every other temperature
	/// here starts at 20 or 50.
	/// </summary>
	public ValueInfoLimit<int> ChamberTemperature { get; set; } = new ValueInfoLimit<int>(Editions.P, 25, 0, 500);

	public ValueInfoLimit<int> TemperatureWait { get; set; } = new ValueInfoLimit<int>(Editions.P, 150, 20, 500);

	public ValueInfoLimit<double> FirstLayersHeight { get; set; } = new ValueInfoLimit<double>(Editions.P, 0.5, 0.0, 10000.0);

	/// <summary>
	/// TemperatureOnFLs defaults 10 above TemperaturePrint (210 against 200), and both share the 50
	/// to 500 range, while BedTemperatureOnFLs repeats BedTemperature's numbers exactly.
	/// </summary>
	public ValueInfoLimit<int> TemperatureOnFLs { get; set; } = new ValueInfoLimit<int>(Editions.P, 210, 50, 500);

	public ValueInfoLimit<int> BedTemperatureOnFLs { get; set; } = new ValueInfoLimit<int>(Editions.P, 40, 20, 500);

	public ValueInfo<bool> EnablePrintCooling { get; set; } = new ValueInfo<bool>(Editions.P, false);

	/// <summary>
	/// Both fan speeds here share the 0 to 100 range.
	/// </summary>
	public ValueInfoLimit<int> RegularFanSpeed { get; set; } = new ValueInfoLimit<int>(Editions.P, 50, 0, 100);

	public ValueInfoLimit<double> FirstLayersFanHeight { get; set; } = new ValueInfoLimit<double>(Editions.P, 0.5, 0.0, 1000000.0);

	public ValueInfoLimit<int> FirstLayersFanSpeed { get; set; } = new ValueInfoLimit<int>(Editions.P, 25, 0, 100);

	public ValueInfoLimit<double> RetractionLengthOnTravel { get; set; } = new ValueInfoLimit<double>(Editions.P, 4.5, 0.0, 1000.0);

	public ValueInfoLimit<double> RetractionLengthOnToolChange { get; set; } = new ValueInfoLimit<double>(Editions.P, 15.0, 0.0, 1000.0);

	public ValueInfoLimit<int> ExtrusionSpeedP { get; set; } = new ValueInfoLimit<int>(Editions.P, 6, 1, 1000);

	/// <summary>
	/// ExtraLengthP and ExtraLengthPOnToolChange are the only entries in this class whose range
	/// goes below zero, spanning -1000 to 1000 around a default of 0.
	/// </summary>
	public ValueInfoLimit<double> ExtraLengthP { get; set; } = new ValueInfoLimit<double>(Editions.P, 0.0, -1000.0, 1000.0);

	public ValueInfoLimit<double> ExtraLengthPOnToolChange { get; set; } = new ValueInfoLimit<double>(Editions.P, 0.0, -1000.0, 1000.0);

	public ValueInfoLimit<int> RetractionSpeed { get; set; } = new ValueInfoLimit<int>(Editions.P, 10, 1, 1000);

	public ValueInfoLimit<int> ExtrusionSpeedF { get; set; } = new ValueInfoLimit<int>(Editions.P, 10, 1, 1000);

	public ValueInfoLimit<double> ZHopF { get; set; } = new ValueInfoLimit<double>(Editions.P, 0.5, 0.0, 100.0);

	public ValueInfoLimit<double> ZHopFPauseAdhesion { get; set; } = new ValueInfoLimit<double>(Editions.P, 1.0, 0.0, 1000.0);

	public ValueInfoLimit<double> FinishIroningDistance { get; set; } = new ValueInfoLimit<double>(Editions.P, 2.0, 0.0, 1000.0);

	public ValueInfoLimit<double> LinearDensity { get; set; } = new ValueInfoLimit<double>(Editions.P, 150.0, 1.0, 1000.0);

	/// <summary>
	/// Both cost entries accept 0 as their lower bound, unlike FiberSpoolLength and
	/// PlasticSpoolWeight, whose minimums are 0.1 and 1.
	/// </summary>
	public ValueInfoLimit<double> CostPerSpool { get; set; } = new ValueInfoLimit<double>(Editions.P, 140.0, 0.0, 10000000.0);

	public ValueInfoLimit<double> FiberSpoolLength { get; set; } = new ValueInfoLimit<double>(Editions.P, 1000.0, 0.1, 1.0E+07);

	public ValueInfoLimit<double> PrimingLineHeight { get; set; } = new ValueInfoLimit<double>(Editions.P, 0.175, 0.1, 2.0);

	public ValueInfoLimit<double> PlasticDensity { get; set; } = new ValueInfoLimit<double>(Editions.P, 1.23, 0.1, 10.0);

	public ValueInfoLimit<double> PlasticCostPerSpool { get; set; } = new ValueInfoLimit<double>(Editions.P, 20.0, 0.0, 10000000.0);

	public ValueInfoLimit<double> PlasticSpoolWeight { get; set; } = new ValueInfoLimit<double>(Editions.P, 1000.0, 1.0, 20000.0);

	public ValueInfoLimit<int> Version { get; set; } = new ValueInfoLimit<int>(Editions.F | Editions.C | Editions.P, 1, 0, 214748364);

	public ValueInfo<string> Description { get; set; } = new ValueInfo<string>(Editions.F | Editions.C | Editions.P, "");
}
