/*
 * Copies the overhang-perimeter switch, flow multiplier and print speed from the session's
 * overhang inset settings. It does this once, at construction, and no member here changes them
 * afterwards.
 */
using Aura2.Settings.Entities.Inset;
using Aura2.Settings.Memento;

namespace Aura2.Settings.Entities.Overhang;

public sealed class OverhangInsetSettings : IOverhangInsetSettings
{
    public bool GenerateOverhangPerimeters { get; private set; }
    public double PerimetersFlowMultiplier { get; private set; }
    public int PerimetersPrintSpeed { get; private set; }

    public OverhangInsetSettings(ISessionMemento session)
    {
        GenerateOverhangPerimeters =
            session.OverhangSupports
                .OverhangInset
                .UseOverhangDetection;
        
        PerimetersFlowMultiplier =
            session.OverhangSupports
                .OverhangInset
                .PerimetersFlowMultiplier;
        
        PerimetersPrintSpeed =
            session.OverhangSupports
                .OverhangInset
                .PerimetersPrintSpeed;
    }
}
