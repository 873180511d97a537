using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.Settings.Memento;

/// <summary>
/// Fiber printing memento defaults and limits: those the profile declares for its Fiber...
/// settings (the plastic extrusion multiplier as PlasticExtrusionCompensationRatio, the plastic
/// coefficient after a cut as FiberAfterCutExtrusionMultP).
/// </summary>
public static class DefaultsSettingsMemento
{
    public static class Fiber
    {
        public static bool DoZHopAfterCut => DeclaredSetting.Default<bool>(nameof(ProfileSettings.FiberDoZHopAfterCut));
        public static double ExtrusionMultiplierP => DeclaredSetting.Default<double>(nameof(ProfileSettings.PlasticExtrusionCompensationRatio));
        public static double ExtrusionMultiplierPMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.PlasticExtrusionCompensationRatio));
        public static double ExtrusionMultiplierPMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.PlasticExtrusionCompensationRatio));
        public static FiberPrintOrder FiberPrintOrder => DeclaredSetting.Default<FiberPrintOrder>(nameof(ProfileSettings.FiberPrintOrder));
        public static int FinishMaxSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberFinishMaxSpeed));
        public static int FinishMaxSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberFinishMaxSpeed));
        public static int FinishMaxSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberFinishMaxSpeed));
        public static int FinishMinLimitSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberFinishMinLimitSpeed));
        public static int FinishMinLimitSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberFinishMinLimitSpeed));
        public static int FinishMinLimitSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberFinishMinLimitSpeed));
        public static int FinishMinSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberFinishMinSpeed));
        public static int FinishMinSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberFinishMinSpeed));
        public static int FinishMinSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberFinishMinSpeed));
        public static double MaxArcSegmentLength => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberMaxArcSegmentLength));
        public static double MaxArcSegmentLengthMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberMaxArcSegmentLength));
        public static double MaxArcSegmentLengthMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberMaxArcSegmentLength));
        public static double MinRadius => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberMinRadius));
        public static double MinRadiusMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberMinRadius));
        public static double MinRadiusMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberMinRadius));
        public static int NormalMaxSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberNormalMaxSpeed));
        public static int NormalMaxSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberNormalMaxSpeed));
        public static int NormalMaxSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberNormalMaxSpeed));
        public static int NormalMinLimitSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberNormalMinLimitSpeed));
        public static int NormalMinLimitSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberNormalMinLimitSpeed));
        public static int NormalMinLimitSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberNormalMinLimitSpeed));
        public static int NormalMinSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberNormalMinSpeed));
        public static int NormalMinSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberNormalMinSpeed));
        public static int NormalMinSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberNormalMinSpeed));
        public static double PlasticAfterCutCoeff => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberAfterCutExtrusionMultP));
        public static double PlasticAfterCutCoeffMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberAfterCutExtrusionMultP));
        public static double PlasticAfterCutCoeffMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberAfterCutExtrusionMultP));
        public static double SlowLength => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberSlowLength));
        public static double SlowLengthMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberSlowLength));
        public static double SlowLengthMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberSlowLength));
        public static double StartLength => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberStartLength));
        public static double StartLengthMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberStartLength));
        public static double StartLengthMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberStartLength));
        public static int StartMaxSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberStartMaxSpeed));
        public static int StartMaxSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberStartMaxSpeed));
        public static int StartMaxSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberStartMaxSpeed));
        public static int StartMinLimitSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberStartMinLimitSpeed));
        public static int StartMinLimitSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberStartMinLimitSpeed));
        public static int StartMinLimitSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberStartMinLimitSpeed));
        public static int StartMinSpeed => DeclaredSetting.Default<int>(nameof(ProfileSettings.FiberStartMinSpeed));
        public static int StartMinSpeedMax => DeclaredSetting.Max<int>(nameof(ProfileSettings.FiberStartMinSpeed));
        public static int StartMinSpeedMin => DeclaredSetting.Min<int>(nameof(ProfileSettings.FiberStartMinSpeed));
        public static double TensionLength => DeclaredSetting.Default<double>(nameof(ProfileSettings.FiberTensionLength));
        public static double TensionLengthMax => DeclaredSetting.Max<double>(nameof(ProfileSettings.FiberTensionLength));
        public static double TensionLengthMin => DeclaredSetting.Min<double>(nameof(ProfileSettings.FiberTensionLength));
    }
}
