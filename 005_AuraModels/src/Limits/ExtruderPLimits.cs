/*
 * Holds defaults and bounds for an extruder whose default name is "FFF Extruder", with every entry
 * masked to edition P. Unlike ExtruderCLimits, every property here has a setter, so each wrapper
 * can be replaced.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.Limits;

public class ExtruderPLimits
{
	public ValueInfoLimit<double> RetractBeforeWipePercent { get; set; } = new ValueInfoLimit<double>(Edition.P, 100.0, 0.0, 100.0);

	public ValueInfo<string> Name { get; set; } = new ValueInfo<string>(Edition.P, "FFF Extruder");

	public ValueInfoLimit<double> OffsetX { get; set; } = new ValueInfoLimit<double>(Edition.P, 0.0, -1000.0, 1000.0);

	public ValueInfoLimit<double> OffsetY { get; set; } = new ValueInfoLimit<double>(Edition.P, 0.0, -1000.0, 1000.0);

	public ValueInfoLimit<double> OffsetZ { get; set; } = new ValueInfoLimit<double>(Edition.P, 0.0, -1000.0, 1000.0);

	/// <summary>
	/// Allows 0.1 to 4.0, the same upper bound as the CFC extruder's NozzleCDiameter.
	/// </summary>
	public ValueInfoLimit<double> NozzleDiameter { get; set; } = new ValueInfoLimit<double>(Edition.P, 0.4, 0.1, 4.0);

	public ValueInfoLimit<double> HeatupSpeed { get; set; } = new ValueInfoLimit<double>(Edition.P, 0.8, 0.1, 100.0);

	public ValueInfo<bool> HasFan { get; set; } = new ValueInfo<bool>(Edition.P, true);

	public ValueInfoLimit<int> FanIndex { get; set; } = new ValueInfoLimit<int>(Edition.P, 0, 0, 255);
}
