using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.Settings.Memento;

/// <summary>
/// Solid plastic infill memento defaults and limits: those the profile declares for its
/// InfillPSolid... settings (the extension into the perimeters is its
/// InfillExtendIntoPerimeterRatioPlasticSolid, the thin solid flag its only solid infill flag,
/// InfillPSolidDoThinLayersOnTop). Both tolerances are the mementos' change tolerance (Presets).
/// </summary>
public static class PostprocConstants
{
    public static double Epsilon => Presets.Epsilon;
    public static double EpsilonAngle => Presets.Epsilon;

    public static double DefaultEWCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPSolidEWCoeff));
    public static double LowerLimitEWCoeff => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPSolidEWCoeff));
    public static double UpperLimitEWCoeff => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPSolidEWCoeff));

    public static double DefaultExtrusionMultiplier => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPSolidExtrusionMultP));
    public static double LowerLimitExtrusionMultiplier => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPSolidExtrusionMultP));
    public static double UpperLimitExtrusionMultiplier => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPSolidExtrusionMultP));

    public static int DefaultInfillSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.InfillPSolidSpeed));
    public static int LowerLimitInfillSpeed => DeclaredSetting.Min<int>(nameof(ProfileSettings.InfillPSolidSpeed));
    public static int UpperLimitInfillSpeed => DeclaredSetting.Max<int>(nameof(ProfileSettings.InfillPSolidSpeed));

    public static double DefaultExtendIntoPerimeter => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillExtendIntoPerimeterRatioPlasticSolid));
    public static double LowerLimitExtendIntoPerimeter => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillExtendIntoPerimeterRatioPlasticSolid));
    public static double UpperLimitExtendIntoPerimeter => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillExtendIntoPerimeterRatioPlasticSolid));

    public static double DefaultStartingAngle => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPSolidFillAngle));
    public static double LowerLimitStartingAngle => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPSolidFillAngle));
    public static double UpperLimitStartingAngle => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPSolidFillAngle));

    public static double DefaultStartingAngleStep => DeclaredSetting.Default<double>(nameof(ProfileSettings.InfillPSolidFillAngleStep));
    public static double LowerLimitAngleStep => DeclaredSetting.Min<double>(nameof(ProfileSettings.InfillPSolidFillAngleStep));
    public static double UpperLimitAngleStep => DeclaredSetting.Max<double>(nameof(ProfileSettings.InfillPSolidFillAngleStep));

    public static bool DefaultThinSolidOnEdges => DeclaredSetting.Default<bool>(nameof(ProfileSettings.InfillPSolidDoThinLayersOnTop));
}
