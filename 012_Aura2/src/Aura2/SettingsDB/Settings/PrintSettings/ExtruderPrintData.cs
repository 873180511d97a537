/*
 * Holds the slot index and name of the extruder used for one printed entity.
 */
using System;

namespace Aura2.SettingsDB.Settings.PrintSettings;

public class ExtruderPrintData
{
    public ExtruderPrintData(int index, string name)
    {
        Index = index;
        Name = name;
    }

    public int Index { get; }
    
    public string Name { get; }
}
