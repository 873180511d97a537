/*
 * Holds defaults and bounds for an extruder whose default name is "CFC Extruder", using the same
 * ValueInfo and ValueInfoLimit wrappers as the other limits classes, with every entry masked to
 * edition P. Only RetractBeforeWipePercent has a setter, so the other wrappers stay fixed once the
 * object is built, although their contents may still change.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits;

public class ExtruderCLimits
{
	public ValueInfoLimit<double> RetractBeforeWipePercent { get; set; } = new ValueInfoLimit<double>(Edition.P, 100.0, 0.0, 100.0);

	public ValueInfo<string> Name { get; } = new ValueInfo<string>(Edition.P, "CFC Extruder");

	/// <summary>
	/// Offsets here span -10000 to 10000, ten times the range that ExtruderPLimits allows.
	/// </summary>
	public ValueInfoLimit<double> OffsetX { get; } = new ValueInfoLimit<double>(Edition.P, 0.0, -10000.0, 10000.0);

	public ValueInfoLimit<double> OffsetY { get; } = new ValueInfoLimit<double>(Edition.P, 0.0, -10000.0, 10000.0);

	public ValueInfoLimit<double> OffsetZ { get; } = new ValueInfoLimit<double>(Edition.P, 0.0, -10000.0, 10000.0);

	public ValueInfoLimit<double> CutDistance { get; } = new ValueInfoLimit<double>(Edition.P, 40.0, 1.0, 1000.0);

	public ValueInfoLimit<double> FiberRestartLength { get; } = new ValueInfoLimit<double>(Edition.P, 42.0, 0.0, 1000.0);

	public ValueInfoLimit<double> HeatupSpeed { get; } = new ValueInfoLimit<double>(Edition.P, 1.0, 0.1, 100.0);

	public ValueInfoLimit<int> FanIndex { get; } = new ValueInfoLimit<int>(Edition.P, 0, 0, 255);

	public ValueInfo<bool> HasFan { get; } = new ValueInfo<bool>(Edition.P, true);

	/// <summary>
	/// The default is a set of newline-separated G-code commands, and the last command also ends
	/// with a newline.
	/// </summary>
	public ValueInfo<string> CutCode { get; } = new ValueInfo<string>(Edition.P, "M400\nM280 P0 S160\nG4 P200\nM280 P0 S90\nM400\n");

	public ValueInfoLimit<double> NozzleContactRadius { get; } = new ValueInfoLimit<double>(Edition.P, 1.2, 0.0, 10.0);

	/// <summary>
	/// NozzleContactRadiusExtended starts with the same default and range as NozzleContactRadius.
	/// </summary>
	public ValueInfoLimit<double> NozzleContactRadiusExtended { get; } = new ValueInfoLimit<double>(Edition.P, 1.2, 0.0, 10.0);

	public ValueInfoLimit<double> NozzleCDiameter { get; } = new ValueInfoLimit<double>(Edition.P, 0.7, 0.0, 4.0);
}
