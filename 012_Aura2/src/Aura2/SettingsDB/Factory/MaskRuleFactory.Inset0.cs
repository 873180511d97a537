using Aura2.Settings.Memento;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.Factory
{
    /// <summary>
    /// The outer wall defaults and limits the outer plastic wall memento keeps its values within:
    /// those the profile declares for Inset0EWCoeff, Inset0ExtrusionMultP, Inset0Speed,
    /// OuterContourExpansion and HolesExpansion.
    /// </summary>
    public partial class MaskRuleFactory
    {
        public static Inset0Defaults DefaultSettings { get; } = new();
        public static Inset0Rules PrintRules { get; } = new();

        public sealed class Inset0Defaults
        {
            public double EWCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.Inset0EWCoeff));
            public double ExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.Inset0ExtrusionMultP));
            public int Speed => DeclaredSetting.Default<int>(nameof(ProfileSettings.Inset0Speed));
            public double OuterContourExpansion => DeclaredSetting.Default<double>(nameof(ProfileSettings.OuterContourExpansion));
            public double HolesExpansion => DeclaredSetting.Default<double>(nameof(ProfileSettings.HolesExpansion));
        }

        public sealed class Inset0Rules
        {
            public Limit<double> EWCoeff => Limit<double>.Of(nameof(ProfileSettings.Inset0EWCoeff));
            public Limit<double> ExtrusionMultiplierP => Limit<double>.Of(nameof(ProfileSettings.Inset0ExtrusionMultP));
            public Limit<int> Speed => Limit<int>.Of(nameof(ProfileSettings.Inset0Speed));
            public Limit<double> OuterContourExpansion => Limit<double>.Of(nameof(ProfileSettings.OuterContourExpansion));
            public Limit<double> HolesExpansion => Limit<double>.Of(nameof(ProfileSettings.HolesExpansion));
        }

        public sealed record Limit<T>(T Min, T Max)
        {
            public static Limit<T> Of(string property) =>
                new(DeclaredSetting.Min<T>(property), DeclaredSetting.Max<T>(property));
        }
    }
}
