namespace Aura2.SettingsDB.Models;

public interface ISEMModel
{
}
