/*
 * Holds the bridge speed and fan percentage, which default to 10 and 100. CreateMemento copies
 * both values into a new BridgeSettingsMemento, and LoadMemento copies them back.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Settings.Entities.Bridge;

[ExcludeFromCodeCoverage]
public class BridgeSettings : IBridgeSettings
{
    public int Speed { get; set; }

    public int BridgeFanSpeedPercent { get; set; }

    [ExcludeFromCodeCoverage]
    public void SetDefault()
    {
        Speed = 10;
        BridgeFanSpeedPercent = 100;
    }

    public BridgeSettingsMemento CreateMemento()
    {
        BridgeSettingsMemento result = default(BridgeSettingsMemento);
        result.Speed = Speed;
        result.BridgeFanSpeedPercent = BridgeFanSpeedPercent;
        return result;
    }

    public void LoadMemento(BridgeSettingsMemento memento)
    {
        Speed = memento.Speed;
        BridgeFanSpeedPercent = memento.BridgeFanSpeedPercent;
    }
}
