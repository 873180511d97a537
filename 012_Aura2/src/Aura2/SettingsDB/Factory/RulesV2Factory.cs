namespace Aura2.SettingsDB.Factory;

using Aura2.SettingsDB.Settings;

/// <summary>
/// Sets up and migrates the rule arrays that settings carry. No settings class in this
/// repository declares a rule array, so there is nothing to set up or migrate.
/// </summary>
public static class RulesV2Factory
{
    public static void InitializeRuleArray(BaseSettings settings)
    {
    }

    public static void MigrateRuleArray(BaseSettings settings)
    {
    }
}
