/*
 * Pairs a feeder index with its feeder type; both are fixed at construction.
 */
using System;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Settings.PrintSettings;

public class FeederData
{
    public FeederData(int index, FeederType feederType)
    {
        Index = index;
        Type = feederType;
    }

    public FeederType Type { get; }

    public int Index { get; }
}
