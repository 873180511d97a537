namespace Aura2.SettingsDB.Settings.PrintSettings;

public interface ISEMPPComposite : ISEMPP
{
    CompositeSettings Composite { get; }
    IExtruder Extruder { get; }
    ExtruderCSettings ExtruderC { get; }
    Aura2.SettingsDB.Models.ISEMModel EM { get; }
    CompositeSettings Material => Composite;
}
