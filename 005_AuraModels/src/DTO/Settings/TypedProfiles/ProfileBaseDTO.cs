namespace Aura.Models.DTO.Settings.TypedProfiles
{
    using Aura2.Aura.Models.Enums;
    using Models.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Parent of profile DTO classes
    /// </summary>
    public abstract record ProfileBaseDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileBaseDTO"/> class.
        /// To create a copy of another object, use the constructor ProfileBaseDTO(ProfileBaseDTO original).
        /// </summary>
        protected ProfileBaseDTO()
        {
            // 80 lies inside the [Range(0, 100)] declared on WipeSpeedPercent, so a new profile
            // passes annotation validation for this field. The attribute is checked only when a
            // validator runs, not when the value is set.
            WipeSpeedPercent = 80;
            // A new profile uses the current print speed for wipe moves by default.
            // WipeSpeedPercentOver and UseCurrentPrintSpeedForWipeOver stay null, which means no
            // override.
            this.UseCurrentPrintSpeedForWipe = true;
            // Non-nullable strings start empty rather than null, so callers can read Name,
            // PrintMode, the G-code fields and Description without null checks. The nullable
            // "Over" strings are left null.
            this.Name = string.Empty;
            this.PrintMode = string.Empty;
            // A new profile is enabled unless a caller turns it off.
            ProfileEnable = true;
            // The array starts empty, not null. Code that enumerates the layers and fan speeds of
            // a new profile gets zero items rather than an exception.
            LayersAndFanSpeedsArray = [];
            StartGcode = string.Empty;
            EndGCode = string.Empty;
            Description = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileBaseDTO"/> class.<br/>
        /// For creating a copy of another object.
        /// </summary>
        /// <param name="original">original object</param>
        protected ProfileBaseDTO(ProfileBaseDTO original)
        {
            // The copy runs in the same order as the property declarations, group by group: wipe,
            // identity, general, layer ratios, classic, hybrid, organic tree. Keeping that order
            // makes a missed property easy to spot against the declarations and PrintMembers.
            this.WipeSpeedPercent = original.WipeSpeedPercent;
            this.WipeSpeedPercentOver = original.WipeSpeedPercentOver;
            this.UseCurrentPrintSpeedForWipe = original.UseCurrentPrintSpeedForWipe;
            this.UseCurrentPrintSpeedForWipeOver = original.UseCurrentPrintSpeedForWipeOver;
            // Key, Id and the owner ids are copied as they are. A copy therefore carries the same
            // database key and identity as its source. Clear them before saving a copy as a new
            // row.
            this.Key = original.Key;
            this.ProfileGroupKey = original.ProfileGroupKey;
            this.Id = original.Id;
            this.ProfileGroupId = original.ProfileGroupId;
            this.CompanyId = original.CompanyId;
            this.UserId = original.UserId;
            this.ProjectId = original.ProjectId;
            // Edition is not set by the default constructor, so a new profile holds the enum's
            // default member until it is assigned.
            this.Edition = original.Edition;
            this.IsBelmetoApproved = original.IsBelmetoApproved;
            this.Version = original.Version;

            // Each value is copied together with its "Over" twin. Copying one without the other
            // would leave an override pointing at a value from a different profile.
            this.Name = original.Name;
            this.NameOver = original.NameOver;
            this.IsUniversal = original.IsUniversal;
            this.IsUniversalOver = original.IsUniversalOver;
            this.PrintMode = original.PrintMode;
            this.ProfileEnable = original.ProfileEnable;
            // Only the array reference is copied, so the copy and the original share one
            // LayersAndFanSpeedsArray. Replacing an element through one of them is visible through
            // the other. To give a copy its own list, assign a new array.
            this.LayersAndFanSpeedsArray = original.LayersAndFanSpeedsArray;
            this.StartGcode = original.StartGcode;
            this.StartGcodeOver = original.StartGcodeOver;
            this.EndGCode = original.EndGCode;
            this.EndGCodeOver = original.EndGCodeOver;
            this.Description = original.Description;
            this.DescriptionOver = original.DescriptionOver;

            // MacroLayerHeight and the four RatioToMacro integers are non-nullable, so a copy
            // always carries concrete numbers for them. Only their "Over" twins can be null.
            this.MacroLayerHeight = original.MacroLayerHeight;
            this.MacroLayerHeightOver = original.MacroLayerHeightOver;
            this.Inset0RatioToMacro = original.Inset0RatioToMacro;
            this.Inset0RatioToMacroOver = original.Inset0RatioToMacroOver;
            this.InsetXPRatioToMacro = original.InsetXPRatioToMacro;
            this.InsetXPRatioToMacroOver = original.InsetXPRatioToMacroOver;
            this.InfillRatioToMacro = original.InfillRatioToMacro;
            this.InfillRatioToMacroOver = original.InfillRatioToMacroOver;
            this.SupportThickRatioToMacro = original.SupportThickRatioToMacro;
            this.SupportThickRatioToMacroOver = original.SupportThickRatioToMacroOver;

            // From here on every support setting, base value included, is nullable. A null base
            // means the profile does not set that value at all, which is separate from a null
            // override.
            this.ClassicSupportMode = original.ClassicSupportMode;
            this.ClassicSupportModeOver = original.ClassicSupportModeOver;
            this.ClassicSupportBodyInfillType = original.ClassicSupportBodyInfillType;
            this.ClassicSupportBodyInfillTypeOver = original.ClassicSupportBodyInfillTypeOver;

            this.SupportObjectFirstLayerGap = original.SupportObjectFirstLayerGap;
            this.SupportObjectFirstLayerGapOver = original.SupportObjectFirstLayerGapOver;
            this.SupportBasePatternSpacing = original.SupportBasePatternSpacing;
            this.SupportBasePatternSpacingOver = original.SupportBasePatternSpacingOver;
            this.ClassicSupportBasePatternSpacing = original.ClassicSupportBasePatternSpacing;
            this.ClassicSupportBasePatternSpacingOver = original.ClassicSupportBasePatternSpacingOver;
            this.TreeSupportTopInterfaceSpacing = original.TreeSupportTopInterfaceSpacing;
            this.TreeSupportTopInterfaceSpacingOver = original.TreeSupportTopInterfaceSpacingOver;
            this.TreeSupportBottomInterfaceSpacing = original.TreeSupportBottomInterfaceSpacing;
            this.TreeSupportBottomInterfaceSpacingOver = original.TreeSupportBottomInterfaceSpacingOver;
            this.ClassicInterfaceSupportInfillType = original.ClassicInterfaceSupportInfillType;
            this.ClassicInterfaceSupportInfillTypeOver = original.ClassicInterfaceSupportInfillTypeOver;
            this.ClassicSupportTopInterfaceSpacing = original.ClassicSupportTopInterfaceSpacing;
            this.ClassicSupportTopInterfaceSpacingOver = original.ClassicSupportTopInterfaceSpacingOver;
            this.ClassicSupportBottomInterfaceSpacing = original.ClassicSupportBottomInterfaceSpacing;
            this.ClassicSupportBottomInterfaceSpacingOver = original.ClassicSupportBottomInterfaceSpacingOver;
            this.ClassicSupportInterfaceFillAngle = original.ClassicSupportInterfaceFillAngle;
            this.ClassicSupportInterfaceFillAngleOver = original.ClassicSupportInterfaceFillAngleOver;
            this.ClassicSupportInterfaceFillAngleStep = original.ClassicSupportInterfaceFillAngleStep;
            this.ClassicSupportInterfaceFillAngleStepOver = original.ClassicSupportInterfaceFillAngleStepOver;
            this.SupportThresholdAngleDegree = original.SupportThresholdAngleDegree;
            this.SupportThresholdAngleDegreeOver = original.SupportThresholdAngleDegreeOver;
            this.ClassicSupportTopZDistance = original.ClassicSupportTopZDistance;
            this.ClassicSupportTopZDistanceOver = original.ClassicSupportTopZDistanceOver;
            this.ClassicSupportBottomZDistance = original.ClassicSupportBottomZDistance;
            this.ClassicSupportBottomZDistanceOver = original.ClassicSupportBottomZDistanceOver;
            this.ClassicSupportUseIndependentLayerHeight = original.ClassicSupportUseIndependentLayerHeight;
            this.ClassicSupportUseIndependentLayerHeightOver = original.ClassicSupportUseIndependentLayerHeightOver;
            this.ClassicSupportMinLayerHeight = original.ClassicSupportMinLayerHeight;
            this.ClassicSupportMinLayerHeightOver = original.ClassicSupportMinLayerHeightOver;
            this.ClassicSupportMaxLayerHeight = original.ClassicSupportMaxLayerHeight;
            this.ClassicSupportMaxLayerHeightOver = original.ClassicSupportMaxLayerHeightOver;
            this.ClassicSupportRemoveSmallOverhang = original.ClassicSupportRemoveSmallOverhang;
            this.ClassicSupportRemoveSmallOverhangOver = original.ClassicSupportRemoveSmallOverhangOver;
            this.ClassicSupportWallCount = original.ClassicSupportWallCount;
            this.ClassicSupportWallCountOver = original.ClassicSupportWallCountOver;

            // The hybrid block holds separate tree and classic variants of body fill, interface
            // and brim settings. Each variant has to be copied, because the two are stored
            // independently.
            this.HybridSupportMode = original.HybridSupportMode;
            this.HybridSupportModeOver = original.HybridSupportModeOver;
            this.HybridSupportOnBuildPlateOnly = original.HybridSupportOnBuildPlateOnly;
            this.HybridSupportOnBuildPlateOnlyOver = original.HybridSupportOnBuildPlateOnlyOver;
            this.HybridSupportThresholdAngleDegree = original.HybridSupportThresholdAngleDegree;
            this.HybridSupportThresholdAngleDegreeOver = original.HybridSupportThresholdAngleDegreeOver;
            this.HybridSupportCriticalRegionsOnly = original.HybridSupportCriticalRegionsOnly;
            this.HybridSupportCriticalRegionsOnlyOver = original.HybridSupportCriticalRegionsOnlyOver;
            this.HybridSupportRemoveSmallOverhangs = original.HybridSupportRemoveSmallOverhangs;
            this.HybridSupportRemoveSmallOverhangsOver = original.HybridSupportRemoveSmallOverhangsOver;
            this.HybridSupportExpansion = original.HybridSupportExpansion;
            this.HybridSupportExpansionOver = original.HybridSupportExpansionOver;
            this.HybridSupportXYDistance = original.HybridSupportXYDistance;
            this.HybridSupportXYDistanceOver = original.HybridSupportXYDistanceOver;
            this.HybridSupportTopZDistance = original.HybridSupportTopZDistance;
            this.HybridSupportTopZDistanceOver = original.HybridSupportTopZDistanceOver;
            this.HybridSupportBottomZDistance = original.HybridSupportBottomZDistance;
            this.HybridSupportBottomZDistanceOver = original.HybridSupportBottomZDistanceOver;
            this.HybridSupportUseIndependentLayerHeight = original.HybridSupportUseIndependentLayerHeight;
            this.HybridSupportUseIndependentLayerHeightOver = original.HybridSupportUseIndependentLayerHeightOver;
            this.HybridSupportMinLayerHeight = original.HybridSupportMinLayerHeight;
            this.HybridSupportMinLayerHeightOver = original.HybridSupportMinLayerHeightOver;
            this.HybridSupportMaxLayerHeight = original.HybridSupportMaxLayerHeight;
            this.HybridSupportMaxLayerHeightOver = original.HybridSupportMaxLayerHeightOver;
            this.HybridSupportGenerateTopInterface = original.HybridSupportGenerateTopInterface;
            this.HybridSupportGenerateTopInterfaceOver = original.HybridSupportGenerateTopInterfaceOver;
            this.HybridSupportTopInterfaceLayerCount = original.HybridSupportTopInterfaceLayerCount;
            this.HybridSupportTopInterfaceLayerCountOver = original.HybridSupportTopInterfaceLayerCountOver;
            this.HybridSupportGenerateBottomInterface = original.HybridSupportGenerateBottomInterface;
            this.HybridSupportGenerateBottomInterfaceOver = original.HybridSupportGenerateBottomInterfaceOver;
            this.HybridSupportBottomInterfaceLayerCount = original.HybridSupportBottomInterfaceLayerCount;
            this.HybridSupportBottomInterfaceLayerCountOver = original.HybridSupportBottomInterfaceLayerCountOver;

            this.HybridTreeSupportBranchDistance = original.HybridTreeSupportBranchDistance;
            this.HybridTreeSupportBranchDistanceOver = original.HybridTreeSupportBranchDistanceOver;
            this.HybridTreeSupportBranchDiameter = original.HybridTreeSupportBranchDiameter;
            this.HybridTreeSupportBranchDiameterOver = original.HybridTreeSupportBranchDiameterOver;
            this.HybridTreeSupportBranchAngle = original.HybridTreeSupportBranchAngle;
            this.HybridTreeSupportBranchAngleOver = original.HybridTreeSupportBranchAngleOver;
            this.HybridTreeSupportBranchDiameterAngle = original.HybridTreeSupportBranchDiameterAngle;
            this.HybridTreeSupportBranchDiameterAngleOver = original.HybridTreeSupportBranchDiameterAngleOver;
            this.HybridTreeSupportBodyInfillType = original.HybridTreeSupportBodyInfillType;
            this.HybridTreeSupportBodyInfillTypeOver = original.HybridTreeSupportBodyInfillTypeOver;
            this.HybridTreeSupportBodyFillDensity = original.HybridTreeSupportBodyFillDensity;
            this.HybridTreeSupportBodyFillDensityOver = original.HybridTreeSupportBodyFillDensityOver;
            this.HybridTreeSupportBodyFillAngle = original.HybridTreeSupportBodyFillAngle;
            this.HybridTreeSupportBodyFillAngleOver = original.HybridTreeSupportBodyFillAngleOver;
            this.HybridTreeSupportBodyFillAngleStep = original.HybridTreeSupportBodyFillAngleStep;
            this.HybridTreeSupportBodyFillAngleStepOver = original.HybridTreeSupportBodyFillAngleStepOver;
            this.HybridTreeSupportWallCount = original.HybridTreeSupportWallCount;
            this.HybridTreeSupportWallCountOver = original.HybridTreeSupportWallCountOver;

            this.HybridClassicSupportBodyInfillType = original.HybridClassicSupportBodyInfillType;
            this.HybridClassicSupportBodyInfillTypeOver = original.HybridClassicSupportBodyInfillTypeOver;
            this.HybridClassicSupportBasePatternSpacing = original.HybridClassicSupportBasePatternSpacing;
            this.HybridClassicSupportBasePatternSpacingOver = original.HybridClassicSupportBasePatternSpacingOver;
            this.HybridClassicSupportBaseFillAngle = original.HybridClassicSupportBaseFillAngle;
            this.HybridClassicSupportBaseFillAngleOver = original.HybridClassicSupportBaseFillAngleOver;
            this.HybridClassicSupportWallCount = original.HybridClassicSupportWallCount;
            this.HybridClassicSupportWallCountOver = original.HybridClassicSupportWallCountOver;

            this.HybridTreeInterfaceSupportInfillType = original.HybridTreeInterfaceSupportInfillType;
            this.HybridTreeInterfaceSupportInfillTypeOver = original.HybridTreeInterfaceSupportInfillTypeOver;
            this.HybridTreeSupportInterfaceFillAngle = original.HybridTreeSupportInterfaceFillAngle;
            this.HybridTreeSupportInterfaceFillAngleOver = original.HybridTreeSupportInterfaceFillAngleOver;
            this.HybridTreeSupportInterfaceFillAngleStep = original.HybridTreeSupportInterfaceFillAngleStep;
            this.HybridTreeSupportInterfaceFillAngleStepOver = original.HybridTreeSupportInterfaceFillAngleStepOver;
            this.HybridTreeSupportTopInterfaceSpacing = original.HybridTreeSupportTopInterfaceSpacing;
            this.HybridTreeSupportTopInterfaceSpacingOver = original.HybridTreeSupportTopInterfaceSpacingOver;
            this.HybridTreeSupportBottomInterfaceSpacing = original.HybridTreeSupportBottomInterfaceSpacing;
            this.HybridTreeSupportBottomInterfaceSpacingOver = original.HybridTreeSupportBottomInterfaceSpacingOver;
            this.HybridClassicInterfaceSupportInfillType = original.HybridClassicInterfaceSupportInfillType;
            this.HybridClassicInterfaceSupportInfillTypeOver = original.HybridClassicInterfaceSupportInfillTypeOver;
            this.HybridClassicSupportTopInterfaceSpacing = original.HybridClassicSupportTopInterfaceSpacing;
            this.HybridClassicSupportTopInterfaceSpacingOver = original.HybridClassicSupportTopInterfaceSpacingOver;
            this.HybridClassicSupportBottomInterfaceSpacing = original.HybridClassicSupportBottomInterfaceSpacing;
            this.HybridClassicSupportBottomInterfaceSpacingOver = original.HybridClassicSupportBottomInterfaceSpacingOver;

            this.HybridTreeSupportAutoBrim = original.HybridTreeSupportAutoBrim;
            this.HybridTreeSupportAutoBrimOver = original.HybridTreeSupportAutoBrimOver;
            this.HybridTreeSupportBrimWidth = original.HybridTreeSupportBrimWidth;
            this.HybridTreeSupportBrimWidthOver = original.HybridTreeSupportBrimWidthOver;
            this.HybridClassicSupportAutoBrim = original.HybridClassicSupportAutoBrim;
            this.HybridClassicSupportAutoBrimOver = original.HybridClassicSupportAutoBrimOver;
            this.HybridClassicSupportBrimWidth = original.HybridClassicSupportBrimWidth;
            this.HybridClassicSupportBrimWidthOver = original.HybridClassicSupportBrimWidthOver;


            // The organic tree block repeats names from the hybrid tree block under its own
            // prefix. These are independent fields and must not be merged when copying.
            this.OrganicTreeSupportBodyInfillType = original.OrganicTreeSupportBodyInfillType;
            this.OrganicTreeSupportBodyInfillTypeOver = original.OrganicTreeSupportBodyInfillTypeOver;
            this.OrganicTreeSupportBodyFillDensity = original.OrganicTreeSupportBodyFillDensity;
            this.OrganicTreeSupportBodyFillDensityOver = original.OrganicTreeSupportBodyFillDensityOver;
            this.OrganicTreeSupportBodyFillAngle = original.OrganicTreeSupportBodyFillAngle;
            this.OrganicTreeSupportBodyFillAngleOver = original.OrganicTreeSupportBodyFillAngleOver;
            this.OrganicTreeSupportBodyFillAngleStep = original.OrganicTreeSupportBodyFillAngleStep;
            this.OrganicTreeSupportBodyFillAngleStepOver = original.OrganicTreeSupportBodyFillAngleStepOver;

            this.OrganicTreeSupportMode = original.OrganicTreeSupportMode;
            this.OrganicTreeSupportModeOver = original.OrganicTreeSupportModeOver;
            this.OrganicTreeSupportExpansion = original.OrganicTreeSupportExpansion;
            this.OrganicTreeSupportExpansionOver = original.OrganicTreeSupportExpansionOver;
            this.OrganicTreeSupportAutoBrim = original.OrganicTreeSupportAutoBrim;
            this.OrganicTreeSupportAutoBrimOver = original.OrganicTreeSupportAutoBrimOver;
            this.OrganicTreeSupportBrimWidth = original.OrganicTreeSupportBrimWidth;
            this.OrganicTreeSupportBrimWidthOver = original.OrganicTreeSupportBrimWidthOver;
            this.OrganicTreeSupportInterfaceFillAngle = original.OrganicTreeSupportInterfaceFillAngle;
            this.OrganicTreeSupportInterfaceFillAngleOver = original.OrganicTreeSupportInterfaceFillAngleOver;
            this.OrganicTreeSupportInterfaceFillAngleStep = original.OrganicTreeSupportInterfaceFillAngleStep;
            this.OrganicTreeSupportInterfaceFillAngleStepOver = original.OrganicTreeSupportInterfaceFillAngleStepOver;
            this.OrganicTreeSupportBranchDiameterAngle = original.OrganicTreeSupportBranchDiameterAngle;
            this.OrganicTreeSupportBranchDiameterAngleOver = original.OrganicTreeSupportBranchDiameterAngleOver;
            this.OrganicTreeSupportWallCount = original.OrganicTreeSupportWallCount;
            this.OrganicTreeSupportWallCountOver = original.OrganicTreeSupportWallCountOver;
            this.OrganicTreeSupportXYDistance = original.OrganicTreeSupportXYDistance;
            this.OrganicTreeSupportXYDistanceOver = original.OrganicTreeSupportXYDistanceOver;
            this.OrganicTreeSupportTopZDistance = original.OrganicTreeSupportTopZDistance;
            this.OrganicTreeSupportTopZDistanceOver = original.OrganicTreeSupportTopZDistanceOver;
            this.OrganicTreeSupportBottomZDistance = original.OrganicTreeSupportBottomZDistance;
            this.OrganicTreeSupportBottomZDistanceOver = original.OrganicTreeSupportBottomZDistanceOver;

            this.OrganicTreeInterfaceSupportInfillType = original.OrganicTreeInterfaceSupportInfillType;
            this.OrganicTreeInterfaceSupportInfillTypeOver = original.OrganicTreeInterfaceSupportInfillTypeOver;
            this.OrganicTreeSupportTopInterfaceSpacing = original.OrganicTreeSupportTopInterfaceSpacing;
            this.OrganicTreeSupportTopInterfaceSpacingOver = original.OrganicTreeSupportTopInterfaceSpacingOver;
            this.OrganicTreeSupportBottomInterfaceSpacing = original.OrganicTreeSupportBottomInterfaceSpacing;
            this.OrganicTreeSupportBottomInterfaceSpacingOver = original.OrganicTreeSupportBottomInterfaceSpacingOver;
            this.OrganicTreeSupportTopInterfaceLayerCount = original.OrganicTreeSupportTopInterfaceLayerCount;
            this.OrganicTreeSupportTopInterfaceLayerCountOver = original.OrganicTreeSupportTopInterfaceLayerCountOver;
            this.OrganicTreeSupportBottomInterfaceLayerCount = original.OrganicTreeSupportBottomInterfaceLayerCount;
            this.OrganicTreeSupportBottomInterfaceLayerCountOver = original.OrganicTreeSupportBottomInterfaceLayerCountOver;
        }

        /// <summary> Supports for Снижать скорость при перемещении (%).
        /// </summary>
        [Range(0, 100)]
        public double WipeSpeedPercent { get; init; }

        /// <summary> Supports for Переопределить
        /// параметр модели "Снижать скорость при перемещении (%)".
        /// </summary>
        public double? WipeSpeedPercentOver { get; init; }

        /// <summary> Supports for Снижать скорость при перемещении на
        /// текущую скорость печати.
        /// </summary>
        public bool UseCurrentPrintSpeedForWipe { get; init; }

        /// <summary> Supports for Переопределить параметр модели
        /// "Снижать скорость при перемещении на текущую скорость печати".
        /// </summary>
        public bool? UseCurrentPrintSpeedForWipeOver { get; init; }

        /// <summary> Gets or sets the primary key for efCore database configuration.<br/>
        /// By default, the key points to the property "Key", which is a sequential and unique number generated by the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int? Key { get; init; }

        /// <summary> Gets or sets the foreign key of the ProfileGroups table.
        /// </summary>
        public int? ProfileGroupKey { get; init; }

        /// <summary> Supports for Id.
        /// </summary>
        public Guid Id { get; init; }

        /// <summary> Supports for ProfileGroupId.
        /// </summary>
        public Guid? ProfileGroupId { get; init; }

        /// <summary> Supports for CompanyId.
        /// </summary>
        public Guid? CompanyId { get; init; }

        /// <summary> Supports for AccountId.
        /// </summary>
        public Guid? UserId { get; init; }

        /// <summary> Supports for ProjectID.
        /// </summary>
        public Guid? ProjectId { get; init; }

        /// <summary> Supports for EditionId.
        /// </summary>
        public Edition Edition { get; init; }

        /// <summary> Supports for IsBelmetoApproved.
        /// </summary>
        public bool IsBelmetoApproved { get; init; }

        /// <summary> Supports for Version.
        /// </summary>
        public int Version { get; init; }

        /// <summary> Gets or sets the user-friendly printer name in Settings.
        /// </summary>
        public string Name { get; init; }

        /// <summary> Supports for Переопределить параметр имя.
        /// </summary>
        public string? NameOver { get; init; }

        /// <summary> Profile not including a printer model.
        /// </summary>
        public bool IsUniversal { get; init; }

        /// <summary> Supports for Переопределить параметр .
        /// </summary>
        public bool? IsUniversalOver { get; init; }

        /// <summary> Режим печати печатная головка или экструдер. string contains MP or LF.
        /// </summary>
        public string PrintMode { get; init; }

        /// <summary> Supports for Использовать/Profile enable.
        /// </summary>
        public bool ProfileEnable { get; init; }

        /// <summary>
        /// Supports for Слои и скорости подачи пластика (cделать по умолчанию):
        /// </summary>
        public LayersAndFanSpeedsModel[] LayersAndFanSpeedsArray { get; init; }

        /// <summary> Supports for Начальный GCode.
        /// </summary>
        public string StartGcode { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Начальный GCode".
        /// </summary>
        public string? StartGcodeOver { get; init; }

        /// <summary> Supports for Конечный GCode.
        /// </summary>
        public string EndGCode { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Конечный GCode".
        /// </summary>
        public string? EndGCodeOver { get; init; }

        /// <summary> Supports for Параметр "Описание".
        /// </summary>
        public string Description { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Описание".
        /// </summary>
        public string? DescriptionOver { get; init; }

        /// <summary> Supports for Высота слоя.
        /// </summary>
        public double MacroLayerHeight { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Высота слоя".
        /// </summary>
        public double? MacroLayerHeightOver { get; init; }

        /// <summary> Supports for Толщина внешней стены (первой стены).
        /// </summary>
        public int Inset0RatioToMacro { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Толщина внешней стены (первой стены)".
        /// </summary>
        public int? Inset0RatioToMacroOver { get; init; }

        /// <summary> Supports for Пропускать и уменьшать долю потока для
        /// внутренних стен.
        /// </summary>
        public int InsetXPRatioToMacro { get; init; }

        /// <summary> Supports for Переопределить параметр модели
        /// "Пропускать и уменьшать долю потока для внутренних стен".
        /// </summary>
        public int? InsetXPRatioToMacroOver { get; init; }

        /// <summary> Supports for Множитель ширины экструзии для заполнения.
        /// </summary>
        public int InfillRatioToMacro { get; init; }

        /// <summary> Supports for
        /// Переопределить параметр модели "Множитель ширины экструзии для
        /// заполнения".
        /// </summary>
        public int? InfillRatioToMacroOver { get; init; }

        /// <summary> Supports for
        /// Толщина поддержки в Толщина стенок при заполнении.
        /// </summary>
        public int SupportThickRatioToMacro { get; init; }

        /// <summary> Supports for
        /// Переопределить параметр модели "Толщина поддержки в Толщина стенок при
        /// заполнении".
        /// </summary>
        public int? SupportThickRatioToMacroOver { get; init; }

        /// <summary> Supports for Режим генерации (как "Режим печати").
        /// </summary>
        public int? ClassicSupportMode { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Режим генерации
        /// (как "Режим печати")".
        /// </summary>
        public int? ClassicSupportModeOver { get; init; }

        /// <summary> Supports for Тип заполнения (основа).
        /// </summary>
        public int? ClassicSupportBodyInfillType { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Тип заполнения (основа)".
        /// </summary>
        public int? ClassicSupportBodyInfillTypeOver { get; init; }

        /// <summary> Supports for Расстояние первого слоя поддержки (тип {A}).
        /// </summary>
        public double? SupportObjectFirstLayerGap { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Расстояние первого всплывающего слоя поддержки (тип {A})".
        /// </summary>
        public double? SupportObjectFirstLayerGapOver { get; init; }

        /// <summary> Supports for Плотность заполнения (тип {A}).
        /// </summary>
        public double? SupportBasePatternSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Плотность заполнения (тип {A})".
        /// </summary>
        public double? SupportBasePatternSpacingOver { get; init; }

        /// <summary> Supports for Плотность заполнения при Режим генерации: Классика (тип {A}).
        /// </summary>
        public double? ClassicSupportBasePatternSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Плотность заполнения при Режим генерации: Классика (тип {A})".
        /// </summary>
        public double? ClassicSupportBasePatternSpacingOver { get; init; }

        /// <summary> Supports for Верхнее расстояние интарфейса (тип {B}).
        /// </summary>
        public double? TreeSupportTopInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Верхнее расстояние интарфейса (тип {B}).".
        /// </summary>
        public double? TreeSupportTopInterfaceSpacingOver { get; init; }

        /// <summary> Supports for ENG: Nozzle distance from an object, tree type {B}.
        /// </summary>
        public double? TreeSupportBottomInterfaceSpacing { get; init; }

        /// <summary> Supports for ENG: Override Branche distance to an object.
        /// </summary>
        public double? TreeSupportBottomInterfaceSpacingOver { get; init; }

        /// <summary> Supports for Тип заполнения
        /// "Классика" верхнего/нижнего интерфейса.
        /// </summary>
        public int? ClassicInterfaceSupportInfillType { get; init; }

        /// <summary> Supports for Переопределить
        /// параметр модели "Тип заполнения "Классика" верхнего/нижнего
        /// интерфейса".
        /// </summary>
        public int? ClassicInterfaceSupportInfillTypeOver { get; init; }

        /// <summary> Supports for
        /// Верхнее расстояние (Z-расстояние) при Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportTopInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Верхнее расстояние (Z-расстояние) при Режим генерации:
        /// Классика".
        /// </summary>
        public double? ClassicSupportTopInterfaceSpacingOver { get; init; }

        /// <summary> Supports for
        /// Нижнее расстояние (Z-расстояние) при Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportBottomInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Удаление заполнения в нижней поддержке на расстоянии слоя"
        /// </summary>
        public double? ClassicSupportBottomInterfaceSpacingOver { get; init; }

        /// <summary> Supports for Угол заполнения верхней/нижней
        /// поверхности при Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportInterfaceFillAngle { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Угол заполнения верхней / нижней поверхности при Режим
        /// генерации: Классика".
        /// </summary>
        public double? ClassicSupportInterfaceFillAngleOver { get; init; }

        /// <summary> Supports for
        /// Угол заполнения верхней/нижней поверхности шага, когда подполимерная
        /// поверхность должна создавать более одного слоя, тогда угол заполнения
        /// следующего слоя вращается против часовой стрелки на это значение при
        /// Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportInterfaceFillAngleStep { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Угол заполнения верхней / нижней поверхности шага, когда
        /// подполимерная поверхность должна создавать более одного слоя, тогда
        /// угол заполнения следующего слоя вращается против часовой стрелки на
        /// это значение при Режим генерации: Классика".
        /// </summary>
        public double? ClassicSupportInterfaceFillAngleStepOver { get; init; }

        /// <summary> Supports for
        /// Угол подопорного выступа, при котором создается поддержка объекта при
        /// Режим генерации: Классика.
        /// </summary>
        public int? SupportThresholdAngleDegree { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Угол подопорного выступа, при котором создается поддержка
        /// объекта при Режим генерации: Классика".
        /// </summary>
        public int? SupportThresholdAngleDegreeOver { get; init; }

        /// <summary> Supports for Вертикальное расстояние между объектом и опорой при Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportTopZDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Вертикальное расстояние между объектом и опорой при Режим генерации: Классика".
        /// </summary>
        public double? ClassicSupportTopZDistanceOver { get; init; }

        /// <summary> Supports for Вертикальное расстояние между объектом и базой поддержки при Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportBottomZDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Вертикальное расстояние между объектом и базой поддержки при Режим генерации: Классика".
        /// </summary>
        public double? ClassicSupportBottomZDistanceOver { get; init; }

        /// <summary> Supports for Независимые слои поддержки отладки и различные
        /// параметры слоя для нижней, верхней и высоты базовых слоёв при Режим
        /// генерации: Классика.
        /// </summary>
        public bool? ClassicSupportUseIndependentLayerHeight { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Независимые слои поддержки отладки и различные параметры слоя
        /// для нижней, верхней и высоты базовых слоёв при Режим генерации:
        /// Классика".
        /// </summary>
        public bool? ClassicSupportUseIndependentLayerHeightOver { get; init; }

        /// <summary> Supports for Минимальная высота слоя для поддержки при Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportMinLayerHeight { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Минимальная высота слоя для поддержки при Режим генерации: Классика".
        /// </summary>
        public double? ClassicSupportMinLayerHeightOver { get; init; }

        /// <summary> Supports for Максимальная высота слоя для поддержки при Режим генерации: Классика.
        /// </summary>
        public double? ClassicSupportMaxLayerHeight { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Максимальная высота слоя для поддержки при Режим генерации: Классика".
        /// </summary>
        public double? ClassicSupportMaxLayerHeightOver { get; init; }

        /// <summary> Supports for Удалять небольшие выступы при Режим генерации: Классика.
        /// </summary>
        public bool? ClassicSupportRemoveSmallOverhang { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Удаление заполнения в нижней поддержке на расстоянии слоя".
        /// </summary>
        public bool? ClassicSupportRemoveSmallOverhangOver { get; init; }

        /// <summary> Supports for Количество стен для поддержки  при Режим генерации: Классика.
        /// </summary>
        public int? ClassicSupportWallCount { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Количество стен для поддержки при Режим генерации: Классика".
        /// </summary>
        public int? ClassicSupportWallCountOver { get; init; }

        /// <summary> Supports for Режим генерации поддержки (как "Режим печати").
        /// </summary>
        public int? HybridSupportMode { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Режим генерации".
        /// </summary>
        public int? HybridSupportModeOver { get; init; }

        /// <summary> Supports for ENG
        /// Supports for Build plate only
        /// Do not generate supports that could rest on the model instead of only on
        /// the build plate.
        /// </summary>
        public bool? HybridSupportOnBuildPlateOnly { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Поддержка только
        /// на пластине сборки".
        /// </summary>
        public bool? HybridSupportOnBuildPlateOnlyOver { get; init; }

        /// <summary> Supports for Поддержка угла наклона основания для Классика.
        /// </summary>
        public int? HybridSupportThresholdAngleDegree { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Поддержка угла наклона основания для Классика".
        /// </summary>
        public int? HybridSupportThresholdAngleDegreeOver { get; init; }

        /// <summary> Supports for Только критические регионы
        /// Создавать поддержки только в участках, которые трудно распечатать.
        /// </summary>
        public bool? HybridSupportCriticalRegionsOnly { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Поддержка только для критических регионов".
        /// </summary>
        public bool? HybridSupportCriticalRegionsOnlyOver { get; init; }

        /// <summary> Supports for Удалить маленькие опоры
        /// Tree Support: Расширение
        /// Расширить области поддержки.
        /// </summary>
        public bool? HybridSupportRemoveSmallOverhangs { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Удалить маленькие опоры".
        /// </summary>
        public bool? HybridSupportRemoveSmallOverhangsOver { get; init; }

        /// <summary> Supports for Всплывать расширить
        /// Класика + Дерево
        /// Расширить области поддержки.
        /// </summary>
        public double? HybridSupportExpansion { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Расширить (пузыриться расширение)".
        /// </summary>
        public double? HybridSupportExpansionOver { get; init; }

        /// <summary> Supports for Расстояние конуса поддержки от опоры.
        /// </summary>
        public double? HybridSupportXYDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Расстояние конуса поддержки от опоры".
        /// </summary>
        public double? HybridSupportXYDistanceOver { get; init; }

        /// <summary> Supports for Вертикальное расстояние между объектом и опорой.
        /// </summary>
        public double? HybridSupportTopZDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Вертикальное расстояние между объектом и опорой".
        /// </summary>
        public double? HybridSupportTopZDistanceOver { get; init; }

        /// <summary> Supports for Вертикальное расстояние между объектом и базой поддержки.
        /// </summary>
        public double? HybridSupportBottomZDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Вертикальное расстояние между объектом и базой поддержки".
        /// </summary>
        public double? HybridSupportBottomZDistanceOver { get; init; }

        /// <summary> Supports for Независимая толщина поддержки для Традиционные
        /// и Деревья
        /// Сделать только слоты поддержки или пустоты с заполнением "нет", для
        /// того, чтобы можно было использовать различные значения слоев для всех
        /// видов поддержки (при включенном слое поддержки в Полузрение типах,
        /// берется самое высокое значение высот слоя для отдельных слоев при их
        /// совпадении).
        /// </summary>
        public bool? HybridSupportUseIndependentLayerHeight { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Независимая
        /// толщина поддержки для Традиционные и Деревья".
        /// </summary>
        public bool? HybridSupportUseIndependentLayerHeightOver { get; init; }

        /// <summary> Supports for Минимальная высота слоя для поддержки.
        /// </summary>
        public double? HybridSupportMinLayerHeight { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Минимальная высота слоя для поддержки".
        /// </summary>
        public double? HybridSupportMinLayerHeightOver { get; init; }

        /// <summary> Supports for Максимальная высота слоя для поддержки.
        /// </summary>
        public double? HybridSupportMaxLayerHeight { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Максимальная высота слоя для поддержки".
        /// </summary>
        public double? HybridSupportMaxLayerHeightOver { get; init; }

        /// <summary> Supports for Генерировать верхний интерфейс.
        /// </summary>
        public bool? HybridSupportGenerateTopInterface { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Генерировать верхний интерфейс".
        /// </summary>
        public bool? HybridSupportGenerateTopInterfaceOver { get; init; }

        /// <summary> Supports for Топ-интерфейс слоя(ы).
        /// </summary>
        public int? HybridSupportTopInterfaceLayerCount { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Топ-интерфейс слоя(ы)".
        /// </summary>
        public int? HybridSupportTopInterfaceLayerCountOver { get; init; }

        /// <summary> Supports for Генерировать нижний интерфейс.
        /// </summary>
        public bool? HybridSupportGenerateBottomInterface { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Генерировать нижний интерфейс".
        /// </summary>
        public bool? HybridSupportGenerateBottomInterfaceOver { get; init; }

        /// <summary> Supports for ENG
        /// Supports for Слои нижнего интерфейса
        /// Число слоёв нижней поддержки.
        /// </summary>
        public int? HybridSupportBottomInterfaceLayerCount { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Количество слоёв нижней поддержки".
        /// </summary>
        public int? HybridSupportBottomInterfaceLayerCountOver { get; init; }

        /// <summary> Supports for Пространство ветви.
        /// </summary>
        public double? HybridTreeSupportBranchDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Пространство ветви".
        /// </summary>
        public double? HybridTreeSupportBranchDistanceOver { get; init; }

        /// <summary> Supports for Диаметр ветви.
        /// </summary>
        public double? HybridTreeSupportBranchDiameter { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Диаметр ветви".
        /// </summary>
        public double? HybridTreeSupportBranchDiameterOver { get; init; }

        /// <summary> Supports for Угол ветви.
        /// </summary>
        public double? HybridTreeSupportBranchAngle { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Угол ветви".
        /// </summary>
        public double? HybridTreeSupportBranchAngleOver { get; init; }

        /// <summary> Supports for Угол диаметра ветви.
        /// </summary>
        public double? HybridTreeSupportBranchDiameterAngle { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Угол диаметра ветви".
        /// </summary>
        public double? HybridTreeSupportBranchDiameterAngleOver { get; init; }

        /// <summary> Supports for Тип заполнения тела для Деревья и Полузрение.
        /// </summary>
        public int? HybridTreeSupportBodyInfillType { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Тип заполнения тела".
        /// </summary>
        public int? HybridTreeSupportBodyInfillTypeOver { get; init; }

        /// <summary> Supports for Плотность заполнения для Деревья и Полузрение.
        /// </summary>
        public int? HybridTreeSupportBodyFillDensity { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Плотность заполнения".
        /// </summary>
        public int? HybridTreeSupportBodyFillDensityOver { get; init; }

        /// <summary> Supports for Угол заполнения для Деревья и Полузрение.
        /// </summary>
        public double? HybridTreeSupportBodyFillAngle { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Угол заполнения".
        /// </summary>
        public double? HybridTreeSupportBodyFillAngleOver { get; init; }

        /// <summary> Supports for Шаг угла заполнения для Деревья и Полузрение.
        /// </summary>
        public double? HybridTreeSupportBodyFillAngleStep { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Шаг угла заполнения".
        /// </summary>
        public double? HybridTreeSupportBodyFillAngleStepOver { get; init; }

        /// <summary> Supports for Кол-во периметров для Деревья и Полузрение.
        /// </summary>
        public int? HybridTreeSupportWallCount { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Кол-во периметров".
        /// </summary>
        public int? HybridTreeSupportWallCountOver { get; init; }

        /// <summary> Supports for Тип заполнения (основа) используется для Классика.
        /// </summary>
        public int? HybridClassicSupportBodyInfillType { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Тип заполнения (основа)".
        /// </summary>
        public int? HybridClassicSupportBodyInfillTypeOver { get; init; }

        /// <summary> Supports for Плотность заполнения (тип «A») используется для Классика.
        /// </summary>
        public double? HybridClassicSupportBasePatternSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Плотность заполнения (тип «A»)".
        /// </summary>
        public double? HybridClassicSupportBasePatternSpacingOver { get; init; }

        /// <summary> Supports for Плотность заполнения (тип «B») используется для Классика.
        /// </summary>
        public double? HybridClassicSupportBaseFillAngle { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Плотность заполнения (тип «B»)".
        /// </summary>
        public double? HybridClassicSupportBaseFillAngleOver { get; init; }

        /// <summary> Supports for Количество стенок используется для Классика.
        /// </summary>
        public int? HybridClassicSupportWallCount { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Количество стенок".
        /// </summary>
        public int? HybridClassicSupportWallCountOver { get; init; }

        /// <summary> Supports for Тип заполнения для верхней/нижней
        /// поверхности для Деревья и Полузрение.
        /// </summary>
        public int? HybridTreeInterfaceSupportInfillType { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Тип заполнения
        /// для верхней / нижней поверхности".
        /// </summary>
        public int? HybridTreeInterfaceSupportInfillTypeOver { get; init; }

        /// <summary> Supports for Угол заполнения верхней/нижней поверхности для
        /// Деревья и Полузрение.
        /// </summary>
        public double? HybridTreeSupportInterfaceFillAngle { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Угол заполнения
        /// верхней / нижней поверхности".
        /// </summary>
        public double? HybridTreeSupportInterfaceFillAngleOver { get; init; }

        /// <summary> Supports for
        /// Угол заполнения верхней/нижней поверхности шага, когда подполимерная
        /// поверхность должна создавать более одного слоя, тогда угол заполнения
        /// следующего слоя вращается против часовой стрелки на это значение для
        /// Деревья и Полузрение.
        /// </summary>
        public double? HybridTreeSupportInterfaceFillAngleStep { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Угол заполнения верхней / нижней поверхности шага, когда
        /// подполимерная поверхность должна создавать более одного слоя, тогда
        /// угол заполнения следующего слоя вращается против часовой стрелки на
        /// это значение".
        /// </summary>
        public double? HybridTreeSupportInterfaceFillAngleStepOver { get; init; }

        /// <summary> Supports for Верхнее расстояние (tree type {B}) для Деревья
        /// и Полузрение.
        /// </summary>
        public double? HybridTreeSupportTopInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Верхнее расстояние (tree type {B})".
        /// </summary>
        public double? HybridTreeSupportTopInterfaceSpacingOver { get; init; }

        /// <summary> Supports for Нижнее расстояние (Z-распространение) (tree type
        /// {B}) для Деревья и Полузрение.
        /// </summary>
        public double? HybridTreeSupportBottomInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Нижний слой на Z-разнесение между объектом и поддержкой (tree type {B})".
        /// </summary>
        public double? HybridTreeSupportBottomInterfaceSpacingOver { get; init; }

        /// <summary> Supports for Тип заполнения "Классика" верхнего/нижнего
        /// интерфейса для Деревья и Полузрение.
        /// </summary>
        public int? HybridClassicInterfaceSupportInfillType { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Тип заполнения "Классика" верхнего/нижнего интерфейса".
        /// </summary>
        public int? HybridClassicInterfaceSupportInfillTypeOver { get; init; }

        /// <summary> Supports for
        /// Верхнее расстояние (Z-расстояние) (вместо верхнего тип заполнения
        /// тонкая поверхность в Типы заполнения) для Классика.
        /// </summary>
        public double? HybridClassicSupportTopInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить верхний
        /// z-спейсинг тонкой поверхности (вместо верхнего типа заполнения
        /// верхнего / нижнего типа поверхности).
        /// </summary>
        public double? HybridClassicSupportTopInterfaceSpacingOver { get; init; }

        /// <summary> Supports for
        /// Нижнее расстояние (Z-расстояние) (вместо верхнего типа заполнения
        /// нижней поверхности) для Классика.
        /// </summary>
        public double? HybridClassicSupportBottomInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить нижний
        /// z-распрелер тонкой поверхности (вместо верхнего типа заполнения
        /// верхнего / нижнего типа поверхности).
        /// </summary>
        public double? HybridClassicSupportBottomInterfaceSpacingOver { get; init; }

        /// <summary> Supports for Авто-брим для Деревья и Полузрение.
        /// </summary>
        public bool? HybridTreeSupportAutoBrim { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Авто-брим для дерева".
        /// </summary>
        public bool? HybridTreeSupportAutoBrimOver { get; init; }

        /// <summary> Supports for Ширина брима для Деревья и Полузрение..
        /// </summary>
        public double? HybridTreeSupportBrimWidth { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Ширина брима для дерева".
        /// </summary>
        public double? HybridTreeSupportBrimWidthOver { get; init; }

        /// <summary> Supports for Авто-брим для Классика.
        /// </summary>
        public bool? HybridClassicSupportAutoBrim { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Авто-брим для Классика".
        /// </summary>
        public bool? HybridClassicSupportAutoBrimOver { get; init; }

        /// <summary> Supports for Ширина брима для Классика от опоры объекта.
        /// </summary>
        public double? HybridClassicSupportBrimWidth { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Ширина брима при Классика от опоры объекта".
        /// </summary>
        public double? HybridClassicSupportBrimWidthOver { get; init; }

        /// <summary> Supports for Тип заполнения тела для Деревья и Полузрение.
        /// </summary>
        public int? OrganicTreeSupportBodyInfillType { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Тип заполнения тела".
        /// </summary>
        public int? OrganicTreeSupportBodyInfillTypeOver { get; init; }

        /// <summary> Supports for Плотность заполнения для Деревья и Полузрение.
        /// </summary>
        public int? OrganicTreeSupportBodyFillDensity { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Плотность заполнения".
        /// </summary>
        public int? OrganicTreeSupportBodyFillDensityOver { get; init; }

        /// <summary> Supports for Угол заполнения для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportBodyFillAngle { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Угол заполнения".
        /// </summary>
        public double? OrganicTreeSupportBodyFillAngleOver { get; init; }

        /// <summary> Supports for Шаг угла заполнения для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportBodyFillAngleStep { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Шаг угла заполнения".
        /// </summary>
        public double? OrganicTreeSupportBodyFillAngleStepOver { get; init; }

        /// <summary> Supports for Дерево опор в Режим генерации является деревом,
        /// который начинается на опоре и всегда должен вращаться вверх, пока не
        /// достигнет пластины. Полудерево также начинается на опоре, но может
        /// свободно распространяться, начиная с любого выступа, который не
        /// находится слишком близко к пластине сборки. Деревья могут работать
        /// медленнее для сложных моделей, но обычно потребляют значительно
        /// меньше материала в качестве "Режим печати": Быстрая и Стабильная.
        /// </summary>
        public int? OrganicTreeSupportMode { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Режим генерации".
        /// </summary>
        public int? OrganicTreeSupportModeOver { get; init; }

        /// <summary> Supports for Всплывать расширить для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportExpansion { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Пробивать расширить".
        /// </summary>
        public double? OrganicTreeSupportExpansionOver { get; init; }

        /// <summary> Supports for Авто-брим для Деревья и Полузрение.
        /// </summary>
        public bool? OrganicTreeSupportAutoBrim { get; init; }

        /// <summary> Supports for Переопределить параметр
        /// модели "Авто-брим для дерева".
        /// </summary>
        public bool? OrganicTreeSupportAutoBrimOver { get; init; }

        /// <summary> Supports for Ширина Брими для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportBrimWidth { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Ширина Брими".
        /// </summary>
        public double? OrganicTreeSupportBrimWidthOver { get; init; }

        /// <summary> Supports for Угол заполнения верхней/нижней поверхности для
        /// Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportInterfaceFillAngle { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Угол заполнения
        /// верхней / нижней поверхности".
        /// </summary>
        public double? OrganicTreeSupportInterfaceFillAngleOver { get; init; }

        /// <summary> Supports for
        /// Заполнение верхней/нижней поверхности Шаг угла ступеньки для Деревья и
        /// Полузрение.
        /// </summary>
        public double? OrganicTreeSupportInterfaceFillAngleStep { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Заполнение верхней
        /// / нижней поверхности Шаг угла ступеньки".
        /// </summary>
        public double? OrganicTreeSupportInterfaceFillAngleStepOver { get; init; }

        /// <summary> Supports for Угол диаметра ветви для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportBranchDiameterAngle { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Угол диаметра ветви".
        /// </summary>
        public double? OrganicTreeSupportBranchDiameterAngleOver { get; init; }

        /// <summary> Supports for Кол-во периметров для Деревья и Полузрение.
        /// </summary>
        public int? OrganicTreeSupportWallCount { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Кол-во периметров".
        /// </summary>
        public int? OrganicTreeSupportWallCountOver { get; init; }

        /// <summary> Supports for Расстояние конуса поддержки от опоры для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportXYDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Расстояние конуса поддержки от опоры".
        /// </summary>
        public double? OrganicTreeSupportXYDistanceOver { get; init; }

        /// <summary> Supports for Вертикальное расстояние между объектом и опорой.
        /// </summary>
        public double? OrganicTreeSupportTopZDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Вертикальное расстояние между объектом и опорой".
        /// </summary>
        public double? OrganicTreeSupportTopZDistanceOver { get; init; }

        /// <summary> Supports for Вертикальное расстояние между объектом и
        /// базой поддержки для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportBottomZDistance { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Вертикальное расстояние между объектом и базой поддержки".
        /// </summary>
        public double? OrganicTreeSupportBottomZDistanceOver { get; init; }

        /// <summary> Supports for Тип заполнения "Классика" верхнего/нижнего
        /// интерфейса для Деревья и Полузрение.
        /// </summary>
        public int? OrganicTreeInterfaceSupportInfillType { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Тип заполнения "Классика" верхнего/нижнего интерфейса".
        /// </summary>
        public int? OrganicTreeInterfaceSupportInfillTypeOver { get; init; }

        /// <summary> Supports for ENG
        /// Supports for Tree(s) top distance
        /// Distance between the top of a tree and the overhang to support.
        /// </summary>
        public double? OrganicTreeSupportTopInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить верхний y-распрелер тонкой поверхности (вместо верхнего типа заполнения верхней / нижней поверхности).
        /// </summary>
        public double? OrganicTreeSupportTopInterfaceSpacingOver { get; init; }

        /// <summary> Supports for Нижнее расстояние (Z-распространение) (вместо
        /// верхнего тип заполнения нижней поверхности) для Деревья и Полузрение.
        /// </summary>
        public double? OrganicTreeSupportBottomInterfaceSpacing { get; init; }

        /// <summary> Supports for Переопределить нижний y-распрелер тонкой
        /// поверхности (вместо верхнего типа заполнения верхнего / нижнего типа
        /// поверхности).
        /// </summary>
        public double? OrganicTreeSupportBottomInterfaceSpacingOver { get; init; }

        /// <summary> Supports for Топ-интерфейс слоя(ы) для Деревья и Полузрение.
        /// </summary>
        public int? OrganicTreeSupportTopInterfaceLayerCount { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Топ-интерфейс слоя(ы)".
        /// </summary>
        public int? OrganicTreeSupportTopInterfaceLayerCountOver { get; init; }

        /// <summary> Supports for Бать ниже интерфейса слоёв для Деревья и Полузрение.
        /// </summary>
        public int? OrganicTreeSupportBottomInterfaceLayerCount { get; init; }

        /// <summary> Supports for Переопределить параметр модели "Бать ниже
        /// интерфейса слоёв".
        /// </summary>
        public int? OrganicTreeSupportBottomInterfaceLayerCountOver { get; init; }

        /// <inheritdoc />
        public override string ToString()
        {
            // The output looks like "ProfileBaseDTO { WipeSpeedPercent = 80, WipeSpeedPercentOver
            // = , ... }". The type name is a fixed nameof, so it reads ProfileBaseDTO whatever the
            // runtime type is.
            var sb = new System.Text.StringBuilder();
            sb.Append(nameof(ProfileBaseDTO));
            sb.Append(" { ");
            // PrintMembers here always returns true. The space is still kept conditional to follow
            // the record convention, where a member list may come back empty.
            if (PrintMembers(sb))
            {
                sb.Append(' ');
            }

            sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            // This guards against stack overflow when records nest deeply or refer to each other
            // while printing. If too little stack is left, it throws
            // InsufficientExecutionStackException instead of crashing the process.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append(nameof(WipeSpeedPercent));
            builder.Append(" = ");
            // double.ToString() uses the current culture. Under a culture with a comma decimal
            // separator, 0.2 prints as "0,2", so this text is not a stable, parsable format.
            builder.Append(this.WipeSpeedPercent.ToString());
            builder.Append(", ");
            builder.Append(nameof(WipeSpeedPercentOver));
            builder.Append(" = ");
            // Nullable<T>.ToString() returns an empty string when there is no value. An unset
            // override therefore prints as "WipeSpeedPercentOver = ", the same as the boxed
            // appends below.
            builder.Append(this.WipeSpeedPercentOver.ToString());
            builder.Append(", ");
            builder.Append(nameof(UseCurrentPrintSpeedForWipe));
            builder.Append(" = ");
            builder.Append(this.UseCurrentPrintSpeedForWipe.ToString());
            builder.Append(", ");
            builder.Append(nameof(UseCurrentPrintSpeedForWipeOver));
            builder.Append(" = ");
            // Boxing a nullable with no value gives null, and StringBuilder.Append(object) appends
            // nothing for null. Unset values thus print as an empty slot, not as "null". The same
            // holds for every (object) append in this method.
            builder.Append((object)this.UseCurrentPrintSpeedForWipeOver);
            builder.Append(", ");
            builder.Append(nameof(Key));
            builder.Append(" = ");
            builder.Append((object)this.Key);
            builder.Append(", ");
            builder.Append(nameof(ProfileGroupKey));
            builder.Append(" = ");
            builder.Append((object)this.ProfileGroupKey);
            builder.Append(", ");
            builder.Append(nameof(Id));
            builder.Append(" = ");
            builder.Append(this.Id.ToString());
            builder.Append(", ");
            builder.Append(nameof(ProfileGroupId));
            builder.Append(" = ");
            builder.Append((object)this.ProfileGroupId);
            builder.Append(", ");
            builder.Append(nameof(CompanyId));
            builder.Append(" = ");
            builder.Append((object)this.CompanyId);
            builder.Append(", ");
            builder.Append(nameof(UserId));
            builder.Append(" = ");
            builder.Append((object)this.UserId);
            builder.Append(", ");
            builder.Append(nameof(ProjectId));
            builder.Append(" = ");
            builder.Append((object)this.ProjectId);
            builder.Append(", ");
            builder.Append(nameof(Edition));
            builder.Append(" = ");
            // An enum prints by its member name. A numeric value with no named member prints as
            // the plain number.
            builder.Append(this.Edition.ToString());
            builder.Append(", ");
            builder.Append(nameof(IsBelmetoApproved));
            builder.Append(" = ");
            builder.Append(this.IsBelmetoApproved.ToString());
            builder.Append(", ");
            builder.Append(nameof(Version));
            builder.Append(" = ");
            builder.Append(this.Version.ToString());
            builder.Append(", ");
            builder.Append(nameof(Name));
            builder.Append(" = ");
            // Name cannot be null on an instance built by either constructor. It is still appended
            // as an object, so a null set through an initializer would print as an empty slot
            // rather than throw.
            builder.Append((object)this.Name);
            builder.Append(", ");
            builder.Append(nameof(NameOver));
            builder.Append(" = ");
            builder.Append((object)this.NameOver);
            builder.Append(", ");
            builder.Append(nameof(IsUniversal));
            builder.Append(" = ");
            builder.Append(this.IsUniversal.ToString());
            builder.Append(", ");
            builder.Append(nameof(IsUniversalOver));
            builder.Append(" = ");
            builder.Append((object)this.IsUniversalOver);
            builder.Append(", ");
            builder.Append(nameof(PrintMode));
            builder.Append(" = ");
            builder.Append((object)this.PrintMode);
            builder.Append(", ");
            builder.Append(nameof(ProfileEnable));
            builder.Append(" = ");
            builder.Append(this.ProfileEnable.ToString());
            builder.Append(", ");
            builder.Append(nameof(LayersAndFanSpeedsArray));
            builder.Append(" = ");
            // Appending the array as an object prints its type name, not the layer entries. An
            // empty array and a filled one give the same text.
            builder.Append((object)this.LayersAndFanSpeedsArray);
            builder.Append(", ");
            builder.Append(nameof(StartGcode));
            builder.Append(" = ");
            builder.Append((object)this.StartGcode);
            builder.Append(", ");
            builder.Append(nameof(StartGcodeOver));
            builder.Append(" = ");
            builder.Append((object)this.StartGcodeOver);
            builder.Append(", ");
            builder.Append(nameof(EndGCode));
            builder.Append(" = ");
            builder.Append((object)this.EndGCode);
            builder.Append(", ");
            builder.Append(nameof(EndGCodeOver));
            builder.Append(" = ");
            builder.Append((object)this.EndGCodeOver);
            builder.Append(", ");
            builder.Append(nameof(Description));
            builder.Append(" = ");
            builder.Append((object)this.Description);
            builder.Append(", ");
            builder.Append(nameof(DescriptionOver));
            builder.Append(" = ");
            builder.Append((object)this.DescriptionOver);
            builder.Append(", ");
            builder.Append(nameof(MacroLayerHeight));
            builder.Append(" = ");
            builder.Append(this.MacroLayerHeight.ToString());
            builder.Append(", ");
            builder.Append(nameof(MacroLayerHeightOver));
            builder.Append(" = ");
            builder.Append((object)this.MacroLayerHeightOver);
            builder.Append(", ");
            builder.Append(nameof(Inset0RatioToMacro));
            builder.Append(" = ");
            builder.Append(this.Inset0RatioToMacro.ToString());
            builder.Append(", ");
            builder.Append(nameof(Inset0RatioToMacroOver));
            builder.Append(" = ");
            builder.Append((object)this.Inset0RatioToMacroOver);
            builder.Append(", ");
            builder.Append(nameof(InsetXPRatioToMacro));
            builder.Append(" = ");
            builder.Append(this.InsetXPRatioToMacro.ToString());
            builder.Append(", ");
            builder.Append(nameof(InsetXPRatioToMacroOver));
            builder.Append(" = ");
            builder.Append((object)this.InsetXPRatioToMacroOver);
            builder.Append(", ");
            builder.Append(nameof(InfillRatioToMacro));
            builder.Append(" = ");
            builder.Append(this.InfillRatioToMacro.ToString());
            builder.Append(", ");
            builder.Append(nameof(InfillRatioToMacroOver));
            builder.Append(" = ");
            builder.Append((object)this.InfillRatioToMacroOver);
            builder.Append(", ");
            builder.Append(nameof(SupportThickRatioToMacro));
            builder.Append(" = ");
            builder.Append(this.SupportThickRatioToMacro.ToString());
            builder.Append(", ");
            builder.Append(nameof(SupportThickRatioToMacroOver));
            builder.Append(" = ");
            builder.Append((object)this.SupportThickRatioToMacroOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportMode));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportMode);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportModeOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportModeOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBodyInfillType));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBodyInfillType);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBodyInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBodyInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(SupportObjectFirstLayerGap));
            builder.Append(" = ");
            builder.Append((object)this.SupportObjectFirstLayerGap);
            builder.Append(", ");
            builder.Append(nameof(SupportObjectFirstLayerGapOver));
            builder.Append(" = ");
            builder.Append((object)this.SupportObjectFirstLayerGapOver);
            builder.Append(", ");
            builder.Append(nameof(SupportBasePatternSpacing));
            builder.Append(" = ");
            builder.Append((object)this.SupportBasePatternSpacing);
            builder.Append(", ");
            builder.Append(nameof(SupportBasePatternSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.SupportBasePatternSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBasePatternSpacing));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBasePatternSpacing);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBasePatternSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBasePatternSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(TreeSupportTopInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.TreeSupportTopInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(TreeSupportTopInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.TreeSupportTopInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(TreeSupportBottomInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.TreeSupportBottomInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(TreeSupportBottomInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.TreeSupportBottomInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicInterfaceSupportInfillType));
            builder.Append(" = ");
            builder.Append((object)this.ClassicInterfaceSupportInfillType);
            builder.Append(", ");
            builder.Append(nameof(ClassicInterfaceSupportInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicInterfaceSupportInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportTopInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportTopInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportTopInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportTopInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBottomInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBottomInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBottomInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBottomInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportInterfaceFillAngle));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportInterfaceFillAngle);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportInterfaceFillAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportInterfaceFillAngleOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportInterfaceFillAngleStep));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportInterfaceFillAngleStep);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportInterfaceFillAngleStepOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportInterfaceFillAngleStepOver);
            builder.Append(", ");
            builder.Append(nameof(SupportThresholdAngleDegree));
            builder.Append(" = ");
            builder.Append((object)this.SupportThresholdAngleDegree);
            builder.Append(", ");
            builder.Append(nameof(SupportThresholdAngleDegreeOver));
            builder.Append(" = ");
            builder.Append((object)this.SupportThresholdAngleDegreeOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportTopZDistance));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportTopZDistance);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportTopZDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportTopZDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBottomZDistance));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBottomZDistance);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportBottomZDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportBottomZDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportUseIndependentLayerHeight));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportUseIndependentLayerHeight);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportUseIndependentLayerHeightOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportUseIndependentLayerHeightOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportMinLayerHeight));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportMinLayerHeight);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportMinLayerHeightOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportMinLayerHeightOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportMaxLayerHeight));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportMaxLayerHeight);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportMaxLayerHeightOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportMaxLayerHeightOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportRemoveSmallOverhang));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportRemoveSmallOverhang);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportRemoveSmallOverhangOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportRemoveSmallOverhangOver);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportWallCount));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportWallCount);
            builder.Append(", ");
            builder.Append(nameof(ClassicSupportWallCountOver));
            builder.Append(" = ");
            builder.Append((object)this.ClassicSupportWallCountOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportMode));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportMode);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportModeOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportModeOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportOnBuildPlateOnly));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportOnBuildPlateOnly);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportOnBuildPlateOnlyOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportOnBuildPlateOnlyOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportThresholdAngleDegree));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportThresholdAngleDegree);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportThresholdAngleDegreeOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportThresholdAngleDegreeOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportCriticalRegionsOnly));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportCriticalRegionsOnly);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportCriticalRegionsOnlyOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportCriticalRegionsOnlyOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportRemoveSmallOverhangs));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportRemoveSmallOverhangs);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportRemoveSmallOverhangsOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportRemoveSmallOverhangsOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportExpansion));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportExpansion);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportExpansionOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportExpansionOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportXYDistance));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportXYDistance);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportXYDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportXYDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportTopZDistance));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportTopZDistance);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportTopZDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportTopZDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportBottomZDistance));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportBottomZDistance);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportBottomZDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportBottomZDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportUseIndependentLayerHeight));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportUseIndependentLayerHeight);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportUseIndependentLayerHeightOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportUseIndependentLayerHeightOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportMinLayerHeight));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportMinLayerHeight);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportMinLayerHeightOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportMinLayerHeightOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportMaxLayerHeight));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportMaxLayerHeight);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportMaxLayerHeightOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportMaxLayerHeightOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportGenerateTopInterface));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportGenerateTopInterface);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportGenerateTopInterfaceOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportGenerateTopInterfaceOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportTopInterfaceLayerCount));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportTopInterfaceLayerCount);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportTopInterfaceLayerCountOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportTopInterfaceLayerCountOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportGenerateBottomInterface));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportGenerateBottomInterface);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportGenerateBottomInterfaceOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportGenerateBottomInterfaceOver);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportBottomInterfaceLayerCount));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportBottomInterfaceLayerCount);
            builder.Append(", ");
            builder.Append(nameof(HybridSupportBottomInterfaceLayerCountOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridSupportBottomInterfaceLayerCountOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchDistance));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchDistance);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchDiameter));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchDiameter);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchDiameterOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchDiameterOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchAngle));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchAngle);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchAngleOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchDiameterAngle));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchDiameterAngle);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBranchDiameterAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBranchDiameterAngleOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyInfillType));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyInfillType);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyFillDensity));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyFillDensity);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyFillDensityOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyFillDensityOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyFillAngle));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyFillAngle);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyFillAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyFillAngleOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyFillAngleStep));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyFillAngleStep);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBodyFillAngleStepOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBodyFillAngleStepOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportWallCount));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportWallCount);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportWallCountOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportWallCountOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBodyInfillType));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBodyInfillType);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBodyInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBodyInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBasePatternSpacing));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBasePatternSpacing);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBasePatternSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBasePatternSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBaseFillAngle));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBaseFillAngle);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBaseFillAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBaseFillAngleOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportWallCount));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportWallCount);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportWallCountOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportWallCountOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeInterfaceSupportInfillType));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeInterfaceSupportInfillType);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeInterfaceSupportInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeInterfaceSupportInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportInterfaceFillAngle));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportInterfaceFillAngle);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportInterfaceFillAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportInterfaceFillAngleOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportInterfaceFillAngleStep));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportInterfaceFillAngleStep);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportInterfaceFillAngleStepOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportInterfaceFillAngleStepOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportTopInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportTopInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportTopInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportTopInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBottomInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBottomInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBottomInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBottomInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicInterfaceSupportInfillType));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicInterfaceSupportInfillType);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicInterfaceSupportInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicInterfaceSupportInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportTopInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportTopInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportTopInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportTopInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBottomInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBottomInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBottomInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBottomInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportAutoBrim));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportAutoBrim);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportAutoBrimOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportAutoBrimOver);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBrimWidth));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBrimWidth);
            builder.Append(", ");
            builder.Append(nameof(HybridTreeSupportBrimWidthOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridTreeSupportBrimWidthOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportAutoBrim));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportAutoBrim);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportAutoBrimOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportAutoBrimOver);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBrimWidth));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBrimWidth);
            builder.Append(", ");
            builder.Append(nameof(HybridClassicSupportBrimWidthOver));
            builder.Append(" = ");
            builder.Append((object)this.HybridClassicSupportBrimWidthOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyInfillType));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyInfillType);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyFillDensity));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyFillDensity);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyFillDensityOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyFillDensityOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyFillAngle));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyFillAngle);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyFillAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyFillAngleOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyFillAngleStep));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyFillAngleStep);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBodyFillAngleStepOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBodyFillAngleStepOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportMode));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportMode);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportModeOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportModeOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportExpansion));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportExpansion);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportExpansionOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportExpansionOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportAutoBrim));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportAutoBrim);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportAutoBrimOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportAutoBrimOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBrimWidth));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBrimWidth);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBrimWidthOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBrimWidthOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportInterfaceFillAngle));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportInterfaceFillAngle);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportInterfaceFillAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportInterfaceFillAngleOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportInterfaceFillAngleStep));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportInterfaceFillAngleStep);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportInterfaceFillAngleStepOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportInterfaceFillAngleStepOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBranchDiameterAngle));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBranchDiameterAngle);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBranchDiameterAngleOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBranchDiameterAngleOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportWallCount));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportWallCount);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportWallCountOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportWallCountOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportXYDistance));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportXYDistance);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportXYDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportXYDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportTopZDistance));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportTopZDistance);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportTopZDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportTopZDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBottomZDistance));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBottomZDistance);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBottomZDistanceOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBottomZDistanceOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeInterfaceSupportInfillType));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeInterfaceSupportInfillType);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeInterfaceSupportInfillTypeOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeInterfaceSupportInfillTypeOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportTopInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportTopInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportTopInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportTopInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBottomInterfaceSpacing));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBottomInterfaceSpacing);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBottomInterfaceSpacingOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBottomInterfaceSpacingOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportTopInterfaceLayerCount));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportTopInterfaceLayerCount);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportTopInterfaceLayerCountOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportTopInterfaceLayerCountOver);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBottomInterfaceLayerCount));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBottomInterfaceLayerCount);
            builder.Append(", ");
            builder.Append(nameof(OrganicTreeSupportBottomInterfaceLayerCountOver));
            builder.Append(" = ");
            builder.Append((object)this.OrganicTreeSupportBottomInterfaceLayerCountOver);
            // The last member has no trailing ", ". A derived PrintMembers that appends more
            // members must add the separator itself after calling this method.
            return true;
        }
    }
}
