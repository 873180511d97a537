using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.LM.Enums;
using Newtonsoft.Json;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Settings.Profile {
	public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings {
        //#############################################################################################################
        /// <summary>
        /// Toggles the top interface layers for the ITS (interrupted tree structure) roof.
        /// </summary>
        [DataName("HybridSupportGenerateTopInterface")]
        [DataNameOver("HybridSupportGenerateTopInterfaceOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridSupportGenerateTopInterface { get { return botd; } protected set { botd = value; } }
        //#############################################################################################################
        /// <summary>
        /// How many layers to use for the top interface affects ONLY the hybrid tree supports (lattice-meshes).
        /// </summary>
        [DataName("HybridSupportTopInterfaceLayerCount")]
        [DataNameOver("HybridSupportTopInterfaceLayerCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(3)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> HybridSupportTopInterfaceLayerCount { get { return bote; } protected set { bote = value; } }
        //#############################################################################################################
        /// <summary>
        /// Toggles the bottom interface layers for the ITS (interrupted tree structure) roof.
        /// </summary>
        [DataName("HybridSupportGenerateBottomInterface")]
        [DataNameOver("HybridSupportGenerateBottomInterfaceOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridSupportGenerateBottomInterface { get { return botf; } protected set { botf = value; } }
        //#############################################################################################################
        /// <summary>
        /// How many layers to use for the bottom interface affects ONLY the hybrid tree supports (lattice-meshes).
        /// </summary>
        [DataName("HybridSupportBottomInterfaceLayerCount")]
        [DataNameOver("HybridSupportBottomInterfaceLayerCountOver")]
        [Default(2)]
        [MinValue(-1)]
        [MaxValue(3)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> HybridSupportBottomInterfaceLayerCount { get { return botg; } protected set { botg = value; } }
        //#############################################################################################################
        /// <summary>
        /// The distance between branches if use the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBranchDistance")]
        [DataNameOver("HybridTreeSupportBranchDistanceOver")]
        [Default(5d)]
        [MinValue(1d)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBranchDistance { get { return both; } protected set { both = value; } }
        //#############################################################################################################
        /// <summary>
        /// The start diameter of the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBranchDiameter")]
        [DataNameOver("HybridTreeSupportBranchDiameterOver")]
        [Default(2d)]
        [MinValue(1d)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBranchDiameter { get { return boti; } protected set { boti = value; } }
        //#############################################################################################################
        /// <summary>
        /// The angle of the branches if use the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBranchAngle")]
        [DataNameOver("HybridTreeSupportBranchAngleOver")]
        [Default(45d)]
        [MinValue(0d)]
        [MaxValue(60d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBranchAngle { get { return SupportGenerationDistanceMin; } protected set { SupportGenerationDistanceMin = value; } }
        //#############################################################################################################
        /// <summary>
        /// The angle increasing of the diameter for the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBranchDiameterAngle")]
        [DataNameOver("HybridTreeSupportBranchDiameterAngleOver")]
        [Default(5d)]
        [MinValue(0d)]
        [MaxValue(15d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBranchDiameterAngle { get { return botk; } protected set { botk = value; } }
        //#############################################################################################################
        /// <summary>
        /// The type of body infill pattern for the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBodyInfillType")]
        [DataNameOver("HybridTreeSupportBodyInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.TreeSupportBodyInfillType.HOLLOW)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<TreeSupportBodyInfillType>))]
        public ValueSimple<TreeSupportBodyInfillType> HybridTreeSupportBodyInfillType { get { return botl; } protected set { botl = value; } }
        //#############################################################################################################
        /// <summary>
        /// The infill density of the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBodyFillDensity")]
        [DataNameOver("HybridTreeSupportBodyFillDensityOver")]
        [Default(15)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> HybridTreeSupportBodyFillDensity { get { return botm; } protected set { botm = value; } }
        //#############################################################################################################
        /// <summary>
        /// Initial infill pattern angle of the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBodyFillAngle")]
        [DataNameOver("HybridTreeSupportBodyFillAngleOver")]
        [Default(45d)]
        [MinValue(0d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBodyFillAngle { get { return botn; } protected set { botn = value; } }
        //#############################################################################################################
        /// <summary>
        /// Step increase infill pattern angle by layers of the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportBodyFillAngleStep")]
        [DataNameOver("HybridTreeSupportBodyFillAngleStepOver")]
        [Default(90d)]
        [MinValue(-360d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBodyFillAngleStep { get { return boto; } protected set { boto = value; } }
        //#############################################################################################################
        /// <summary>
        /// Number of wall layers for tree supports.
        /// </summary>
        [DataName("HybridTreeSupportWallCount")]
        [DataNameOver("HybridTreeSupportWallCountOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(2)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> HybridTreeSupportWallCount { get { return botp; } protected set { botp = value; } }
        //#############################################################################################################
        /// <summary>
        /// The type of body infill pattern for the Hybrid (Classic) Supports.
        /// </summary>
        [DataName("HybridClassicSupportBodyInfillType")]
        [DataNameOver("HybridClassicSupportBodyInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.ClassicSupportBodyInfillType.LINE)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<ClassicSupportBodyInfillType>))]
        public ValueSimple<ClassicSupportBodyInfillType> HybridClassicSupportBodyInfillType { get { return ClassicSupportBodyInfillPatternAlt; } protected set { ClassicSupportBodyInfillPatternAlt = value; } }
        //#############################################################################################################
        /// <summary>
        /// The distance between the centers of the base pattern lines used in the internal support body.
        /// </summary>
        [DataName("HybridClassicSupportBasePatternSpacing")]
        [DataNameOver("HybridClassicSupportBasePatternSpacingOver")]
        [Default(2.5)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridClassicSupportBasePatternSpacing { get { return botr; } protected set { botr = value; } }
		//#############################################################################################################
		/// <summary>
		/// Angle of base lines of support structure layers pattern.
		/// </summary>
		[DataName("HybridClassicSupportBaseFillAngle")]
        [DataNameOver("HybridClassicSupportBaseFillAngleOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(359d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridClassicSupportBaseFillAngle { get { return bots; } protected set { bots = value; } }
        //#############################################################################################################
        /// <summary>
        /// Number of wall layers for the Hybrid (Classic) Support.
        /// </summary>
        [DataName("HybridClassicSupportWallCount")]
        [DataNameOver("HybridClassicSupportWallCountOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(2)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> HybridClassicSupportWallCount { get { return bott; } protected set { bott = value; } }
        //#############################################################################################################
        /// <summary>
        /// Interfaces occur when the prints are made over the support structure in the area outside the print’s downward projection.
        /// Sets the type of body infill pattern for the interface layers in the structure.
        /// </summary>
        [DataName("HybridTreeInterfaceSupportInfillType")]
        [DataNameOver("HybridTreeInterfaceSupportInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType.ZIGZAG)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<TreeInterfaceSupportInfillType>))]
        public ValueSimple<TreeInterfaceSupportInfillType> HybridTreeInterfaceSupportInfillType { get { return botu; } protected set { botu = value; } }
        //#############################################################################################################
        /// <summary>
        /// Angle of interface lines of support structure layers pattern.
        /// </summary>
        [DataName("HybridTreeSupportInterfaceFillAngle")]
        [DataNameOver("HybridTreeSupportInterfaceFillAngleOver")]
        [Default(45d)]
        [MinValue(0d)]
        [MaxValue(359d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportInterfaceFillAngle { get { return botv; } protected set { botv = value; } }
        //#############################################################################################################
        /// <summary>
        /// Step increase infill pattern angle by layers of the tree supports.
        /// </summary>
        [DataName("HybridTreeSupportInterfaceFillAngleStep")]
        [DataNameOver("HybridTreeSupportInterfaceFillAngleStepOver")]
        [Default(90d)]
        [MinValue(-360d)]
        [MaxValue(360d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportInterfaceFillAngleStep { get { return botw; } protected set { botw = value; } }
        //#############################################################################################################
        /// <summary>
        /// The distance between the centers of the lines of the upper interface layers of the structure.
        /// </summary>
        [DataName("HybridTreeSupportTopInterfaceSpacing")]
        [DataNameOver("HybridTreeSupportTopInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportTopInterfaceSpacing { get { return botx; } protected set { botx = value; } }
        //#############################################################################################################
        /// <summary>
        /// The distance between the centers of the lines of the lower interface layers of the structure.
        /// </summary>
        [DataName("HybridTreeSupportBottomInterfaceSpacing")]
        [DataNameOver("HybridTreeSupportBottomInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBottomInterfaceSpacing { get { return boty; } protected set { boty = value; } }
		//#############################################################################################################
		/// <summary>
		/// The type of body infill pattern for the interface layers in the Classic supports.
		/// </summary>
		[DataName("HybridClassicInterfaceSupportInfillType")]
        [DataNameOver("HybridClassicInterfaceSupportInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.ClassicInterfaceSupportInfillType.CROSS_LINE)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<ClassicInterfaceSupportInfillType>))]
        public ValueSimple<ClassicInterfaceSupportInfillType> HybridClassicInterfaceSupportInfillType { get { return ClassicInterfaceInfillPatternAlt; } protected set { ClassicInterfaceInfillPatternAlt = value; } }
        //#############################################################################################################
        /// <summary>
        /// The distance between the centers of the lines of the upper interface layers of the structure.
        /// </summary>
        [DataName("HybridClassicSupportTopInterfaceSpacing")]
        [DataNameOver("HybridClassicSupportTopInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridClassicSupportTopInterfaceSpacing { get { return boua; } protected set { boua = value; } }
        //#############################################################################################################
        /// <summary>
        /// The distance between the centers of the lines of the lower interface layers of the structure.
        /// </summary>
        [DataName("HybridClassicSupportBottomInterfaceSpacing")]
        [DataNameOver("HybridClassicSupportBottomInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridClassicSupportBottomInterfaceSpacing { get { return boub; } protected set { boub = value; } }
        //#############################################################################################################
        /// <summary>
        /// Automatically builds an edge on the surface of the support to prevent it from lifting from the surface of the construction print. ONLY FOR HYBRID (Tree) SUPPORT.
        /// </summary>
        [DataName("HybridTreeSupportAutoBrim")]
        [DataNameOver("HybridTreeSupportAutoBrimOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridTreeSupportAutoBrim { get { return bouc; } protected set { bouc = value; } }
        /// <summary>
        /// Automatically builds an edge on the surface of the support to prevent it from lifting from the surface of the construction print. ONLY FOR HYBRID (Classic) SUPPORT.
        /// </summary>
        [DataName("HybridClassicSupportAutoBrim")]
        [DataNameOver("HybridClassicSupportAutoBrimOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> HybridClassicSupportAutoBrim { get { return boud; } protected set { boud = value; } }
		//#############################################################################################################
		/// <summary>
		/// Horizontal distance from part outline to first brim line.
		/// </summary>
		[DataName("HybridTreeSupportBrimWidth")]
        [DataNameOver("HybridTreeSupportBrimWidthOver")]
        [Default(3d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> HybridTreeSupportBrimWidth { get { return boue; } protected set { boue = value; } }
		//#############################################################################################################
	}
}
