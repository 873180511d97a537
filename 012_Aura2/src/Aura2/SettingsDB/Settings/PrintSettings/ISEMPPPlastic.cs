namespace Aura2.SettingsDB.Settings.PrintSettings;

public interface ISEMPPPlastic : ISEMPP
{
    IExtruder Extruder { get; }
    PlasticSettings Plastic { get; }
    Aura2.SettingsDB.Models.ISEMModel EM { get; }
}
