/*
 * Tracks one fan by its index, with a power percent that starts at 0 and is stored as given.
 */
using System;

namespace Aura2.SettingsDB.Settings.PrintSettings;

public class FanData
{
    public FanData(int index)
    {
        Index = index;
    }

    public int Index { get; }
    
    public int PowerPercent { get; private set; }

    public void UpdateFanPercent(int percent)
    {
        PowerPercent = percent;
    }
}
