/*
 * A value snapshot of the two bridge settings that is copied on assignment; the readonly getters
 * avoid defensive copies when a readonly instance is read.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Settings.Entities.Bridge;

[ExcludeFromCodeCoverage]
public struct BridgeSettingsMemento
{
	private int speed;

	private int bridgeFanSpeedPercent;

	public int Speed
	{
		readonly get
		{
			return speed;
		}
		set
		{
			speed = value;
		}
	}

	public int BridgeFanSpeedPercent
	{
		readonly get
		{
			return bridgeFanSpeedPercent;
		}
		set
		{
			bridgeFanSpeedPercent = value;
		}
	}
}
