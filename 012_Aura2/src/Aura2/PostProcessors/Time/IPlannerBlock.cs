/*
 * Lets the time planner read one block's XYZ move deltas, its plastic and fiber volume deltas, and
 * its speed.
 */
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.PostProcessors.Blocks;

namespace Aura2.PostProcessors.Time
{
    public interface IPlannerBlock
    {
        (double deltaX, double deltaY, double deltaZ) GetMoveDelta();
        (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta();
        double GetSpeed();
    }
}
