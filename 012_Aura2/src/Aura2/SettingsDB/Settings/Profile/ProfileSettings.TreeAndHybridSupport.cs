using Aura2.SettingsDB.Attributes;
using Aura2.LM.Enums;
using Newtonsoft.Json;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        // Tree support bottom Z distance
        [DataName("TreeSupportBottomZDistance")]
        [DataNameOver("TreeSupportBottomZDistanceOver")]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportBottomZDistance { get => bosa; protected set => bosa = value; }

        // Support expansion
        [DataName("TreeSupportExpansion")]
        [DataNameOver("TreeSupportExpansionOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportExpansion { get => bosb; protected set => bosb = value; }

        // Use independent layer height
        [DataName("TreeSupportUseIndependentLayerHeight")]
        [DataNameOver("TreeSupportUseIndependentLayerHeightOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> TreeSupportUseIndependentLayerHeight { get => bosc; protected set => bosc = value; }

        // Tree Support Min Layer Height
        [DataName("TreeSupportMinLayerHeight")]
        [DataNameOver("TreeSupportMinLayerHeightOver")]
        [Default(0.08)]
        [MinValue(0.01)]
        [MaxValue(2.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportMinLayerHeight { get => bosd; protected set => bosd = value; }

        // Tree Support Max Layer Height
        [DataName("TreeSupportMaxLayerHeight")]
        [DataNameOver("TreeSupportMaxLayerHeightOver")]
        [Default(0.28)]
        [MinValue(0.01)]
        [MaxValue(2.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportMaxLayerHeight { get => bose; protected set => bose = value; }

        // Interface Support Fill Angle
        [DataName("InterfaceSupportFillAngle")]
        [DataNameOver("InterfaceSupportFillAngleOver")]
        [Default(45.0)]
        [MinValue(0.0)]
        [MaxValue(359.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InterfaceSupportFillAngle { get => bosf; protected set => bosf = value; }

        // Interface Support Fill Step
        [DataName("InterfaceSupportFillAngleStep")]
        [DataNameOver("InterfaceSupportFillAngleStepOver")]
        [Default(90.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InterfaceSupportFillAngleStep { get => bosg; protected set => bosg = value; }

        // Tree Support Body Infill Type
        [DataName("TreeSupportBodyInfillType")]
        [DataNameOver("TreeSupportBodyInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.TreeSupportBodyInfillType.HOLLOW)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<Aura2.Aura.Models.Enums.TreeSupportBodyInfillType>))]
        public ValueSimple<Aura2.Aura.Models.Enums.TreeSupportBodyInfillType> TreeSupportBodyInfillType { get => bosh; protected set => bosh = value; }

        // Hybrid Support Normal Fill Type
        [DataName("TreeSupportHybridNormalFillType")]
        [DataNameOver("TreeSupportHybridNormalFillTypeOver")]
        [Default(TreeSupportHybridNormalInfillType.LINE)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<TreeSupportHybridNormalInfillType>))]
        public ValueSimple<TreeSupportHybridNormalInfillType> TreeSupportHybridNormalFillType { get => bosi; protected set => bosi = value; }

        // Tree Support Body Density
        [DataName("TreeSupportBodyFillDensity")]
        [DataNameOver("TreeSupportBodyFillDensityOver")]
        [Default(15)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> TreeSupportBodyFillDensity { get => TreeSupportHybridLayerCount; protected set => TreeSupportHybridLayerCount = value; }

        // Tree Support Body Fill Angle
        [DataName("TreeSupportBodyFillAngle")]
        [DataNameOver("TreeSupportBodyFillAngleOver")]
        [Default(45.0)]
        [MinValue(0.0)]
        [MaxValue(360.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportBodyFillAngle { get => bosk; protected set => bosk = value; }

        // Tree Support Body Fill Step
        [DataName("TreeSupportBodyFillAngleStep")]
        [DataNameOver("TreeSupportBodyFillAngleStepOver")]
        [Default(90.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportBodyFillAngleStep { get => bosl; protected set => bosl = value; }

        // Tree Support Wall Count
        [DataName("TreeSupportWallCount")]
        [DataNameOver("TreeSupportWallCountOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(2)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> TreeSupportWallCount { get => bosm; protected set => bosm = value; }

        // Tree Support Mode
        [DataName("TreeSupportMode")]
        [DataNameOver("TreeSupportModeOver")]
        [Default(Aura2.Aura.Models.Enums.TreeSupportGenerationMode.HYBRID)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<TreeSupportGenerationMode>))]
        public ValueSimple<TreeSupportGenerationMode> TreeSupportMode { get => bosn; protected set => bosn = value; }

        // Classic Support Mode
        [DataName("ClassicSupportMode")]
        [DataNameOver("ClassicSupportModeOver")]
        [Default(Aura2.Aura.Models.Enums.ClassicSupportGenerationMode.HYBRID)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ValueSimpleJsonConverter<ClassicSupportGenerationMode>))]
        public ValueSimple<ClassicSupportGenerationMode> ClassicSupportMode { get => boso; protected set => boso = value; }

        // Critical Regions Only
        [DataName("TreeSupportCriticalRegionsOnly")]
        [DataNameOver("TreeSupportCriticalRegionsOnlyOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> TreeSupportCriticalRegionsOnly { get => bosp; protected set => bosp = value; }

        // Remove Small Overhangs
        [DataName("TreeSupportRemoveSmallOverhangs")]
        [DataNameOver("TreeSupportRemoveSmallOverhangsOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> TreeSupportRemoveSmallOverhangs { get => bosq; protected set => bosq = value; }

        // Hybrid Support Mode
        [DataName("HybridSupportMode")]
        [DataNameOver("HybridSupportModeOver")]
        [Default(Aura2.Aura.Models.Enums.TreeSupportGenerationMode.HYBRID)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<TreeSupportGenerationMode>))]
        public ValueSimple<TreeSupportGenerationMode> HybridSupportMode { get => bosr; protected set => bosr = value; }

        // Support on Build Plate Only
        [DataName("HybridSupportOnBuildPlateOnly")]
        [DataNameOver("HybridSupportOnBuildPlateOnlyOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridSupportOnBuildPlateOnly { get => boss; protected set => boss = value; }

        // Hybrid Support Angle Threshold
        [DataName("HybridSupportThresholdAngleDegree")]
        [DataNameOver("HybridSupportThresholdAngleDegreeOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(90)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> HybridSupportThresholdAngleDegree { get => bost; protected set => bost = value; }

        // Hybrid Support Critical Regions Only
        [DataName("HybridSupportCriticalRegionsOnly")]
        [DataNameOver("HybridSupportCriticalRegionsOnlyOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridSupportCriticalRegionsOnly { get => bosu; protected set => bosu = value; }

        // Hybrid Support Remove Small Overhangs
        [DataName("HybridSupportRemoveSmallOverhangs")]
        [DataNameOver("HybridSupportRemoveSmallOverhangsOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridSupportRemoveSmallOverhangs { get => bosv; protected set => bosv = value; }

        // Hybrid Support Expansion
        [DataName("HybridSupportExpansion")]
        [DataNameOver("HybridSupportExpansionOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridSupportExpansion { get => bosw; protected set => bosw = value; }

        // Hybrid Support XY Distance
        [DataName("HybridSupportXYDistance")]
        [DataNameOver("HybridSupportXYDistanceOver")]
        [Default(0.4)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridSupportXYDistance { get => SupportGenerationSpeedMax; protected set => SupportGenerationSpeedMax = value; }

        // Hybrid Support Top Z Distance
        [DataName("HybridSupportTopZDistance")]
        [DataNameOver("HybridSupportTopZDistanceOver")]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridSupportTopZDistance { get => bosy; protected set => bosy = value; }

        // Hybrid Support Bottom Z Distance
        [DataName("HybridSupportBottomZDistance")]
        [DataNameOver("HybridSupportBottomZDistanceOver")]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridSupportBottomZDistance { get => SupportGenerationFlowMax; protected set => SupportGenerationFlowMax = value; }

        // Hybrid Support Use Independent Layer Height
        [DataName("HybridSupportUseIndependentLayerHeight")]
        [DataNameOver("HybridSupportUseIndependentLayerHeightOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridSupportUseIndependentLayerHeight { get => bota; protected set => bota = value; }

        // Hybrid Support Min Layer Height
        [DataName("HybridSupportMinLayerHeight")]
        [DataNameOver("HybridSupportMinLayerHeightOver")]
        [Default(0.08)]
        [MinValue(0.01)]
        [MaxValue(2.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridSupportMinLayerHeight { get => botb; protected set => botb = value; }

        // Hybrid Support Max Layer Height
        [DataName("HybridSupportMaxLayerHeight")]
        [DataNameOver("HybridSupportMaxLayerHeightOver")]
        [Default(0.28)]
        [MinValue(0.01)]
        [MaxValue(2.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridSupportMaxLayerHeight { get => botc; protected set => botc = value; }
    }
}
