/*
 * Converts printing profiles between the Profile entity and ProfileDTO in both directions, filling
 * gaps with defaults and pulling values into range along the way. Map(Profile) builds the DTO
 * through its constructor and object initializer. CopyEWMMFields then adds the extrusion widths
 * and calls CopyAdditionalPlasticSolidSkinFields, which in turn calls CopyGapFillFields.
 * Map(ProfileDTO) caps the support top interface count and builds the entity. It then fills unset
 * support, hybrid and organic settings from ProfileLimits and runs the width, skin and gap-fill
 * copies before two final passes on the finished entity. The small static helpers at the end hold
 * the shared rule: an exact zero, and often NaN or infinity, means unset and becomes a default,
 * while other values are clamped to a range.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Entities;
using Aura.Models.Limits;

namespace Aura.Models.Mappers
{
    /// <summary>
    /// Both Map methods write no instance state, and every conversion helper below is static and
    /// works only on its arguments, so one instance can serve any number of calls in either
    /// direction.
    /// </summary>
    public class ProfileMapper
    {
        /// <summary>
        /// Set only by the public constructor; when the protected parameterless constructor is used
        /// it keeps its default of null.
        /// </summary>
        private readonly ProfileMaterialMapper _profileMaterialMapper;

        /// <summary>
        /// Parameterless and protected, so only a derived type can call it, for example one that
        /// overrides the two virtual Map methods. The material mapper field is then left null.
        /// </summary>
        protected ProfileMapper() { }

        /// <summary>
        /// Stores the given material mapper as it stands; a null argument is accepted without a
        /// check.
        /// </summary>
        public ProfileMapper(ProfileMaterialMapper profileMaterialMapper)
        {
            _profileMaterialMapper = profileMaterialMapper;
        }

        /// <summary>
        /// Copies every setting of the entity onto a new DTO in three stages: constructor
        /// arguments, then the object initializer, then CopyEWMMFields for the width, skin and
        /// gap-fill fields. Values in the first two stages are passed as they stand, with no
        /// defaults or clamping, unlike the reverse Map; only the CopyEWMMFields stage normalizes.
        /// A setting added to both types must be placed in one of these stages and also in
        /// Map(ProfileDTO), or it is lost on a round trip. Some names differ between the types,
        /// such as FLEWCoeff becoming FlewCoeff and InfillSBottomTopLayerCount becoming
        /// InfillPSolidBottomTopLayerCount.
        /// </summary>
        public virtual ProfileDTO Map(Profile profile)
        {
            // The owner ids and PrintMode are passed as null here; the initializer then sets
            // ProfileGroupId and PrintMode from the profile. The EWMM widths are not constructor
            // parameters: CopyEWMMFields fills them. The priming-line settings, which the entity
            // does not hold, are passed as 0 with no override.
            var profileDto = new ProfileDTO(
                Id: profile.Id,
                CompanyId: null,
                UserId: null,
                ProjectId: null,
                Edition: profile.Edition,
                Version: profile.Version,
                IsBelmetoApproved: profile.IsBelmetoApproved,
                Name: profile.Name,
                NameOver: profile.NameOver,
                IsUniversal: profile.IsUniversal,
                IsUniversalOver: profile.IsUniversalOver,
                GenerateBrim: profile.GenerateBrim,
                GenerateBrimOver: profile.GenerateBrimOver,
                GenerateBrimInHoles: profile.GenerateBrimInHoles,
                GenerateBrimInHolesOver: profile.GenerateBrimInHolesOver,
                BrimEWCoeff: profile.BrimEWCoeff,
                BrimEWCoeffOver: profile.BrimEWCoeffOver,
                BrimExtrusionMultP: profile.BrimExtrusionMultP,
                BrimExtrusionMultPOver: profile.BrimExtrusionMultPOver,
                BrimLoops: profile.BrimLoops,
                BrimLoopsOver: profile.BrimLoopsOver,
                BrimDistanceToPart: profile.BrimDistanceToPart,
                BrimDistanceToPartOver: profile.BrimDistanceToPartOver,
                InfillFCellularEW: profile.InfillFCellularEW,
                InfillFCellularEWOver: profile.InfillFCellularEWOver,
                InfillFCellularExtrusionFPercent: profile.InfillFCellularExtrusionFPercent,
                InfillFCellularExtrusionFPercentOver: profile.InfillFCellularExtrusionFPercentOver,
                InfillFCellularSpeedCoeff: profile.InfillFCellularSpeedCoeff,
                InfillFCellularSpeedCoeffOver: profile.InfillFCellularSpeedCoeffOver,
                InfillFCellularMinSegmentLength: profile.InfillFCellularMinSegmentLength,
                InfillFCellularMinSegmentLengthOver: profile.InfillFCellularMinSegmentLengthOver,
                InfillFCellularExtendIntoPerimeters: profile.InfillFCellularExtendIntoPerimeters,
                InfillFCellularExtendIntoPerimetersOver: profile.InfillFCellularExtendIntoPerimetersOver,
                InfillPCellularExtrusionMultP: profile.InfillPCellularExtrusionMultP,
                InfillPCellularExtrusionMultPOver: profile.InfillPCellularExtrusionMultPOver,
                InfillPCellularEWCoeff: profile.InfillPCellularEWCoeff,
                InfillPCellularEWCoeffOver: profile.InfillPCellularEWCoeffOver,
                InfillPCellularFillType: profile.InfillPCellularFillType,
                InfillPCellularFillTypeOver: profile.InfillPCellularFillTypeOver,
                InfillPCellularFillDensity: profile.InfillPCellularFillDensity,
                InfillPCellularFillDensityOver: profile.InfillPCellularFillDensityOver,
                InfillPCellularFillAngle: profile.InfillPCellularFillAngle,
                InfillPCellularFillAngleOver: profile.InfillPCellularFillAngleOver,
                InfillPCellularFillAngleStep: profile.InfillPCellularFillAngleStep,
                InfillPCellularFillAngleStepOver: profile.InfillPCellularFillAngleStepOver,
                InfillPCellularSpeed: profile.InfillPCellularSpeed,
                InfillPCellularSpeedOver: profile.InfillPCellularSpeedOver,
                Inset0PrintOrder: profile.Inset0PrintOrder,
                Inset0ExtrusionMultP: profile.Inset0ExtrusionMultP,
                Inset0ExtrusionMultPOver: profile.Inset0ExtrusionMultPOver,
                Inset0EWCoeff: profile.Inset0EWCoeff,
                Inset0EWCoeffOver: profile.Inset0EWCoeffOver,
                Inset0Count: profile.Inset0Count,
                Inset0CountOver: profile.Inset0CountOver,
                Inset0Speed: profile.Inset0Speed,
                Inset0SpeedOver: profile.Inset0SpeedOver,
                OuterContourExpansion: profile.OuterContourExpansion,
                OuterContourExpansionOver: profile.OuterContourExpansionOver,
                HolesExpansion: profile.HolesExpansion,
                HolesExpansionOver: profile.HolesExpansionOver,
                FLExtrusionMultP: profile.FLExtrusionMultP,
                FLExtrusionMultPOver: profile.FLExtrusionMultPOver,
                FlewCoeff: profile.FLEWCoeff,
                FlewCoeffOver: profile.FLEWCoeffOver,
                FLThickness: profile.FLThickness,
                FLThicknessOver: profile.FLThicknessOver,
                FLSpeed: profile.FLSpeed,
                FLSpeedOver: profile.FLSpeedOver,
                GenerateSupportTopInterface: profile.GenerateSupportTopInterface,
                GenerateSupportTopInterfaceOver: profile.GenerateSupportTopInterfaceOver,
                GenerateSupportBottomInterface: profile.GenerateSupportBottomInterface,
                GenerateSupportBottomInterfaceOver: profile.GenerateSupportBottomInterfaceOver,
                SupportTopInterfaceLayerCount: profile.SupportTopInterfaceLayerCount,
                SupportTopInterfaceLayerCountOver: profile.SupportTopInterfaceLayerCountOver,
                SupportBottomInterfaceLayerCount: profile.SupportBottomInterfaceLayerCount,
                SupportBottomInterfaceLayerCountOver: profile.SupportBottomInterfaceLayerCountOver,
                SupportInterfaceExtrusionMultrP: profile.SupportInterfaceExtrusionMultrP,
                SupportInterfaceExtrusionMultrPOver: profile.SupportInterfaceExtrusionMultrPOver,
                SupportInterfaceShellLoopsCount: profile.SupportInterfaceShellLoopsCount,
                SupportInterfaceShellLoopsCountOver: profile.SupportInterfaceShellLoopsCountOver,
                SupportInterfaceEWCoeff: profile.SupportInterfaceEWCoeff,
                SupportInterfaceEWCoeffOver: profile.SupportInterfaceEWCoeffOver,
                SupportInterfaceFillDensity: profile.SupportInterfaceFillDensity,
                SupportInterfaceFillDensityOver: profile.SupportInterfaceFillDensityOver,
                SupportInterfaceSpeed: profile.SupportInterfaceSpeed,
                SupportInterfaceSpeedOver: profile.SupportInterfaceSpeedOver,
                TreeInterfaceSupportInfillType: profile.TreeInterfaceSupportInfillType,
                TreeInterfaceSupportInfillTypeOver: profile.TreeInterfaceSupportInfillTypeOver,
                MacroLayerHeight: profile.MacroLayerHeight,
                MacroLayerHeightOver: profile.MacroLayerHeightOver,
                Inset0RatioToMacro: profile.Inset0RatioToMacro,
                Inset0RatioToMacroOver: profile.Inset0RatioToMacroOver,
                InsetXPRatioToMacro: profile.InsetXPRatioToMacro,
                InsetXPRatioToMacroOver: profile.InsetXPRatioToMacroOver,
                InfillRatioToMacro: profile.InfillRatioToMacro,
                InfillRatioToMacroOver: profile.InfillRatioToMacroOver,
                SupportThickRatioToMacro: profile.SupportThickRatioToMacro,
                SupportThickRatioToMacroOver: profile.SupportThickRatioToMacroOver,
                DoZHop: profile.DoZHop,
                DoZHopOver: profile.DoZHopOver,
                DoAvoidCrossingPerimeters: profile.DoAvoidCrossingPerimeters,
                DoAvoidCrossingPerimetersOver: profile.DoAvoidCrossingPerimetersOver,
                AvoidCrossingInnerOffsetCoeff: profile.AvoidCrossingInnerOffsetCoeff,
                AvoidCrossingInnerOffsetCoeffOver: profile.AvoidCrossingInnerOffsetCoeffOver,
                AvoidCrossingOuterOffsetCoeff: profile.AvoidCrossingOuterOffsetCoeff,
                AvoidCrossingOuterOffsetCoeffOver: profile.AvoidCrossingOuterOffsetCoeffOver,
                DoRetractOnlyWhenCrossingPerimeters: profile.DoRetractOnlyWhenCrossingPerimeters,
                DoRetractOnlyWhenCrossingPerimetersOver: profile.DoRetractOnlyWhenCrossingPerimetersOver,
                DoRetractOnLayerChange: profile.DoRetractOnLayerChange,
                DoRetractOnLayerChangeOver: profile.DoRetractOnLayerChangeOver,
                DoCoastAtEnd: profile.DoCoastAtEnd,
                DoCoastAtEndOver: profile.DoCoastAtEndOver,
                DoWipeNozzle: profile.DoWipeNozzle,
                DoWipeNozzleOver: profile.DoWipeNozzleOver,
                InfillExtensionIntoPerimeters: profile.InfillExtensionIntoPerimeters,
                InfillExtensionIntoPerimetersOver: profile.InfillExtensionIntoPerimetersOver,
                MinLayerTimeForSlowing: profile.MinLayerTimeForSlowing,
                MinLayerTimeForSlowingOver: profile.MinLayerTimeForSlowingOver,
                TrimGapRatio: profile.TrimGapRatio,
                TrimGapRatioOver: profile.TrimGapRatioOver,
                StartGcode: profile.StartGCode,
                StartGcodeOver: profile.StartGCodeOver,
                EndGCode: profile.EndGCode,
                EndGCodeOver: profile.EndGCodeOver,
                Description: profile.Description,
                DescriptionOver: profile.DescriptionOver,
                GenerateOverhangInsets: profile.GenerateOverhangInsets,
                GenerateOverhangInsetsOver: profile.GenerateOverhangInsetsOver,
                OverhangInsetPFlowMultiplier: profile.OverhangInsetPFlowMultiplier,
                OverhangInsetPFlowMultiplierOver: profile.OverhangInsetPFlowMultiplierOver,
                OverhangInsetPSpeed: profile.OverhangInsetPSpeed,
                OverhangInsetPSpeedOver: profile.OverhangInsetPSpeedOver,
                GenerateOverhangInfill: profile.GenerateOverhangInfill,
                GenerateOverhangInfillOver: profile.GenerateOverhangInfillOver,
                OverhangInfillTemperatureShift: profile.OverhangInfillTemperatureShift,
                OverhangInfillTemperatureShiftOver: profile.OverhangInfillTemperatureShiftOver,
                OverhangInfillPExtrusionMult: profile.OverhangInfillPExtrusionMult,
                OverhangInfillPExtrusionMultOver: profile.OverhangInfillPExtrusionMultOver,
                OverhangInfillPSpeed: profile.OverhangInfillPSpeed,
                OverhangInfillPSpeedOver: profile.OverhangInfillPSpeedOver,
                OverhangInfillPFanSpeed: profile.OverhangInfillPFanSpeed,
                OverhangInfillPFanSpeedOver: profile.OverhangInfillPFanSpeedOver,
                OverhangInfillPOverrideFanSpeed: profile.OverhangInfillPOverrideFanSpeed,
                OverhangInfillPOverrideFanSpeedOver: profile.OverhangInfillPOverrideFanSpeedOver,
                InsetXPExtrusionMultP: profile.InsetXPExtrusionMultP,
                InsetXPExtrusionMultPOver: profile.InsetXPExtrusionMultPOver,
                InsetXPEWCoeff: profile.InsetXPEWCoeff,
                InsetXPEWCoeffOver: profile.InsetXPEWCoeffOver,
                InsetXPCount: profile.InsetXPCount,
                InsetXPCountOver: profile.InsetXPCountOver,
                InsetXPSpeed: profile.InsetXPSpeed,
                InsetXPSpeedOver: profile.InsetXPSpeedOver,
                AllowGenerateFiber: profile.AllowGenerateFiber,
                FiberDoZHopAfterCut: profile.FiberDoZHopAfterCut,
                FiberDoZHopAfterCutOver: profile.FiberDoZHopAfterCutOver,
                FiberPrintOrder: profile.FiberPrintOrder,
                FiberPrintOrderOver: profile.FiberPrintOrderOver,
                FiberStartMaxSpeed: profile.FiberStartMaxSpeed,
                FiberStartMaxSpeedOver: profile.FiberStartMaxSpeedOver,
                FiberStartMinSpeed: profile.FiberStartMinSpeed,
                FiberStartMinSpeedOver: profile.FiberStartMinSpeedOver,
                FiberStartMinLimitSpeed: profile.FiberStartMinLimitSpeed,
                FiberStartMinLimitSpeedOver: profile.FiberStartMinLimitSpeedOver,
                FiberNormalMaxSpeed: profile.FiberNormalMaxSpeed,
                FiberNormalMaxSpeedOver: profile.FiberNormalMaxSpeedOver,
                FiberNormalMinSpeed: profile.FiberNormalMinSpeed,
                FiberNormalMinSpeedOver: profile.FiberNormalMinSpeedOver,
                FiberNormalMinLimitSpeed: profile.FiberNormalMinLimitSpeed,
                FiberNormalMinLimitSpeedOver: profile.FiberNormalMinLimitSpeedOver,
                FiberFinishMaxSpeed: profile.FiberFinishMaxSpeed,
                FiberFinishMaxSpeedOver: profile.FiberFinishMaxSpeedOver,
                FiberFinishMinSpeed: profile.FiberFinishMinSpeed,
                FiberFinishMinSpeedOver: profile.FiberFinishMinSpeedOver,
                FiberFinishMinLimitSpeed: profile.FiberFinishMinLimitSpeed,
                FiberFinishMinLimitSpeedOver: profile.FiberFinishMinLimitSpeedOver,
                OverrideCorrectionSegmentSpeed: profile.OverrideCorrectionSegmentSpeed,
                OverrideCorrectionSegmentSpeedOver: profile.OverrideCorrectionSegmentSpeedOver,
                CorrectionMoveSpeed: profile.CorrectionMoveSpeed,
                CorrectionMoveSpeedOver: profile.CorrectionMoveSpeedOver,
                CorrectionMoveFiberFeedrate: profile.CorrectionMoveFiberFeedrate,
                CorrectionMoveFiberFeedrateOver: profile.CorrectionMoveFiberFeedrateOver,
                FiberMinRadius: profile.FiberMinRadius,
                FiberMinRadiusOver: profile.FiberMinRadiusOver,
                FiberMaxArcSegmentLength: profile.FiberMaxArcSegmentLength,
                FiberMaxArcSegmentLengthOver: profile.FiberMaxArcSegmentLengthOver,
                FiberStartLength: profile.FiberStartLength,
                FiberStartLengthOver: profile.FiberStartLengthOver,
                FiberSlowLength: profile.FiberSlowLength,
                FiberSlowLengthOver: profile.FiberSlowLengthOver,
                FiberTensionLength: profile.FiberTensionLength,
                FiberTensionLengthOver: profile.FiberTensionLengthOver,
                FiberTensionFeedrate: profile.FiberTensionFeedrate,
                FiberTensionFeedrateOver: profile.FiberTensionFeedrateOver,
                FiberTensionReleaseFraction: profile.FiberTensionReleaseFraction,
                FiberTensionReleaseFractionOver: profile.FiberTensionReleaseFractionOver,
                FiberAfterCutExtrusionMultP: profile.FiberAfterCutExtrusionMultP,
                FiberAfterCutExtrusionMultPOver: profile.FiberAfterCutExtrusionMultPOver,
                GenerateFiberInfill: profile.GenerateFiberInfill,
                GenerateFiberInfillOver: profile.GenerateFiberInfillOver,
                InfillFType: profile.InfillFType,
                InfillFTypeOver: profile.InfillFTypeOver,
                InfillFRhombicFillDensity: profile.InfillFRhombicFillDensity,
                InfillFRhombicFillDensityOver: profile.InfillFRhombicFillDensityOver,
                InfillFRhombicFirstRibAngle: profile.InfillFRhombicFirstRibAngle,
                InfillFRhombicFirstRibAngleOver: profile.InfillFRhombicFirstRibAngleOver,
                InfillFRhombicSecondRibAngle: profile.InfillFRhombicSecondRibAngle,
                InfillFRhombicSecondRibAngleOver: profile.InfillFRhombicSecondRibAngleOver,
                InfillFAnisogridFillDensity: profile.InfillFAnisogridFillDensity,
                InfillFAnisogridFillDensityOver: profile.InfillFAnisogridFillDensityOver,
                InfillFAnisogridFillAngle: profile.InfillFAnisogridFillAngle,
                InfillFAnisogridFillAngleOver: profile.InfillFAnisogridFillAngleOver,
                InfillFAnisogridRibsAngle: profile.InfillFAnisogridRibsAngle,
                InfillFAnisogridRibsAngleOver: profile.InfillFAnisogridRibsAngleOver,
                InfillFIsogridFillDensity: profile.InfillFIsogridFillDensity,
                InfillFIsogridFillDensityOver: profile.InfillFIsogridFillDensityOver,
                InfillFIsogridFillAngle: profile.InfillFIsogridFillAngle,
                InfillFIsogridFillAngleOver: profile.InfillFIsogridFillAngleOver,
                InfillFTetragridFillDensity: profile.InfillFTetragridFillDensity,
                InfillFTetragridFillDensityOver: profile.InfillFTetragridFillDensityOver,
                InfillFTetragridFillAngle: profile.InfillFTetragridFillAngle,
                InfillFTetragridFillAngleOver: profile.InfillFTetragridFillAngleOver,
                InfillFTetragridRibsAngle: profile.InfillFTetragridRibsAngle,
                InfillFTetragridRibsAngleOver: profile.InfillFTetragridRibsAngleOver,
                InfillFTetragridSideAngle: profile.InfillFTetragridSideAngle,
                InfillFTetragridSideAngleOver: profile.InfillFTetragridSideAngleOver,
                InfillFSolidAngleList: profile.InfillFSolidAngleList,
                InfillFSolidAngleListOver: profile.InfillFSolidAngleListOver,
                InfillFAnisogridRibPlacement: profile.InfillFAnisogridRibPlacement,
                InfillFAnisogridRibPlacementOver: profile.InfillFAnisogridRibPlacementOver,
                GenerateFiberPerimeters: profile.GenerateFiberPerimeters,
                GenerateFiberPerimetersOver: profile.GenerateFiberPerimetersOver,
                InsetFOuterCount: profile.InsetFOuterCount,
                InsetFOuterCountOver: profile.InsetFOuterCountOver,
                InsetFInnerCount: profile.InsetFInnerCount,
                InsetFInnerCountOver: profile.InsetFInnerCountOver,
                InsetXPOuterWithFiberCount: profile.InsetXPOuterWithFiberCount,
                InsetXPOuterWithFiberCountOver: profile.InsetXPOuterWithFiberCountOver,
                InsetXPInnerWithFiberCount: profile.InsetXPInnerWithFiberCount,
                InsetXPInnerWithFiberCountOver: profile.InsetXPInnerWithFiberCountOver,
                InsetXFEW: profile.InsetXFEW,
                InsetXFEWOver: profile.InsetXFEWOver,
                InsetXFExtrusionFPercent: profile.InsetXFExtrusionFPercent,
                InsetXFExtrusionFPercentOver: profile.InsetXFExtrusionFPercentOver,
                InsetXFSpeedCoeff: profile.InsetXFSpeedCoeff,
                InsetXFSpeedCoeffOver: profile.InsetXFSpeedCoeffOver,
                MinimumPerimeterLength: profile.MinimumPerimeterLength,
                MinimumPerimeterLengthOver: profile.MinimumPerimeterLengthOver,
                GenerateSkirt: profile.GenerateSkirt,
                GenerateSkirtOver: profile.GenerateSkirtOver,
                SkirtExtrusionMultP: profile.SkirtExtrusionMultP,
                SkirtExtrusionMultPOver: profile.SkirtExtrusionMultPOver,
                SkirtDistance: profile.SkirtDistance,
                SkirtDistanceOver: profile.SkirtDistanceOver,
                SkirtLoops: profile.SkirtLoops,
                SkirtLoopsOver: profile.SkirtLoopsOver,
                InfillFSolidEW: profile.InfillFSolidEW,
                InfillFSolidEWOver: profile.InfillFSolidEWOver,
                InfillFSolidExtrusionFPercent: profile.InfillFSolidExtrusionFPercent,
                InfillFSolidExtrusionFPercentOver: profile.InfillFSolidExtrusionFPercentOver,
                InfillFSolidSpeedCoeff: profile.InfillFSolidSpeedCoeff,
                InfillFSolidSpeedCoeffOver: profile.InfillFSolidSpeedCoeffOver,
                InfillFSolidMinSegmentLength: profile.InfillFSolidMinSegmentLength,
                InfillFSolidMinSegmentLengthOver: profile.InfillFSolidMinSegmentLengthOver,
                InfillFSolidExtendIntoPerimeters: profile.InfillFSolidExtendIntoPerimeters,
                InfillFSolidExtendIntoPerimetersOver: profile.InfillFSolidExtendIntoPerimetersOver,
                InfillPSolidBottomTopLayerCount: profile.InfillSBottomTopLayerCount,
                InfillPSolidBottomTopLayerCountOver: profile.InfillSBottomTopLayerCountOver,
                InfillPSolidDoThinLayersOnTop: profile.InfillPSolidDoThinLayersOnTop,
                InfillPSolidDoThinLayersOnTopOver: profile.InfillPSolidDoThinLayersOnTopOver,
                TopMostSkinInfillPattern: profile.TopMostSkinInfillPattern,
                TopMostSkinInfillPatternOver: profile.TopMostSkinInfillPatternOver,
                TopMostSkinExtrusionMultP: profile.TopMostSkinExtrusionMultP,
                TopMostSkinExtrusionMultPOver: profile.TopMostSkinExtrusionMultPOver,
                TopMostSkinEWCoeff: profile.TopMostSkinEWCoeff,
                TopMostSkinEWCoeffOver: profile.TopMostSkinEWCoeffOver,
                TopMostSkinSpeed: profile.TopMostSkinSpeed,
                TopMostSkinSpeedOver: profile.TopMostSkinSpeedOver,
                TopMostSkinInfillAngle: profile.TopMostSkinInfillAngle,
                TopMostSkinInfillAngleOver: profile.TopMostSkinInfillAngleOver,
                TopMostSkinInfillExtendIntoPerimeterRatio: profile.TopMostSkinInfillExtendIntoPerimeterRatio,
                TopMostSkinInfillExtendIntoPerimeterRatioOver: profile.TopMostSkinInfillExtendIntoPerimeterRatioOver,
                TopIntermediateSkinInfillPattern: profile.TopIntermediateSkinInfillPattern,
                TopIntermediateSkinInfillPatternOver: profile.TopIntermediateSkinInfillPatternOver,
                TopIntermediateSkinExtrusionMultP: profile.TopIntermediateSkinExtrusionMultP,
                TopIntermediateSkinExtrusionMultPOver: profile.TopIntermediateSkinExtrusionMultPOver,
                TopIntermediateSkinEWCoeff: profile.TopIntermediateSkinEWCoeff,
                TopIntermediateSkinEWCoeffOver: profile.TopIntermediateSkinEWCoeffOver,
                TopIntermediateSkinSpeed: profile.TopIntermediateSkinSpeed,
                TopIntermediateSkinSpeedOver: profile.TopIntermediateSkinSpeedOver,
                TopIntermediateSkinInfillAngle: profile.TopIntermediateSkinInfillAngle,
                TopIntermediateSkinInfillAngleOver: profile.TopIntermediateSkinInfillAngleOver,
                TopIntermediateSkinInfillExtendIntoPerimeterRatio: profile.TopIntermediateSkinInfillExtendIntoPerimeterRatio,
                TopIntermediateSkinInfillExtendIntoPerimeterRatioOver: profile.TopIntermediateSkinInfillExtendIntoPerimeterRatioOver,
                BottomSkinInfillPattern: profile.BottomSkinInfillPattern,
                BottomSkinInfillPatternOver: profile.BottomSkinInfillPatternOver,
                BottomSkinExtrusionMultP: profile.BottomSkinExtrusionMultP,
                BottomSkinExtrusionMultPOver: profile.BottomSkinExtrusionMultPOver,
                BottomSkinEWCoeff: profile.BottomSkinEWCoeff,
                BottomSkinEWCoeffOver: profile.BottomSkinEWCoeffOver,
                BottomSkinSpeed: profile.BottomSkinSpeed,
                BottomSkinSpeedOver: profile.BottomSkinSpeedOver,
                BottomSkinInfillAngle: profile.BottomSkinInfillAngle,
                BottomSkinInfillAngleOver: profile.BottomSkinInfillAngleOver,
                BottomSkinInfillExtendIntoPerimeterRatio: profile.BottomSkinInfillExtendIntoPerimeterRatio,
                BottomSkinInfillExtendIntoPerimeterRatioOver: profile.BottomSkinInfillExtendIntoPerimeterRatioOver,
                InfillPMicroFillPattern: profile.InfillPMicroFillPattern,
                InfillPMicroFillPatternOver: profile.InfillPMicroFillPatternOver,
                InfillPMicroExtrusionMultP: profile.InfillPMicroExtrusionMultP,
                InfillPMicroExtrusionMultPOver: profile.InfillPMicroExtrusionMultPOver,
                InfillPMicroSpeed: profile.InfillPMicroSpeed,
                InfillPMicroSpeedOver: profile.InfillPMicroSpeedOver,
                InfillPMicroFillAngle: profile.InfillPMicroFillAngle,
                InfillPMicroFillAngleOver: profile.InfillPMicroFillAngleOver,
                InfillPMicroFillAngleStep: profile.InfillPMicroFillAngleStep,
                InfillPMicroFillAngleStepOver: profile.InfillPMicroFillAngleStepOver,
                InfillPMicroInfillExtendIntoPerimeterRatio: profile.InfillPMicroInfillExtendIntoPerimeterRatio,
                InfillPMicroInfillExtendIntoPerimeterRatioOver: profile.InfillPMicroInfillExtendIntoPerimeterRatioOver,
                GenerateSupport: profile.GenerateSupport,
                GenerateSupportOver: profile.GenerateSupportOver,
                SupportExtrusionMultP: profile.SupportExtrusionMultP,
                SupportExtrusionMultPOver: profile.SupportExtrusionMultPOver,
                SupportEWCoeff: profile.SupportEWCoeff,
                SupportEWCoeffOver: profile.SupportEWCoeffOver,
                SupportFillType: profile.SupportFillType,
                SupportFillTypeOver: profile.SupportFillTypeOver,
                SupportFillDensity: profile.SupportFillDensity,
                SupportFillDensityOver: profile.SupportFillDensityOver,
                ClassicSupportBaseFillAngle: profile.ClassicSupportBaseFillAngle,
                ClassicSupportBaseFillAngleOver: profile.ClassicSupportBaseFillAngleOver,
                SupportShellLoopsCount: profile.SupportShellLoopsCount,
                SupportShellLoopsCountOver: profile.SupportShellLoopsCountOver,
                SupportSpeed: profile.SupportSpeed,
                SupportSpeedOver: profile.SupportSpeedOver,
                SupportDoAirgaps: profile.SupportDoAirgaps,
                SupportDoAirgapsOver: profile.SupportDoAirgapsOver,
                SupportAirGapTop: profile.SupportAirGapTop,
                SupportAirGapTopOver: profile.SupportAirGapTopOver,
                SupportAirGapBottom: profile.SupportAirGapBottom,
                SupportAirGapBottomOver: profile.SupportAirGapBottomOver,
                ClassicSupportXYDistance: profile.ClassicSupportXYDistance,
                ClassicSupportXYDistanceOver: profile.ClassicSupportXYDistanceOver,
                ClassicSupportExpansion: profile.ClassicSupportExpansion,
                ClassicSupportExpansionOver: profile.ClassicSupportExpansionOver,
                TreeSupportExpansion: profile.TreeSupportExpansion,
                TreeSupportExpansionOver: profile.TreeSupportExpansionOver,
                SelfSupportDistanceCoeff: profile.SelfSupportDistanceCoeff,
                SelfSupportDistanceCoeffOver: profile.SelfSupportDistanceCoeffOver,
                GenerateInternalSupport: profile.GenerateInternalSupport,
                GenerateInternalSupportOver: profile.GenerateInternalSupportOver,
                GenerateWipeTower: profile.GenerateWipeTower,
                GenerateWipeTowerOver: profile.GenerateWipeTowerOver,
                WipeTowerPosX: profile.WipeTowerPosX,
                WipeTowerPosXOver: profile.WipeTowerPosXOver,
                WipeTowerPosY: profile.WipeTowerPosY,
                WipeTowerPosYOver: profile.WipeTowerPosYOver,
                WipeTowerWidth: profile.WipeTowerWidth,
                WipeTowerWidthOver: profile.WipeTowerWidthOver,
                WipeTowerLength: profile.WipeTowerLength,
                WipeTowerLengthOver: profile.WipeTowerLengthOver,
                WipeTowerLoopsCount: profile.WipeTowerLoopsCount,
                WipeTowerLoopsCountOver: profile.WipeTowerLoopsCountOver,
                WipeTowerBrimLoopsCount: profile.WipeTowerBrimLoopsCount,
                WipeTowerBrimLoopsCountOver: profile.WipeTowerBrimLoopsCountOver,
                InfillSTopLayerCount: profile.InfillSTopLayerCount,
                InfillSTopLayerCountOver: profile.InfillSTopLayerCountOver,
                InfillSBottomLayerCount: profile.InfillSBottomLayerCount,
                InfillSBottomLayerCountOver: profile.InfillSBottomLayerCountOver,
                CurrentTreeSupportStyle: profile.CurrentTreeSupportStyle,
                CurrentTreeSupportStyleOver: profile.CurrentTreeSupportStyleOver,
                TreeSupportThresholdAngle: profile.TreeSupportThresholdAngle,
                TreeSupportThresholdAngleOver: profile.TreeSupportThresholdAngleOver,
                TreeSupportBranchDistance: profile.TreeSupportBranchDistance,
                TreeSupportBranchDistanceOver: profile.TreeSupportBranchDistanceOver,
                TreeSupportBranchDiameter: profile.TreeSupportBranchDiameter,
                TreeSupportBranchDiameterOver: profile.TreeSupportBranchDiameterOver,
                TreeSupportBranchAngle: profile.TreeSupportBranchAngle,
                TreeSupportBranchAngleOver: profile.TreeSupportBranchAngleOver,
                TreeSupportBranchDiameterAngle: profile.TreeSupportBranchDiameterAngle,
                TreeSupportBranchDiameterAngleOver: profile.TreeSupportBranchDiameterAngleOver,
                TreeSupportXYDistance: profile.TreeSupportXYDistance,
                TreeSupportXYDistanceOver: profile.TreeSupportXYDistanceOver,
                TreeSupportAutoBrim: profile.TreeSupportAutoBrim,
                TreeSupportAutoBrimOver: profile.TreeSupportAutoBrimOver,
                ClassicSupportAutoBrim: profile.ClassicSupportAutoBrim,
                ClassicSupportAutoBrimOver: profile.ClassicSupportAutoBrimOver,
                TreeSupportBrimWidth: profile.TreeSupportBrimWidth,
                ClassicSupportBrimWidth: profile.ClassicSupportBrimWidth,
                TreeSupportBrimWidthOver: profile.TreeSupportBrimWidthOver,
                ClassicSupportBrimWidthOver: profile.ClassicSupportBrimWidthOver,
                TreeSupportTopZDistance: profile.TreeSupportTopZDistance,
                TreeSupportTopZDistanceOver: profile.TreeSupportTopZDistanceOver,
                TreeSupportBottomZDistance: profile.TreeSupportBottomZDistance,
                TreeSupportBottomZDistanceOver: profile.TreeSupportBottomZDistanceOver,
                TreeSupportUseIndependentLayerHeight: profile.TreeSupportUseIndependentLayerHeight,
                TreeSupportUseIndependentLayerHeightOver: profile.TreeSupportUseIndependentLayerHeightOver,
                TreeSupportMinLayerHeight: profile.TreeSupportMinLayerHeight,
                TreeSupportMinLayerHeightOver: profile.TreeSupportMinLayerHeightOver,
                TreeSupportMaxLayerHeight: profile.TreeSupportMaxLayerHeight,
                TreeSupportMaxLayerHeightOver: profile.TreeSupportMaxLayerHeightOver,
                TreeSupportInterfaceFillAngle: profile.TreeSupportInterfaceFillAngle,
                TreeSupportInterfaceFillAngleOver: profile.TreeSupportInterfaceFillAngleOver,
                TreeSupportInterfaceFillAngleStep: profile.TreeSupportInterfaceFillAngleStep,
                TreeSupportInterfaceFillAngleStepOver: profile.TreeSupportInterfaceFillAngleStepOver,
                TreeSupportBodyInfillType: profile.TreeSupportBodyInfillType,
                TreeSupportBodyInfillTypeOver: profile.TreeSupportBodyInfillTypeOver,
                TreeSupportHybridNormalFillType: profile.TreeSupportHybridNormalFillType,
                TreeSupportHybridNormalFillTypeOver: profile.TreeSupportHybridNormalFillTypeOver,
                TreeSupportBodyFillDensity: profile.TreeSupportBodyFillDensity,
                TreeSupportBodyFillDensityOver: profile.TreeSupportBodyFillDensityOver,
                TreeSupportBodyFillAngle: profile.TreeSupportBodyFillAngle,
                TreeSupportBodyFillAngleOver: profile.TreeSupportBodyFillAngleOver,
                TreeSupportBodyFillAngleStep: profile.TreeSupportBodyFillAngleStep,
                TreeSupportBodyFillAngleStepOver: profile.TreeSupportBodyFillAngleStepOver,
                TreeSupportWallCount: profile.TreeSupportWallCount,
                TreeSupportWallCountOver: profile.TreeSupportWallCountOver,
                TreeSupportMode: profile.TreeSupportMode,
                TreeSupportModeOver: profile.TreeSupportModeOver,
                TreeSupportCriticalRegionsOnly: profile.TreeSupportCriticalRegionsOnly,
                TreeSupportCriticalRegionsOnlyOver: profile.TreeSupportCriticalRegionsOnlyOver,
                TreeSupportRemoveSmallOverhangs: profile.TreeSupportRemoveSmallOverhangs,
                TreeSupportRemoveSmallOverhangsOver: profile.TreeSupportRemoveSmallOverhangsOver,
                OrganicTreeSupportBranchAngle: profile.OrganicTreeSupportBranchAngle,
                OrganicTreeSupportBranchAngleOver: profile.OrganicTreeSupportBranchAngleOver,
                OrganicTreeSupportPreferredBranchAngle: profile.OrganicTreeSupportPreferredBranchAngle,
                OrganicTreeSupportPreferredBranchAngleOver: profile.OrganicTreeSupportPreferredBranchAngleOver,
                OrganicTreeSupportBranchDistance: profile.OrganicTreeSupportBranchDistance,
                OrganicTreeSupportBranchDistanceOver: profile.OrganicTreeSupportBranchDistanceOver,
                OrganicTreeSupportBranchDiameter: profile.OrganicTreeSupportBranchDiameter,
                OrganicTreeSupportBranchDiameterOver: profile.OrganicTreeSupportBranchDiameterOver,
                OrganicTreeSupportTipDiameter: profile.OrganicTreeSupportTipDiameter,
                OrganicTreeSupportTipDiameterOver: profile.OrganicTreeSupportTipDiameterOver,
                OrganicTreeSupportTopDensity: profile.OrganicTreeSupportTopDensity,
                OrganicTreeSupportTopDensityOver: profile.OrganicTreeSupportTopDensityOver,
                WipeTowerPrintSpeed: profile.WipeTowerPrintSpeed,
                WipeTowerPrintSpeedOver: profile.WipeTowerPrintSpeedOver,
                InsetXFCalcOrder: profile.InsetXFCalcOrder,
                InsetXFCalcOrderOver: profile.InsetXFCalcOrderOver,
                MustGenerateFiberPerimeters: profile.MustGenerateFiberPerimeters,
                MustGenerateFiberPerimetersOver: profile.MustGenerateFiberPerimetersOver,
                EnableArcFitting: profile.EnableArcFitting,
                EnableArcFittingOver: profile.EnableArcFittingOver,
                IsSpiralVase: profile.IsSpiralVase,
                IsSpiralVaseOver: profile.IsSpiralVaseOver,
                PrimingLineLength: 0,
                PrimingLineLengthOver: null,
                PrimingLineCenterPosX: 0,
                PrimingLineCenterPosXOver: null,
                PrimingLineCenterPosY: 0,
                PrimingLineCenterPosYOver: null,
                PrimingLineWidth: 0,
                PrimingLineWidthOver: null,
                PrimingLineHeight: 0,
                PrimingLineHeightOver: null,
                InfillExtendIntoPerimeterRatioPlasticSolid: profile.InfillExtendIntoPerimeterRatioPlasticSolid,
                InfillExtendIntoPerimeterRatioPlasticSolidOver: profile.InfillExtendIntoPerimeterRatioPlasticSolidOver,
                InfillExtendIntoPerimeterRatioPlasticCellular: profile.InfillExtendIntoPerimeterRatioPlasticCellular,
                InfillExtendIntoPerimeterRatioPlasticCellularOver: profile.InfillExtendIntoPerimeterRatioPlasticCellularOver,
                PlasticExtrusionCompensationRatio: profile.PlasticExtrusionCompensationRatio,
                PlasticExtrusionCompensationRatioOver: profile.PlasticExtrusionCompensationRatioOver,
                FiberExtrusionCompensationRatio: profile.FiberExtrusionCompensationRatio,
                FiberExtrusionCompensationRatioOver: profile.FiberExtrusionCompensationRatioOver,
                EnableAdjustSeamStartPositionPlastic: profile.EnableAdjustSeamStartPositionPlastic,
                SeamStartPositionTypePlastic: profile.SeamStartPositionTypePlastic,
                SeamStartPositionOffsetPlastic: profile.SeamStartPositionOffsetPlastic,
                EnableAdjustSeamDistributionPositionPlastic: profile.EnableAdjustSeamDistributionPositionPlastic,
                SeamDistributionPositionTypePlastic: profile.SeamDistributionPositionTypePlastic,
                SeamDistributionPositionOffsetPlastic: profile.SeamDistributionPositionOffsetPlastic,
                EnableAdjustSeamStartPositionFiber: profile.EnableAdjustSeamStartPositionFiber,
                SeamStartPositionTypeFiber: profile.SeamStartPositionTypeFiber,
                SeamStartPositionOffsetFiber: profile.SeamStartPositionOffsetFiber,
                EnableAdjustSeamDistributionPositionFiber: profile.EnableAdjustSeamDistributionPositionFiber,
                SeamDistributionPositionTypeFiber: profile.SeamDistributionPositionTypeFiber,
                SeamDistributionPositionOffsetFiber: profile.SeamDistributionPositionOffsetFiber,
                PrintMode: null)
            {
                // The initializer runs after the constructor, so these assignments win over the
                // constructor arguments. PrintMode, passed as null above, ends up with the
                // profile's value. Settings the DTO constructor does not take, such as the
                // cellular anchor lengths, lateral grid angles and the whole classic, hybrid and
                // organic support family, are carried only here. They are copied without the
                // ProfileLimits defaults the reverse Map applies, so whatever the entity holds,
                // including a null where its type allows one, reaches the DTO unchanged. The
                // fan-speed array is rebuilt element by element rather than shared.
                ProfileGroupId = profile.ProfileGroupId,
                PrintMode = profile.PrintMode,
                ProfileEnable = profile.ProfileEnable,

                InfillPCellularMultiLineCount = profile.InfillPCellularMultiLineCount,
                InfillPCellularAnchorLengthMM = profile.InfillPCellularAnchorLengthMM,
                InfillPCellularAnchorMaximumLengthMM = profile.InfillPCellularAnchorMaximumLengthMM,

                InfillPLateralGridAngle1Degree = profile.InfillPLateralGridAngle1Degree,
                InfillPLateralGridAngle1DegreeOver = profile.InfillPLateralGridAngle1DegreeOver,
                InfillPLateralGridAngle2Degree = profile.InfillPLateralGridAngle2Degree,
                InfillPLateralGridAngle2DegreeOver = profile.InfillPLateralGridAngle2DegreeOver,
                InfillPLateralTrianglesSideAngleDegree = profile.InfillPLateralTrianglesSideAngleDegree,
                InfillPLateralTrianglesSideAngleDegreeOver = profile.InfillPLateralTrianglesSideAngleDegreeOver,
                InfillPLateralHoneycombOverhangAngleDegree = profile.InfillPLateralHoneycombOverhangAngleDegree,
                InfillPLateralHoneycombOverhangAngleDegreeOver = profile.InfillPLateralHoneycombOverhangAngleDegreeOver,
                InfillPOctahedralCellsSideAngleDegree = profile.InfillPOctahedralCellsSideAngleDegree,
                InfillPOctahedralCellsSideAngleDegreeOver = profile.InfillPOctahedralCellsSideAngleDegreeOver,
                InfillPOctahedralCellsMinLayerOverlapPercent = profile.InfillPOctahedralCellsMinLayerOverlapPercent,
                InfillPOctahedralCellsMinLayerOverlapPercentOver = profile.InfillPOctahedralCellsMinLayerOverlapPercentOver,
                InfillPCuboidalCellsHeightRatio = profile.InfillPCuboidalCellsHeightRatio,
                InfillPCuboidalCellsHeightRatioOver = profile.InfillPCuboidalCellsHeightRatioOver,

                CurrentSupportType = profile.CurrentSupportType,
                CurrentSupportTypeOver = profile.CurrentSupportTypeOver,
                CurrentNormalSupportStyle = profile.CurrentNormalSupportStyle,
                CurrentNormalSupportStyleOver = profile.CurrentNormalSupportStyleOver,
                ClassicSupportMode = profile.ClassicSupportMode,
                ClassicSupportModeOver = profile.ClassicSupportModeOver,
                ClassicSupportBodyInfillType = profile.ClassicSupportBodyInfillType,
                ClassicSupportBodyInfillTypeOver = profile.ClassicSupportBodyInfillTypeOver,
                SupportBasePatternSpacing = profile.SupportBasePatternSpacing,
                SupportBasePatternSpacingOver = profile.SupportBasePatternSpacingOver,
                ClassicSupportBasePatternSpacing = profile.ClassicSupportBasePatternSpacing,
                ClassicSupportBasePatternSpacingOver = profile.ClassicSupportBasePatternSpacingOver,
                TreeSupportTopInterfaceSpacing = profile.TreeSupportTopInterfaceSpacing,
                TreeSupportTopInterfaceSpacingOver = profile.TreeSupportTopInterfaceSpacingOver,
                TreeSupportBottomInterfaceSpacing = profile.TreeSupportBottomInterfaceSpacing,
                TreeSupportBottomInterfaceSpacingOver = profile.TreeSupportBottomInterfaceSpacingOver,
                ClassicInterfaceSupportInfillType = profile.ClassicInterfaceSupportInfillType,
                ClassicInterfaceSupportInfillTypeOver = profile.ClassicInterfaceSupportInfillTypeOver,
                ClassicSupportTopInterfaceSpacing = profile.ClassicSupportTopInterfaceSpacing,
                ClassicSupportTopInterfaceSpacingOver = profile.ClassicSupportTopInterfaceSpacingOver,
                ClassicSupportBottomInterfaceSpacing = profile.ClassicSupportBottomInterfaceSpacing,
                ClassicSupportBottomInterfaceSpacingOver = profile.ClassicSupportBottomInterfaceSpacingOver,
                ClassicSupportInterfaceFillAngle = profile.ClassicSupportInterfaceFillAngle,
                ClassicSupportInterfaceFillAngleOver = profile.ClassicSupportInterfaceFillAngleOver,
                ClassicSupportInterfaceFillAngleStep = profile.ClassicSupportInterfaceFillAngleStep,
                ClassicSupportInterfaceFillAngleStepOver = profile.ClassicSupportInterfaceFillAngleStepOver,
                SupportThresholdAngleDegree = profile.SupportThresholdAngleDegree,
                SupportThresholdAngleDegreeOver = profile.SupportThresholdAngleDegreeOver,
                ClassicSupportTopZDistance = profile.ClassicSupportTopZDistance,
                ClassicSupportTopZDistanceOver = profile.ClassicSupportTopZDistanceOver,
                ClassicSupportBottomZDistance = profile.ClassicSupportBottomZDistance,
                ClassicSupportBottomZDistanceOver = profile.ClassicSupportBottomZDistanceOver,
                ClassicSupportUseIndependentLayerHeight = profile.ClassicSupportUseIndependentLayerHeight,
                ClassicSupportUseIndependentLayerHeightOver = profile.ClassicSupportUseIndependentLayerHeightOver,
                ClassicSupportMinLayerHeight = profile.ClassicSupportMinLayerHeight,
                ClassicSupportMinLayerHeightOver = profile.ClassicSupportMinLayerHeightOver,
                ClassicSupportMaxLayerHeight = profile.ClassicSupportMaxLayerHeight,
                ClassicSupportMaxLayerHeightOver = profile.ClassicSupportMaxLayerHeightOver,
                ClassicSupportRemoveSmallOverhang = profile.ClassicSupportRemoveSmallOverhang,
                ClassicSupportRemoveSmallOverhangOver = profile.ClassicSupportRemoveSmallOverhangOver,
                ClassicSupportWallCount = profile.ClassicSupportWallCount,
                ClassicSupportWallCountOver = profile.ClassicSupportWallCountOver,
                SupportObjectFirstLayerGap = profile.SupportObjectFirstLayerGap,
                SupportObjectFirstLayerGapOver = profile.SupportObjectFirstLayerGapOver,
                HybridSupportMode = profile.HybridSupportMode,
                HybridSupportModeOver = profile.HybridSupportModeOver,
                HybridSupportOnBuildPlateOnly = profile.HybridSupportOnBuildPlateOnly,
                HybridSupportOnBuildPlateOnlyOver = profile.HybridSupportOnBuildPlateOnlyOver,
                HybridSupportThresholdAngleDegree = profile.HybridSupportThresholdAngleDegree,
                HybridSupportThresholdAngleDegreeOver = profile.HybridSupportThresholdAngleDegreeOver,
                HybridSupportCriticalRegionsOnly = profile.HybridSupportCriticalRegionsOnly,
                HybridSupportCriticalRegionsOnlyOver = profile.HybridSupportCriticalRegionsOnlyOver,
                HybridSupportRemoveSmallOverhangs = profile.HybridSupportRemoveSmallOverhangs,
                HybridSupportRemoveSmallOverhangsOver = profile.HybridSupportRemoveSmallOverhangsOver,
                HybridSupportExpansion = profile.HybridSupportExpansion,
                HybridSupportExpansionOver = profile.HybridSupportExpansionOver,
                HybridSupportXYDistance = profile.HybridSupportXYDistance,
                HybridSupportXYDistanceOver = profile.HybridSupportXYDistanceOver,
                HybridSupportTopZDistance = profile.HybridSupportTopZDistance,
                HybridSupportTopZDistanceOver = profile.HybridSupportTopZDistanceOver,
                HybridSupportBottomZDistance = profile.HybridSupportBottomZDistance,
                HybridSupportBottomZDistanceOver = profile.HybridSupportBottomZDistanceOver,
                HybridSupportUseIndependentLayerHeight = profile.HybridSupportUseIndependentLayerHeight,
                HybridSupportUseIndependentLayerHeightOver = profile.HybridSupportUseIndependentLayerHeightOver,
                HybridSupportMinLayerHeight = profile.HybridSupportMinLayerHeight,
                HybridSupportMinLayerHeightOver = profile.HybridSupportMinLayerHeightOver,
                HybridSupportMaxLayerHeight = profile.HybridSupportMaxLayerHeight,
                HybridSupportMaxLayerHeightOver = profile.HybridSupportMaxLayerHeightOver,
                HybridSupportGenerateTopInterface = profile.HybridSupportGenerateTopInterface,
                HybridSupportGenerateTopInterfaceOver = profile.HybridSupportGenerateTopInterfaceOver,
                HybridSupportTopInterfaceLayerCount = profile.HybridSupportTopInterfaceLayerCount,
                HybridSupportTopInterfaceLayerCountOver = profile.HybridSupportTopInterfaceLayerCountOver,
                HybridSupportGenerateBottomInterface = profile.HybridSupportGenerateBottomInterface,
                HybridSupportGenerateBottomInterfaceOver = profile.HybridSupportGenerateBottomInterfaceOver,
                HybridSupportBottomInterfaceLayerCount = profile.HybridSupportBottomInterfaceLayerCount,
                HybridSupportBottomInterfaceLayerCountOver = profile.HybridSupportBottomInterfaceLayerCountOver,
                HybridTreeSupportBranchDistance = profile.HybridTreeSupportBranchDistance,
                HybridTreeSupportBranchDistanceOver = profile.HybridTreeSupportBranchDistanceOver,
                HybridTreeSupportBranchDiameter = profile.HybridTreeSupportBranchDiameter,
                HybridTreeSupportBranchDiameterOver = profile.HybridTreeSupportBranchDiameterOver,
                HybridTreeSupportBranchAngle = profile.HybridTreeSupportBranchAngle,
                HybridTreeSupportBranchAngleOver = profile.HybridTreeSupportBranchAngleOver,
                HybridTreeSupportBranchDiameterAngle = profile.HybridTreeSupportBranchDiameterAngle,
                HybridTreeSupportBranchDiameterAngleOver = profile.HybridTreeSupportBranchDiameterAngleOver,
                HybridTreeSupportBodyInfillType = profile.HybridTreeSupportBodyInfillType,
                HybridTreeSupportBodyInfillTypeOver = profile.HybridTreeSupportBodyInfillTypeOver,
                HybridTreeSupportBodyFillDensity = profile.HybridTreeSupportBodyFillDensity,
                HybridTreeSupportBodyFillDensityOver = profile.HybridTreeSupportBodyFillDensityOver,
                HybridTreeSupportBodyFillAngle = profile.HybridTreeSupportBodyFillAngle,
                HybridTreeSupportBodyFillAngleOver = profile.HybridTreeSupportBodyFillAngleOver,
                HybridTreeSupportBodyFillAngleStep = profile.HybridTreeSupportBodyFillAngleStep,
                HybridTreeSupportBodyFillAngleStepOver = profile.HybridTreeSupportBodyFillAngleStepOver,
                HybridTreeSupportWallCount = profile.HybridTreeSupportWallCount,
                HybridTreeSupportWallCountOver = profile.HybridTreeSupportWallCountOver,
                HybridClassicSupportBodyInfillType = profile.HybridClassicSupportBodyInfillType,
                HybridClassicSupportBodyInfillTypeOver = profile.HybridClassicSupportBodyInfillTypeOver,
                HybridClassicSupportBasePatternSpacing = profile.HybridClassicSupportBasePatternSpacing,
                HybridClassicSupportBasePatternSpacingOver = profile.HybridClassicSupportBasePatternSpacingOver,
                HybridClassicSupportBaseFillAngle = profile.HybridClassicSupportBaseFillAngle,
                HybridClassicSupportBaseFillAngleOver = profile.HybridClassicSupportBaseFillAngleOver,
                HybridClassicSupportWallCount = profile.HybridClassicSupportWallCount,
                HybridClassicSupportWallCountOver = profile.HybridClassicSupportWallCountOver,
                HybridTreeInterfaceSupportInfillType = profile.HybridTreeInterfaceSupportInfillType,
                HybridTreeInterfaceSupportInfillTypeOver = profile.HybridTreeInterfaceSupportInfillTypeOver,
                HybridTreeSupportInterfaceFillAngle = profile.HybridTreeSupportInterfaceFillAngle,
                HybridTreeSupportInterfaceFillAngleOver = profile.HybridTreeSupportInterfaceFillAngleOver,
                HybridTreeSupportInterfaceFillAngleStep = profile.HybridTreeSupportInterfaceFillAngleStep,
                HybridTreeSupportInterfaceFillAngleStepOver = profile.HybridTreeSupportInterfaceFillAngleStepOver,
                HybridTreeSupportTopInterfaceSpacing = profile.HybridTreeSupportTopInterfaceSpacing,
                HybridTreeSupportTopInterfaceSpacingOver = profile.HybridTreeSupportTopInterfaceSpacingOver,
                HybridTreeSupportBottomInterfaceSpacing = profile.HybridTreeSupportBottomInterfaceSpacing,
                HybridTreeSupportBottomInterfaceSpacingOver = profile.HybridTreeSupportBottomInterfaceSpacingOver,
                HybridClassicInterfaceSupportInfillType = profile.HybridClassicInterfaceSupportInfillType,
                HybridClassicInterfaceSupportInfillTypeOver = profile.HybridClassicInterfaceSupportInfillTypeOver,
                HybridClassicSupportTopInterfaceSpacing = profile.HybridClassicSupportTopInterfaceSpacing,
                HybridClassicSupportTopInterfaceSpacingOver = profile.HybridClassicSupportTopInterfaceSpacingOver,
                HybridClassicSupportBottomInterfaceSpacing = profile.HybridClassicSupportBottomInterfaceSpacing,
                HybridClassicSupportBottomInterfaceSpacingOver = profile.HybridClassicSupportBottomInterfaceSpacingOver,
                HybridTreeSupportAutoBrim = profile.HybridTreeSupportAutoBrim,
                HybridTreeSupportAutoBrimOver = profile.HybridTreeSupportAutoBrimOver,
                HybridTreeSupportBrimWidth = profile.HybridTreeSupportBrimWidth,
                HybridTreeSupportBrimWidthOver = profile.HybridTreeSupportBrimWidthOver,
                HybridClassicSupportAutoBrim = profile.HybridClassicSupportAutoBrim,
                HybridClassicSupportAutoBrimOver = profile.HybridClassicSupportAutoBrimOver,
                HybridClassicSupportBrimWidth = profile.HybridClassicSupportBrimWidth,
                HybridClassicSupportBrimWidthOver = profile.HybridClassicSupportBrimWidthOver,
                OrganicTreeSupportBodyInfillType = profile.OrganicTreeSupportBodyInfillType,
                OrganicTreeSupportBodyInfillTypeOver = profile.OrganicTreeSupportBodyInfillTypeOver,
                OrganicTreeSupportBodyFillDensity = profile.OrganicTreeSupportBodyFillDensity,
                OrganicTreeSupportBodyFillDensityOver = profile.OrganicTreeSupportBodyFillDensityOver,
                OrganicTreeSupportBodyFillAngle = profile.OrganicTreeSupportBodyFillAngle,
                OrganicTreeSupportBodyFillAngleOver = profile.OrganicTreeSupportBodyFillAngleOver,
                OrganicTreeSupportBodyFillAngleStep = profile.OrganicTreeSupportBodyFillAngleStep,
                OrganicTreeSupportBodyFillAngleStepOver = profile.OrganicTreeSupportBodyFillAngleStepOver,
                OrganicTreeSupportMode = profile.OrganicTreeSupportMode,
                OrganicTreeSupportModeOver = profile.OrganicTreeSupportModeOver,
                OrganicTreeSupportExpansion = profile.OrganicTreeSupportExpansion,
                OrganicTreeSupportExpansionOver = profile.OrganicTreeSupportExpansionOver,
                OrganicTreeSupportAutoBrim = profile.OrganicTreeSupportAutoBrim,
                OrganicTreeSupportAutoBrimOver = profile.OrganicTreeSupportAutoBrimOver,
                OrganicTreeSupportBrimWidth = profile.OrganicTreeSupportBrimWidth,
                OrganicTreeSupportBrimWidthOver = profile.OrganicTreeSupportBrimWidthOver,
                OrganicTreeSupportInterfaceFillAngle = profile.OrganicTreeSupportInterfaceFillAngle,
                OrganicTreeSupportInterfaceFillAngleOver = profile.OrganicTreeSupportInterfaceFillAngleOver,
                OrganicTreeSupportInterfaceFillAngleStep = profile.OrganicTreeSupportInterfaceFillAngleStep,
                OrganicTreeSupportInterfaceFillAngleStepOver = profile.OrganicTreeSupportInterfaceFillAngleStepOver,
                OrganicTreeSupportBranchDiameterAngle = profile.OrganicTreeSupportBranchDiameterAngle,
                OrganicTreeSupportBranchDiameterAngleOver = profile.OrganicTreeSupportBranchDiameterAngleOver,
                OrganicTreeSupportWallCount = profile.OrganicTreeSupportWallCount,
                OrganicTreeSupportWallCountOver = profile.OrganicTreeSupportWallCountOver,
                OrganicTreeSupportXYDistance = profile.OrganicTreeSupportXYDistance,
                OrganicTreeSupportXYDistanceOver = profile.OrganicTreeSupportXYDistanceOver,
                OrganicTreeSupportTopZDistance = profile.OrganicTreeSupportTopZDistance,
                OrganicTreeSupportTopZDistanceOver = profile.OrganicTreeSupportTopZDistanceOver,
                OrganicTreeSupportBottomZDistance = profile.OrganicTreeSupportBottomZDistance,
                OrganicTreeSupportBottomZDistanceOver = profile.OrganicTreeSupportBottomZDistanceOver,
                OrganicTreeInterfaceSupportInfillType = profile.OrganicTreeInterfaceSupportInfillType,
                OrganicTreeInterfaceSupportInfillTypeOver = profile.OrganicTreeInterfaceSupportInfillTypeOver,
                OrganicTreeSupportTopInterfaceSpacing = profile.OrganicTreeSupportTopInterfaceSpacing,
                OrganicTreeSupportTopInterfaceSpacingOver = profile.OrganicTreeSupportTopInterfaceSpacingOver,
                OrganicTreeSupportBottomInterfaceSpacing = profile.OrganicTreeSupportBottomInterfaceSpacing,
                OrganicTreeSupportBottomInterfaceSpacingOver = profile.OrganicTreeSupportBottomInterfaceSpacingOver,
                OrganicTreeSupportTopInterfaceLayerCount = profile.OrganicTreeSupportTopInterfaceLayerCount,
                OrganicTreeSupportTopInterfaceLayerCountOver = profile.OrganicTreeSupportTopInterfaceLayerCountOver,
                OrganicTreeSupportBottomInterfaceLayerCount = profile.OrganicTreeSupportBottomInterfaceLayerCount,
                OrganicTreeSupportBottomInterfaceLayerCountOver = profile.OrganicTreeSupportBottomInterfaceLayerCountOver,

                LayersAndFanSpeedsArray = CopyLayersAndFanSpeedsArray(profile.LayersAndFanSpeedsArray)
            };

            // Runs after construction because the width fields are not constructor parameters;
            // through the calls it makes, it also brings in the plastic solid skin and gap-fill
            // fields. Unlike the copies above, this stage normalizes, so the DTO can differ from
            // the entity. An entity BrimEWMM of 0 arrives as 0.4, 3.5 arrives as 2.0, and a
            // support width of 0 stays 0.
            CopyEWMMFields(profile, profileDto);
            // Nothing in this method tests profile for null, so a null argument fails with a
            // NullReferenceException at the first member read, profile.Id, before any DTO is
            // built.
            return profileDto;
        }

        /// <summary>
        /// Builds an entity from a DTO and, unlike the opposite direction, repairs the input. Zero
        /// or unset values get defaults, some counts are capped or clamped, and the replace-fiber
        /// solid skin Over values fall back to their base values. The order matters. The capped
        /// support counts are computed first, and the constructor and initializer then set the
        /// bulk. The cellular and lateral fields follow, then the widths, skin and gap-fill fields.
        /// Only after all of that do EnsurePlasticSolidSkinOversFromBase and
        /// ValidateOwnedSupportSettings see the finished entity.
        /// </summary>
        public virtual Profile Map(ProfileDTO dto)
        {
            // A new ProfileLimits is created for each call and only read. Its Max and DefaultValue
            // members supply the cap and the fallbacks used below for support settings that the
            // DTO leaves null.
            var defaults = new ProfileLimits();
            // The cap applies only when the DTO's ClassicSupportBodyInfillType is null. That test
            // reads the raw DTO value, before the initializer below replaces the null with a
            // default. Example: if the limit's Max were 8, a DTO count of 12 becomes 8 and a count
            // of 5 stays 5. With a body infill type set, 12 is kept as it is.
            int sTop = dto.ClassicSupportBodyInfillType is null
                ? Math.Min(dto.SupportTopInterfaceLayerCount, defaults.SupportTopInterfaceLayerCount.Max)
                : dto.SupportTopInterfaceLayerCount;
            // Same cap for the override, applied only when there is an override to cap. A null
            // Over stays null, and when a body infill type is set the Over passes through
            // untouched even if it exceeds Max. Value is read only after the null test, so it
            // cannot throw.
            int? sTopOver = dto.ClassicSupportBodyInfillType is null && dto.SupportTopInterfaceLayerCountOver is not null
                ? Math.Min(dto.SupportTopInterfaceLayerCountOver.Value, defaults.SupportTopInterfaceLayerCount.Max)
                : dto.SupportTopInterfaceLayerCountOver;

            // Most arguments are copied straight from the DTO, but several are derived. The
            // plastic solid infill base values are fixed at 1.0, 1.2, 45.0, 90.0 and 50 with null
            // overrides, whatever the DTO holds. Skin and micro infill bases pass through the
            // OrDefault helpers: a zero multiplier becomes 1.0, a zero speed becomes 50 (100 for
            // micro), a zero angle becomes 45.0, and extension ratios are held in -1..1. Their
            // Over values go through raw. The micro fill angle step is not normalized, and a null
            // TreeSupportExpansion takes the ProfileLimits default.
            var profile = new Profile(
                id: dto.Id,
                edition: dto.Edition,
                isBelmetoApproved: dto.IsBelmetoApproved,
                version: dto.Version,
                name: dto.Name,
                nameOver: dto.NameOver,
                allowGenerateFiber: dto.AllowGenerateFiber,
                allowGenerateFiberOver: dto.AllowGenerateFiber,
                isUniversal: dto.IsUniversal,
                isUniversalOver: dto.IsUniversalOver,
                generateBrim: dto.GenerateBrim,
                generateBrimOver: dto.GenerateBrimOver,
                generateBrimInHoles: dto.GenerateBrimInHoles,
                generateBrimInHolesOver: dto.GenerateBrimInHolesOver,
                brimEWCoeff: dto.BrimEWCoeff,
                brimEWCoeffOver: dto.BrimEWCoeffOver,
                brimExtrusionMultP: dto.BrimExtrusionMultP,
                brimExtrusionMultPOver: dto.BrimExtrusionMultPOver,
                brimLoops: dto.BrimLoops,
                brimLoopsOver: dto.BrimLoopsOver,
                brimDistanceToPart: dto.BrimDistanceToPart,
                brimDistanceToPartOver: dto.BrimDistanceToPartOver,
                infillFCellularEW: dto.InfillFCellularEW,
                infillFCellularEWOver: dto.InfillFCellularEWOver,
                infillFCellularExtrusionFPercent: dto.InfillFCellularExtrusionFPercent,
                infillFCellularExtrusionFPercentOver: dto.InfillFCellularExtrusionFPercentOver,
                infillFCellularSpeedCoeff: dto.InfillFCellularSpeedCoeff,
                infillFCellularSpeedCoeffOver: dto.InfillFCellularSpeedCoeffOver,
                infillFCellularMinSegmentLength: dto.InfillFCellularMinSegmentLength,
                infillFCellularMinSegmentLengthOver: dto.InfillFCellularMinSegmentLengthOver,
                infillFCellularExtendIntoPerimeters: dto.InfillFCellularExtendIntoPerimeters,
                infillFCellularExtendIntoPerimetersOver: dto.InfillFCellularExtendIntoPerimetersOver,
                infillPCellularExtrusionMultP: dto.InfillPCellularExtrusionMultP,
                infillPCellularExtrusionMultPOver: dto.InfillPCellularExtrusionMultPOver,
                infillPCellularEWCoeff: dto.InfillPCellularEWCoeff,
                infillPCellularEWCoeffOver: dto.InfillPCellularEWCoeffOver,
                infillPCellularFillType: dto.InfillPCellularFillType,
                infillPCellularFillTypeOver: dto.InfillPCellularFillTypeOver,
                infillPCellularFillDensity: dto.InfillPCellularFillDensity,
                infillPCellularFillDensityOver: dto.InfillPCellularFillDensityOver,
                infillPCellularFillAngle: dto.InfillPCellularFillAngle,
                infillPCellularFillAngleOver: dto.InfillPCellularFillAngleOver,
                infillPCellularFillAngleStep: dto.InfillPCellularFillAngleStep,
                infillPCellularFillAngleStepOver: dto.InfillPCellularFillAngleStepOver,
                infillPCellularSpeed: dto.InfillPCellularSpeed,
                infillPCellularSpeedOver: dto.InfillPCellularSpeedOver,
                inset0PrintOrder: dto.Inset0PrintOrder,
                inset0ExtrusionMultP: dto.Inset0ExtrusionMultP,
                inset0ExtrusionMultPOver: dto.Inset0ExtrusionMultPOver,
                inset0EWCoeff: dto.Inset0EWCoeff,
                inset0EWCoeffOver: dto.Inset0EWCoeffOver,
                inset0Count: dto.Inset0Count,
                inset0CountOver: dto.Inset0CountOver,
                inset0Speed: dto.Inset0Speed,
                inset0SpeedOver: dto.Inset0SpeedOver,
                outerContourExpansion: dto.OuterContourExpansion,
                outerContourExpansionOver: dto.OuterContourExpansionOver,
                holesExpansion: dto.HolesExpansion,
                holesExpansionOver: dto.HolesExpansionOver,
                fLExtrusionMultP: dto.FLExtrusionMultP,
                fLExtrusionMultPOver: dto.FLExtrusionMultPOver,
                fLEWCoeff: dto.FlewCoeff,
                fLEWCoeffOver: dto.FlewCoeffOver,
                fLThickness: dto.FLThickness,
                fLThicknessOver: dto.FLThicknessOver,
                fLSpeed: dto.FLSpeed,
                fLSpeedOver: dto.FLSpeedOver,
                generateSupportTopInterface: dto.GenerateSupportTopInterface,
                generateSupportTopInterfaceOver: dto.GenerateSupportTopInterfaceOver,
                generateSupportBottomInterface: dto.GenerateSupportBottomInterface,
                generateSupportBottomInterfaceOver: dto.GenerateSupportBottomInterfaceOver,
                supportTopInterfaceLayerCount: sTop,
                supportTopInterfaceLayerCountOver: sTopOver,
                supportBottomInterfaceLayerCount: dto.SupportBottomInterfaceLayerCount,
                supportBottomInterfaceLayerCountOver: dto.SupportBottomInterfaceLayerCountOver,
                supportInterfaceExtrusionMultrP: dto.SupportInterfaceExtrusionMultrP,
                supportInterfaceExtrusionMultrPOver: dto.SupportInterfaceExtrusionMultrPOver,
                supportInterfaceShellLoopsCount: dto.SupportInterfaceShellLoopsCount,
                supportInterfaceShellLoopsCountOver: dto.SupportInterfaceShellLoopsCountOver,
                supportInterfaceEWCoeff: dto.SupportInterfaceEWCoeff,
                supportInterfaceEWCoeffOver: dto.SupportInterfaceEWCoeffOver,
                supportInterfaceFillDensity: dto.SupportInterfaceFillDensity,
                supportInterfaceFillDensityOver: dto.SupportInterfaceFillDensityOver,
                supportInterfaceSpeed: dto.SupportInterfaceSpeed,
                supportInterfaceSpeedOver: dto.SupportInterfaceSpeedOver,
                treeInterfaceSupportInfillType: dto.TreeInterfaceSupportInfillType,
                treeInterfaceSupportInfillTypeOver: dto.TreeInterfaceSupportInfillTypeOver,
                macroLayerHeight: dto.MacroLayerHeight,
                macroLayerHeightOver: dto.MacroLayerHeightOver,
                inset0RatioToMacro: dto.Inset0RatioToMacro,
                inset0RatioToMacroOver: dto.Inset0RatioToMacroOver,
                insetXPRatioToMacro: dto.InsetXPRatioToMacro,
                insetXPRatioToMacroOver: dto.InsetXPRatioToMacroOver,
                infillRatioToMacro: dto.InfillRatioToMacro,
                infillRatioToMacroOver: dto.InfillRatioToMacroOver,
                supportThickRatioToMacro: dto.SupportThickRatioToMacro,
                supportThickRatioToMacroOver: dto.SupportThickRatioToMacroOver,
                doZHop: dto.DoZHop,
                doZHopOver: dto.DoZHopOver,
                doAvoidCrossingPerimeters: dto.DoAvoidCrossingPerimeters,
                doAvoidCrossingPerimetersOver: dto.DoAvoidCrossingPerimetersOver,
                avoidCrossingInnerOffsetCoeff: dto.AvoidCrossingInnerOffsetCoeff,
                avoidCrossingInnerOffsetCoeffOver: dto.AvoidCrossingInnerOffsetCoeffOver,
                avoidCrossingOuterOffsetCoeff: dto.AvoidCrossingOuterOffsetCoeff,
                avoidCrossingOuterOffsetCoeffOver: dto.AvoidCrossingOuterOffsetCoeffOver,
                doRetractOnlyWhenCrossingPerimeters: dto.DoRetractOnlyWhenCrossingPerimeters,
                doRetractOnlyWhenCrossingPerimetersOver: dto.DoRetractOnlyWhenCrossingPerimetersOver,
                doRetractOnLayerChange: dto.DoRetractOnLayerChange,
                doRetractOnLayerChangeOver: dto.DoRetractOnLayerChangeOver,
                doCoastAtEnd: dto.DoCoastAtEnd,
                doCoastAtEndOver: dto.DoCoastAtEndOver,
                doWipeNozzle: dto.DoWipeNozzle,
                doWipeNozzleOver: dto.DoWipeNozzleOver,
                infillExtensionIntoPerimeters: dto.InfillExtensionIntoPerimeters,
                infillExtensionIntoPerimetersOver: dto.InfillExtensionIntoPerimetersOver,
                minLayerTimeForSlowing: dto.MinLayerTimeForSlowing,
                minLayerTimeForSlowingOver: dto.MinLayerTimeForSlowingOver,
                trimGapRatio: dto.TrimGapRatio,
                trimGapRatioOver: dto.TrimGapRatioOver,
                startGCode: dto.StartGcode,
                startGCodeOver: dto.StartGcodeOver,
                endGCode: dto.EndGCode,
                endGCodeOver: dto.EndGCodeOver,
                description: dto.Description,
                descriptionOver: dto.DescriptionOver,
                generateOverhangInsets: dto.GenerateOverhangInsets,
                generateOverhangInsetsOver: dto.GenerateOverhangInsetsOver,
                overhangInsetPFlowMultiplier: dto.OverhangInsetPFlowMultiplier,
                overhangInsetPFlowMultiplierOver: dto.OverhangInsetPFlowMultiplierOver,
                overhangInsetPSpeed: dto.OverhangInsetPSpeed,
                overhangInsetPSpeedOver: dto.OverhangInsetPSpeedOver,
                generateOverhangInfill: dto.GenerateOverhangInfill,
                generateOverhangInfillOver: dto.GenerateOverhangInfillOver,
                overhangInfillTemperatureShift: dto.OverhangInfillTemperatureShift,
                overhangInfillTemperatureShiftOver: dto.OverhangInfillTemperatureShiftOver,
                overhangInfillPExtrusionMult: dto.OverhangInfillPExtrusionMult,
                overhangInfillPExtrusionMultOver: dto.OverhangInfillPExtrusionMultOver,
                overhangInfillPSpeed: dto.OverhangInfillPSpeed,
                overhangInfillPSpeedOver: dto.OverhangInfillPSpeedOver,
                overhangInfillPFanSpeed: dto.OverhangInfillPFanSpeed,
                overhangInfillPFanSpeedOver: dto.OverhangInfillPFanSpeedOver,
                overhangInfillPOverrideFanSpeed: dto.OverhangInfillPOverrideFanSpeed,
                overhangInfillPOverrideFanSpeedOver: dto.OverhangInfillPOverrideFanSpeedOver,
                insetXPExtrusionMultP: dto.InsetXPExtrusionMultP,
                insetXPExtrusionMultPOver: dto.InsetXPExtrusionMultPOver,
                insetXPEWCoeff: dto.InsetXPEWCoeff,
                insetXPEWCoeffOver: dto.InsetXPEWCoeffOver,
                insetXPCount: dto.InsetXPCount,
                insetXPCountOver: dto.InsetXPCountOver,
                insetXPSpeed: dto.InsetXPSpeed,
                insetXPSpeedOver: dto.InsetXPSpeedOver,
                fiberDoZHopAfterCut: dto.FiberDoZHopAfterCut,
                fiberDoZHopAfterCutOver: dto.FiberDoZHopAfterCutOver,
                fiberPrintOrder: dto.FiberPrintOrder,
                fiberPrintOrderOver: dto.FiberPrintOrderOver,
                fiberStartMaxSpeed: dto.FiberStartMaxSpeed,
                fiberStartMaxSpeedOver: dto.FiberStartMaxSpeedOver,
                fiberStartMinSpeed: dto.FiberStartMinSpeed,
                fiberStartMinSpeedOver: dto.FiberStartMinSpeedOver,
                fiberStartMinLimitSpeed: dto.FiberStartMinLimitSpeed,
                fiberStartMinLimitSpeedOver: dto.FiberStartMinLimitSpeedOver,
                fiberNormalMaxSpeed: dto.FiberNormalMaxSpeed,
                fiberNormalMaxSpeedOver: dto.FiberNormalMaxSpeedOver,
                fiberNormalMinSpeed: dto.FiberNormalMinSpeed,
                fiberNormalMinSpeedOver: dto.FiberNormalMinSpeedOver,
                fiberNormalMinLimitSpeed: dto.FiberNormalMinLimitSpeed,
                fiberNormalMinLimitSpeedOver: dto.FiberNormalMinLimitSpeedOver,
                fiberFinishMaxSpeed: dto.FiberFinishMaxSpeed,
                fiberFinishMaxSpeedOver: dto.FiberFinishMaxSpeedOver,
                fiberFinishMinSpeed: dto.FiberFinishMinSpeed,
                fiberFinishMinSpeedOver: dto.FiberFinishMinSpeedOver,
                fiberFinishMinLimitSpeed: dto.FiberFinishMinLimitSpeed,
                fiberFinishMinLimitSpeedOver: dto.FiberFinishMinLimitSpeedOver,
                overrideCorrectionSegmentSpeed: dto.OverrideCorrectionSegmentSpeed,
                overrideCorrectionSegmentSpeedOver: dto.OverrideCorrectionSegmentSpeedOver,
                correctionMoveSpeed: dto.CorrectionMoveSpeed,
                correctionMoveSpeedOver: dto.CorrectionMoveSpeedOver,
                correctionMoveFiberFeedrate: dto.CorrectionMoveFiberFeedrate,
                correctionMoveFiberFeedrateOver: dto.CorrectionMoveFiberFeedrateOver,
                fiberMinRadius: dto.FiberMinRadius,
                fiberMinRadiusOver: dto.FiberMinRadiusOver,
                fiberMaxArcSegmentLength: dto.FiberMaxArcSegmentLength,
                fiberMaxArcSegmentLengthOver: dto.FiberMaxArcSegmentLengthOver,
                fiberStartLength: dto.FiberStartLength,
                fiberStartLengthOver: dto.FiberStartLengthOver,
                fiberSlowLength: dto.FiberSlowLength,
                fiberSlowLengthOver: dto.FiberSlowLengthOver,
                fiberTensionLength: dto.FiberTensionLength,
                fiberTensionLengthOver: dto.FiberTensionLengthOver,
                fiberTensionFeedrate: dto.FiberTensionFeedrate,
                fiberTensionFeedrateOver: dto.FiberTensionFeedrateOver,
                fiberTensionReleaseFraction: dto.FiberTensionReleaseFraction,
                fiberTensionReleaseFractionOver: dto.FiberTensionReleaseFractionOver,
                fiberAfterCutExtrusionMultP: dto.FiberAfterCutExtrusionMultP,
                fiberAfterCutExtrusionMultPOver: dto.FiberAfterCutExtrusionMultPOver,
                generateFiberInfill: dto.GenerateFiberInfill,
                generateFiberInfillOver: dto.GenerateFiberInfillOver,
                infillFType: dto.InfillFType,
                infillFTypeOver: dto.InfillFTypeOver,
                infillFRhombicFillDensity: dto.InfillFRhombicFillDensity,
                infillFRhombicFillDensityOver: dto.InfillFRhombicFillDensityOver,
                infillFRhombicFirstRibAngle: dto.InfillFRhombicFirstRibAngle,
                infillFRhombicFirstRibAngleOver: dto.InfillFRhombicFirstRibAngleOver,
                infillFRhombicSecondRibAngle: dto.InfillFRhombicSecondRibAngle,
                infillFRhombicSecondRibAngleOver: dto.InfillFRhombicSecondRibAngleOver,
                infillFAnisogridFillDensity: dto.InfillFAnisogridFillDensity,
                infillFAnisogridFillDensityOver: dto.InfillFAnisogridFillDensityOver,
                infillFAnisogridFillAngle: dto.InfillFAnisogridFillAngle,
                infillFAnisogridFillAngleOver: dto.InfillFAnisogridFillAngleOver,
                infillFAnisogridRibsAngle: dto.InfillFAnisogridRibsAngle,
                infillFAnisogridRibsAngleOver: dto.InfillFAnisogridRibsAngleOver,
                infillFIsogridFillDensity: dto.InfillFIsogridFillDensity,
                infillFIsogridFillDensityOver: dto.InfillFIsogridFillDensityOver,
                infillFIsogridFillAngle: dto.InfillFIsogridFillAngle,
                infillFIsogridFillAngleOver: dto.InfillFIsogridFillAngleOver,
                infillFTetragridFillDensity: dto.InfillFTetragridFillDensity,
                infillFTetragridFillDensityOver: dto.InfillFTetragridFillDensityOver,
                infillFTetragridFillAngle: dto.InfillFTetragridFillAngle,
                infillFTetragridFillAngleOver: dto.InfillFTetragridFillAngleOver,
                infillFTetragridRibsAngle: dto.InfillFTetragridRibsAngle,
                infillFTetragridRibsAngleOver: dto.InfillFTetragridRibsAngleOver,
                infillFTetragridSideAngle: dto.InfillFTetragridSideAngle,
                infillFTetragridSideAngleOver: dto.InfillFTetragridSideAngleOver,
                infillFSolidAngleList: dto.InfillFSolidAngleList,
                infillFSolidAngleListOver: dto.InfillFSolidAngleListOver,
                infillFAnisogridRibPlacement: dto.InfillFAnisogridRibPlacement,
                infillFAnisogridRibPlacementOver: dto.InfillFAnisogridRibPlacementOver,
                generateFiberPerimeters: dto.GenerateFiberPerimeters,
                generateFiberPerimetersOver: dto.GenerateFiberPerimetersOver,
                insetFOuterCount: dto.InsetFOuterCount,
                insetFOuterCountOver: dto.InsetFOuterCountOver,
                insetFInnerCount: dto.InsetFInnerCount,
                insetFInnerCountOver: dto.InsetFInnerCountOver,
                insetXPOuterWithFiberCount: dto.InsetXPOuterWithFiberCount,
                insetXPOuterWithFiberCountOver: dto.InsetXPOuterWithFiberCountOver,
                insetXPInnerWithFiberCount: dto.InsetXPInnerWithFiberCount,
                insetXPInnerWithFiberCountOver: dto.InsetXPInnerWithFiberCountOver,
                insetXFEW: dto.InsetXFEW,
                insetXFEWOver: dto.InsetXFEWOver,
                insetXFExtrusionFPercent: dto.InsetXFExtrusionFPercent,
                insetXFExtrusionFPercentOver: dto.InsetXFExtrusionFPercentOver,
                insetXFSpeedCoeff: dto.InsetXFSpeedCoeff,
                insetXFSpeedCoeffOver: dto.InsetXFSpeedCoeffOver,
                minimumPerimeterLength: dto.MinimumPerimeterLength,
                minimumPerimeterLengthOver: dto.MinimumPerimeterLengthOver,
                insetXFCalcOrder: dto.InsetXFCalcOrder,
                insetXFCalcOrderOver: dto.InsetXFCalcOrderOver,
                mustGenerateFiberPerimeters: dto.MustGenerateFiberPerimeters,
                mustGenerateFiberPerimetersOver: dto.MustGenerateFiberPerimetersOver,
                enableArcFitting: dto.EnableArcFitting,
                enableArcFittingOver: dto.EnableArcFittingOver,
                isSpiralVase: dto.IsSpiralVase,
                isSpiralVaseOver: dto.IsSpiralVaseOver,
                generateSkirt: dto.GenerateSkirt,
                generateSkirtOver: dto.GenerateSkirtOver,
                skirtExtrusionMultP: dto.SkirtExtrusionMultP,
                skirtExtrusionMultPOver: dto.SkirtExtrusionMultPOver,
                skirtDistance: dto.SkirtDistance,
                skirtDistanceOver: dto.SkirtDistanceOver,
                skirtLoops: dto.SkirtLoops,
                skirtLoopsOver: dto.SkirtLoopsOver,
                infillFSolidEW: dto.InfillFSolidEW,
                infillFSolidEWOver: dto.InfillFSolidEWOver,
                infillFSolidExtrusionFPercent: dto.InfillFSolidExtrusionFPercent,
                infillFSolidExtrusionFPercentOver: dto.InfillFSolidExtrusionFPercentOver,
                infillFSolidSpeedCoeff: dto.InfillFSolidSpeedCoeff,
                infillFSolidSpeedCoeffOver: dto.InfillFSolidSpeedCoeffOver,
                infillFSolidMinSegmentLength: dto.InfillFSolidMinSegmentLength,
                infillFSolidMinSegmentLengthOver: dto.InfillFSolidMinSegmentLengthOver,
                infillFSolidExtendIntoPerimeters: dto.InfillFSolidExtendIntoPerimeters,
                infillFSolidExtendIntoPerimetersOver: dto.InfillFSolidExtendIntoPerimetersOver,
                infillPSolidExtrusionMultP: 1.0,
                infillPSolidExtrusionMultPOver: null,
                infillPSolidEWCoeff: 1.2,
                infillPSolidEWCoeffOver: null,
                infillSBottomTopLayerCount: dto.InfillPSolidBottomTopLayerCount,
                infillSBottomTopLayerCountOver: dto.InfillPSolidBottomTopLayerCountOver,
                infillPSolidFillAngle: 45.0,
                infillPSolidFillAngleOver: null,
                infillPSolidFillAngleStep: 90.0,
                infillPSolidFillAngleStepOver: null,
                infillPSolidDoThinLayersOnTop: dto.InfillPSolidDoThinLayersOnTop,
                infillPSolidDoThinLayersOnTopOver: dto.InfillPSolidDoThinLayersOnTopOver,
                infillPSolidSpeed: 50,
                infillPSolidSpeedOver: null,
                topMostSkinInfillPattern: dto.TopMostSkinInfillPattern,
                topMostSkinInfillPatternOver: dto.TopMostSkinInfillPatternOver,
                topMostSkinExtrusionMultP: SkinExtrusionMultPOrDefault(dto.TopMostSkinExtrusionMultP),
                topMostSkinExtrusionMultPOver: dto.TopMostSkinExtrusionMultPOver,
                topMostSkinEWCoeff: SkinEwCoeffOrDefault(dto.TopMostSkinEWCoeff),
                topMostSkinEWCoeffOver: dto.TopMostSkinEWCoeffOver,
                topMostSkinSpeed: SkinSpeedOrDefault(dto.TopMostSkinSpeed),
                topMostSkinSpeedOver: dto.TopMostSkinSpeedOver,
                topMostSkinInfillAngle: SkinInfillAngleOrDefault(dto.TopMostSkinInfillAngle),
                topMostSkinInfillAngleOver: dto.TopMostSkinInfillAngleOver,
                topMostSkinInfillExtendIntoPerimeterRatio: SkinInfillExtensionOrDefault(dto.TopMostSkinInfillExtendIntoPerimeterRatio),
                topMostSkinInfillExtendIntoPerimeterRatioOver: dto.TopMostSkinInfillExtendIntoPerimeterRatioOver,
                topIntermediateSkinInfillPattern: dto.TopIntermediateSkinInfillPattern,
                topIntermediateSkinInfillPatternOver: dto.TopIntermediateSkinInfillPatternOver,
                topIntermediateSkinExtrusionMultP: SkinExtrusionMultPOrDefault(dto.TopIntermediateSkinExtrusionMultP),
                topIntermediateSkinExtrusionMultPOver: dto.TopIntermediateSkinExtrusionMultPOver,
                topIntermediateSkinEWCoeff: SkinEwCoeffOrDefault(dto.TopIntermediateSkinEWCoeff),
                topIntermediateSkinEWCoeffOver: dto.TopIntermediateSkinEWCoeffOver,
                topIntermediateSkinSpeed: SkinSpeedOrDefault(dto.TopIntermediateSkinSpeed),
                topIntermediateSkinSpeedOver: dto.TopIntermediateSkinSpeedOver,
                topIntermediateSkinInfillAngle: SkinInfillAngleOrDefault(dto.TopIntermediateSkinInfillAngle),
                topIntermediateSkinInfillAngleOver: dto.TopIntermediateSkinInfillAngleOver,
                topIntermediateSkinInfillExtendIntoPerimeterRatio: SkinInfillExtensionOrDefault(dto.TopIntermediateSkinInfillExtendIntoPerimeterRatio),
                topIntermediateSkinInfillExtendIntoPerimeterRatioOver: dto.TopIntermediateSkinInfillExtendIntoPerimeterRatioOver,
                bottomSkinInfillPattern: dto.BottomSkinInfillPattern,
                bottomSkinInfillPatternOver: dto.BottomSkinInfillPatternOver,
                bottomSkinExtrusionMultP: SkinExtrusionMultPOrDefault(dto.BottomSkinExtrusionMultP),
                bottomSkinExtrusionMultPOver: dto.BottomSkinExtrusionMultPOver,
                bottomSkinEWCoeff: SkinEwCoeffOrDefault(dto.BottomSkinEWCoeff),
                bottomSkinEWCoeffOver: dto.BottomSkinEWCoeffOver,
                bottomSkinSpeed: SkinSpeedOrDefault(dto.BottomSkinSpeed),
                bottomSkinSpeedOver: dto.BottomSkinSpeedOver,
                bottomSkinInfillAngle: SkinInfillAngleOrDefault(dto.BottomSkinInfillAngle),
                bottomSkinInfillAngleOver: dto.BottomSkinInfillAngleOver,
                bottomSkinInfillExtendIntoPerimeterRatio: SkinInfillExtensionOrDefault(dto.BottomSkinInfillExtendIntoPerimeterRatio),
                bottomSkinInfillExtendIntoPerimeterRatioOver: dto.BottomSkinInfillExtendIntoPerimeterRatioOver,
                infillPMicroFillPattern: dto.InfillPMicroFillPattern,
                infillPMicroFillPatternOver: dto.InfillPMicroFillPatternOver,
                infillPMicroExtrusionMultP: MicroInfillExtrusionMultPOrDefault(dto.InfillPMicroExtrusionMultP),
                infillPMicroExtrusionMultPOver: dto.InfillPMicroExtrusionMultPOver,
                infillPMicroSpeed: MicroInfillSpeedOrDefault(dto.InfillPMicroSpeed),
                infillPMicroSpeedOver: dto.InfillPMicroSpeedOver,
                infillPMicroFillAngle: SkinInfillAngleOrDefault(dto.InfillPMicroFillAngle),
                infillPMicroFillAngleOver: dto.InfillPMicroFillAngleOver,
                infillPMicroFillAngleStep: dto.InfillPMicroFillAngleStep,
                infillPMicroFillAngleStepOver: dto.InfillPMicroFillAngleStepOver,
                infillPMicroInfillExtendIntoPerimeterRatio: SkinInfillExtensionOrDefault(dto.InfillPMicroInfillExtendIntoPerimeterRatio),
                infillPMicroInfillExtendIntoPerimeterRatioOver: dto.InfillPMicroInfillExtendIntoPerimeterRatioOver,
                generateSupport: dto.GenerateSupport,
                generateSupportOver: dto.GenerateSupportOver,
                supportExtrusionMultP: dto.SupportExtrusionMultP,
                supportExtrusionMultPOver: dto.SupportExtrusionMultPOver,
                supportEWCoeff: dto.SupportEWCoeff,
                supportEWCoeffOver: dto.SupportEWCoeffOver,
                supportFillType: dto.SupportFillType,
                supportFillTypeOver: dto.SupportFillTypeOver,
                supportFillDensity: dto.SupportFillDensity,
                supportFillDensityOver: dto.SupportFillDensityOver,
                classicSupportBaseFillAngle: dto.ClassicSupportBaseFillAngle,
                classicSupportBaseFillAngleOver: dto.ClassicSupportBaseFillAngleOver,
                supportShellLoopsCount: dto.SupportShellLoopsCount,
                supportShellLoopsCountOver: dto.SupportShellLoopsCountOver,
                supportSpeed: dto.SupportSpeed,
                supportSpeedOver: dto.SupportSpeedOver,
                supportDoAirgaps: dto.SupportDoAirgaps,
                supportDoAirgapsOver: dto.SupportDoAirgapsOver,
                supportAirGapTop: dto.SupportAirGapTop,
                supportAirGapTopOver: dto.SupportAirGapTopOver,
                supportAirGapBottom: dto.SupportAirGapBottom,
                supportAirGapBottomOver: dto.SupportAirGapBottomOver,
                classicSupportXYDistance: dto.ClassicSupportXYDistance,
                classicSupportXYDistanceOver: dto.ClassicSupportXYDistanceOver,
                classicSupportExpansion: dto.ClassicSupportExpansion,
                classicSupportExpansionOver: dto.ClassicSupportExpansionOver,
                treeSupportExpansion: dto.TreeSupportExpansion ?? defaults.TreeSupportExpansion.DefaultValue,
                treeSupportExpansionOver: dto.TreeSupportExpansionOver,
                selfSupportDistanceCoeff: dto.SelfSupportDistanceCoeff,
                selfSupportDistanceCoeffOver: dto.SelfSupportDistanceCoeffOver,
                generateInternalSupport: dto.GenerateInternalSupport,
                generateInternalSupportOver: dto.GenerateInternalSupportOver,
                generateWipeTower: dto.GenerateWipeTower,
                generateWipeTowerOver: dto.GenerateWipeTowerOver,
                wipeTowerPosX: dto.WipeTowerPosX,
                wipeTowerPosXOver: dto.WipeTowerPosXOver,
                wipeTowerPosY: dto.WipeTowerPosY,
                wipeTowerPosYOver: dto.WipeTowerPosYOver,
                wipeTowerWidth: dto.WipeTowerWidth,
                wipeTowerWidthOver: dto.WipeTowerWidthOver,
                wipeTowerLength: dto.WipeTowerLength,
                wipeTowerLengthOver: dto.WipeTowerLengthOver,
                wipeTowerLoopsCount: dto.WipeTowerLoopsCount,
                wipeTowerLoopsCountOver: dto.WipeTowerLoopsCountOver,
                wipeTowerBrimLoopsCount: dto.WipeTowerBrimLoopsCount,
                wipeTowerBrimLoopsCountOver: dto.WipeTowerBrimLoopsCountOver,
                infillSTopLayerCount: dto.InfillSTopLayerCount,
                infillSTopLayerCountOver: dto.InfillSTopLayerCountOver,
                infillSBottomLayerCount: dto.InfillSBottomLayerCount,
                infillSBottomLayerCountOver: dto.InfillSBottomLayerCountOver,
                currentTreeSupportStyle: dto.CurrentTreeSupportStyle,
                currentTreeSupportStyleOver: dto.CurrentTreeSupportStyleOver,
                treeSupportThresholdAngle: dto.TreeSupportThresholdAngle,
                treeSupportThresholdAngleOver: dto.TreeSupportThresholdAngleOver,
                treeSupportBranchDistance: dto.TreeSupportBranchDistance,
                treeSupportBranchDistanceOver: dto.TreeSupportBranchDistanceOver,
                treeSupportBranchDiameter: dto.TreeSupportBranchDiameter,
                treeSupportBranchDiameterOver: dto.TreeSupportBranchDiameterOver,
                treeSupportBranchAngle: dto.TreeSupportBranchAngle,
                treeSupportBranchAngleOver: dto.TreeSupportBranchAngleOver,
                treeSupportBranchDiameterAngle: dto.TreeSupportBranchDiameterAngle,
                treeSupportBranchDiameterAngleOver: dto.TreeSupportBranchDiameterAngleOver,
                treeSupportXYDistance: dto.TreeSupportXYDistance,
                treeSupportXYDistanceOver: dto.TreeSupportXYDistanceOver,
                treeSupportAutoBrim: dto.TreeSupportAutoBrim,
                classicSupportAutoBrim: dto.ClassicSupportAutoBrim,
                treeSupportAutoBrimOver: dto.TreeSupportAutoBrimOver,
                classicSupportAutoBrimOver: dto.ClassicSupportAutoBrimOver,
                treeSupportBrimWidth: dto.TreeSupportBrimWidth,
                classicSupportBrimWidth: dto.ClassicSupportBrimWidth,
                treeSupportBrimWidthOver: dto.TreeSupportBrimWidthOver,
                classicSupportBrimWidthOver: dto.ClassicSupportBrimWidthOver,
                treeSupportTopZDistance: dto.TreeSupportTopZDistance,
                treeSupportTopZDistanceOver: dto.TreeSupportTopZDistanceOver,
                treeSupportBottomZDistance: dto.TreeSupportBottomZDistance,
                treeSupportBottomZDistanceOver: dto.TreeSupportBottomZDistanceOver,
                treeSupportUseIndependentLayerHeight: dto.TreeSupportUseIndependentLayerHeight,
                treeSupportUseIndependentLayerHeightOver: dto.TreeSupportUseIndependentLayerHeightOver,
                treeSupportMinLayerHeight: dto.TreeSupportMinLayerHeight,
                treeSupportMinLayerHeightOver: dto.TreeSupportMinLayerHeightOver,
                treeSupportMaxLayerHeight: dto.TreeSupportMaxLayerHeight,
                treeSupportMaxLayerHeightOver: dto.TreeSupportMaxLayerHeightOver,
                treeSupportInterfaceFillAngle: dto.TreeSupportInterfaceFillAngle,
                treeSupportInterfaceFillAngleOver: dto.TreeSupportInterfaceFillAngleOver,
                treeSupportInterfaceFillAngleStep: dto.TreeSupportInterfaceFillAngleStep,
                treeSupportInterfaceFillAngleStepOver: dto.TreeSupportInterfaceFillAngleStepOver,
                treeSupportBodyInfillType: dto.TreeSupportBodyInfillType,
                treeSupportBodyInfillTypeOver: dto.TreeSupportBodyInfillTypeOver,
                treeSupportHybridNormalFillType: dto.TreeSupportHybridNormalFillType,
                treeSupportHybridNormalFillTypeOver: dto.TreeSupportHybridNormalFillTypeOver,
                treeSupportBodyFillDensity: dto.TreeSupportBodyFillDensity,
                treeSupportBodyFillDensityOver: dto.TreeSupportBodyFillDensityOver,
                treeSupportBodyFillAngle: dto.TreeSupportBodyFillAngle,
                treeSupportBodyFillAngleOver: dto.TreeSupportBodyFillAngleOver,
                treeSupportBodyFillAngleStep: dto.TreeSupportBodyFillAngleStep,
                treeSupportBodyFillAngleStepOver: dto.TreeSupportBodyFillAngleStepOver,
                treeSupportWallCount: dto.TreeSupportWallCount,
                treeSupportWallCountOver: dto.TreeSupportWallCountOver,
                treeSupportMode: dto.TreeSupportMode,
                treeSupportModeOver: dto.TreeSupportModeOver,
                treeSupportCriticalRegionsOnly: dto.TreeSupportCriticalRegionsOnly,
                treeSupportCriticalRegionsOnlyOver: dto.TreeSupportCriticalRegionsOnlyOver,
                treeSupportRemoveSmallOverhangs: dto.TreeSupportRemoveSmallOverhangs,
                treeSupportRemoveSmallOverhangsOver: dto.TreeSupportRemoveSmallOverhangsOver,
                organicTreeSupportBranchAngle: dto.OrganicTreeSupportBranchAngle,
                organicTreeSupportBranchAngleOver: dto.OrganicTreeSupportBranchAngleOver,
                organicTreeSupportPreferredBranchAngle: dto.OrganicTreeSupportPreferredBranchAngle,
                organicTreeSupportPreferredBranchAngleOver: dto.OrganicTreeSupportPreferredBranchAngleOver,
                organicTreeSupportBranchDistance: dto.OrganicTreeSupportBranchDistance,
                organicTreeSupportBranchDistanceOver: dto.OrganicTreeSupportBranchDistanceOver,
                organicTreeSupportBranchDiameter: dto.OrganicTreeSupportBranchDiameter,
                organicTreeSupportBranchDiameterOver: dto.OrganicTreeSupportBranchDiameterOver,
                organicTreeSupportTipDiameter: dto.OrganicTreeSupportTipDiameter,
                organicTreeSupportTipDiameterOver: dto.OrganicTreeSupportTipDiameterOver,
                organicTreeSupportTopDensity: dto.OrganicTreeSupportTopDensity,
                organicTreeSupportTopDensityOver: dto.OrganicTreeSupportTopDensityOver,
                wipeTowerPrintSpeed: dto.WipeTowerPrintSpeed,
                wipeTowerPrintSpeedOver: dto.WipeTowerPrintSpeedOver,
                infillExtendIntoPerimeterRatioPlasticSolid: dto.InfillExtendIntoPerimeterRatioPlasticSolid,
                infillExtendIntoPerimeterRatioPlasticSolidOver: dto.InfillExtendIntoPerimeterRatioPlasticSolidOver,
                infillExtendIntoPerimeterRatioPlasticCellular: dto.InfillExtendIntoPerimeterRatioPlasticCellular,
                infillExtendIntoPerimeterRatioPlasticCellularOver: dto.InfillExtendIntoPerimeterRatioPlasticCellularOver,
                plasticExtrusionCompensationRatio: dto.PlasticExtrusionCompensationRatio,
                plasticExtrusionCompensationRatioOver: dto.PlasticExtrusionCompensationRatioOver,
                fiberExtrusionCompensationRatio: dto.FiberExtrusionCompensationRatio,
                fiberExtrusionCompensationRatioOver: dto.FiberExtrusionCompensationRatioOver,
                enableAdjustSeamStartPositionPlastic: dto.EnableAdjustSeamStartPositionPlastic,
                seamStartPositionTypePlastic: dto.SeamStartPositionTypePlastic,
                seamStartPositionOffsetPlastic: dto.SeamStartPositionOffsetPlastic,
                enableAdjustSeamDistributionPositionPlastic: dto.EnableAdjustSeamDistributionPositionPlastic,
                seamDistributionPositionTypePlastic: dto.SeamDistributionPositionTypePlastic,
                seamDistributionPositionOffsetPlastic: dto.SeamDistributionPositionOffsetPlastic,
                enableAdjustSeamStartPositionFiber: dto.EnableAdjustSeamStartPositionFiber,
                seamStartPositionTypeFiber: dto.SeamStartPositionTypeFiber,
                seamStartPositionOffsetFiber: dto.SeamStartPositionOffsetFiber,
                enableAdjustSeamDistributionPositionFiber: dto.EnableAdjustSeamDistributionPositionFiber,
                seamDistributionPositionTypeFiber: dto.SeamDistributionPositionTypeFiber,
                seamDistributionPositionOffsetFiber: dto.SeamDistributionPositionOffsetFiber,
                printMode: dto.PrintMode)
            {
                // This initializer fills the support families that are nullable on the DTO. Each
                // null base takes its ProfileLimits DefaultValue, while each Over is kept as it
                // is, null included. Two settings get more. ClassicSupportMode and its non-null
                // Over both pass through ValidateClassicSupportMode. ClassicSupportWallCount and
                // its non-null Over are clamped to 0..2, so a wall count of 5 is stored as 2, -1
                // as 0, and a null count first takes the default and is then clamped. PrintMode is
                // assigned again here after being passed to the constructor, and the fan-speed
                // array is rebuilt element by element.
                ProfileGroupId = dto.ProfileGroupId,
                PrintMode = dto.PrintMode,
                ProfileEnable = dto.ProfileEnable,
                CurrentSupportType = dto.CurrentSupportType ?? defaults.CurrentSupportType.DefaultValue,
                CurrentSupportTypeOver = dto.CurrentSupportTypeOver,
                CurrentNormalSupportStyle = dto.CurrentNormalSupportStyle ?? defaults.CurrentNormalSupportStyle.DefaultValue,
                CurrentNormalSupportStyleOver = dto.CurrentNormalSupportStyleOver,
                ClassicSupportMode = ProfileLimits.ValidateClassicSupportMode(dto.ClassicSupportMode ?? defaults.ClassicSupportMode.DefaultValue),
                ClassicSupportModeOver = dto.ClassicSupportModeOver is null
                    ? null
                    : ProfileLimits.ValidateClassicSupportMode(dto.ClassicSupportModeOver.Value),
                ClassicSupportBodyInfillType = dto.ClassicSupportBodyInfillType ?? defaults.ClassicSupportBodyInfillType.DefaultValue,
                ClassicSupportBodyInfillTypeOver = dto.ClassicSupportBodyInfillTypeOver,
                SupportBasePatternSpacing = dto.SupportBasePatternSpacing ?? defaults.SupportBasePatternSpacing.DefaultValue,
                SupportBasePatternSpacingOver = dto.SupportBasePatternSpacingOver,
                ClassicSupportBasePatternSpacing = dto.ClassicSupportBasePatternSpacing ?? defaults.ClassicSupportBasePatternSpacing.DefaultValue,
                ClassicSupportBasePatternSpacingOver = dto.ClassicSupportBasePatternSpacingOver,
                TreeSupportTopInterfaceSpacing = dto.TreeSupportTopInterfaceSpacing ?? defaults.TreeSupportTopInterfaceSpacing.DefaultValue,
                TreeSupportTopInterfaceSpacingOver = dto.TreeSupportTopInterfaceSpacingOver,
                TreeSupportBottomInterfaceSpacing = dto.TreeSupportBottomInterfaceSpacing ?? defaults.TreeSupportBottomInterfaceSpacing.DefaultValue,
                TreeSupportBottomInterfaceSpacingOver = dto.TreeSupportBottomInterfaceSpacingOver,
                ClassicInterfaceSupportInfillType = dto.ClassicInterfaceSupportInfillType ?? defaults.ClassicInterfaceSupportInfillType.DefaultValue,
                ClassicInterfaceSupportInfillTypeOver = dto.ClassicInterfaceSupportInfillTypeOver,
                ClassicSupportTopInterfaceSpacing = dto.ClassicSupportTopInterfaceSpacing ?? defaults.ClassicSupportTopInterfaceSpacing.DefaultValue,
                ClassicSupportTopInterfaceSpacingOver = dto.ClassicSupportTopInterfaceSpacingOver,
                ClassicSupportBottomInterfaceSpacing = dto.ClassicSupportBottomInterfaceSpacing ?? defaults.ClassicSupportBottomInterfaceSpacing.DefaultValue,
                ClassicSupportBottomInterfaceSpacingOver = dto.ClassicSupportBottomInterfaceSpacingOver,
                ClassicSupportInterfaceFillAngle = dto.ClassicSupportInterfaceFillAngle ?? defaults.ClassicSupportInterfaceFillAngle.DefaultValue,
                ClassicSupportInterfaceFillAngleOver = dto.ClassicSupportInterfaceFillAngleOver,
                ClassicSupportInterfaceFillAngleStep = dto.ClassicSupportInterfaceFillAngleStep ?? defaults.ClassicSupportInterfaceFillAngleStep.DefaultValue,
                ClassicSupportInterfaceFillAngleStepOver = dto.ClassicSupportInterfaceFillAngleStepOver,
                SupportThresholdAngleDegree = dto.SupportThresholdAngleDegree ?? defaults.SupportThresholdAngleDegree.DefaultValue,
                SupportThresholdAngleDegreeOver = dto.SupportThresholdAngleDegreeOver,
                ClassicSupportTopZDistance = dto.ClassicSupportTopZDistance ?? defaults.ClassicSupportTopZDistance.DefaultValue,
                ClassicSupportTopZDistanceOver = dto.ClassicSupportTopZDistanceOver,
                ClassicSupportBottomZDistance = dto.ClassicSupportBottomZDistance ?? defaults.ClassicSupportBottomZDistance.DefaultValue,
                ClassicSupportBottomZDistanceOver = dto.ClassicSupportBottomZDistanceOver,
                ClassicSupportUseIndependentLayerHeight = dto.ClassicSupportUseIndependentLayerHeight ?? defaults.ClassicSupportUseIndependentLayerHeight.DefaultValue,
                ClassicSupportUseIndependentLayerHeightOver = dto.ClassicSupportUseIndependentLayerHeightOver,
                ClassicSupportMinLayerHeight = dto.ClassicSupportMinLayerHeight ?? defaults.ClassicSupportMinLayerHeight.DefaultValue,
                ClassicSupportMinLayerHeightOver = dto.ClassicSupportMinLayerHeightOver,
                ClassicSupportMaxLayerHeight = dto.ClassicSupportMaxLayerHeight ?? defaults.ClassicSupportMaxLayerHeight.DefaultValue,
                ClassicSupportMaxLayerHeightOver = dto.ClassicSupportMaxLayerHeightOver,
                ClassicSupportRemoveSmallOverhang = dto.ClassicSupportRemoveSmallOverhang ?? defaults.ClassicSupportRemoveSmallOverhang.DefaultValue,
                ClassicSupportRemoveSmallOverhangOver = dto.ClassicSupportRemoveSmallOverhangOver,
                ClassicSupportWallCount = Math.Clamp(dto.ClassicSupportWallCount ?? defaults.ClassicSupportWallCount.DefaultValue, 0, 2),
                ClassicSupportWallCountOver = dto.ClassicSupportWallCountOver is null
                    ? null
                    : Math.Clamp(dto.ClassicSupportWallCountOver.Value, 0, 2),
                SupportObjectFirstLayerGap = dto.SupportObjectFirstLayerGap ?? defaults.SupportObjectFirstLayerGap.DefaultValue,
                SupportObjectFirstLayerGapOver = dto.SupportObjectFirstLayerGapOver,
                HybridSupportMode = dto.HybridSupportMode ?? defaults.HybridSupportMode.DefaultValue,
                HybridSupportModeOver = dto.HybridSupportModeOver,
                HybridSupportOnBuildPlateOnly = dto.HybridSupportOnBuildPlateOnly ?? defaults.HybridSupportOnBuildPlateOnly.DefaultValue,
                HybridSupportOnBuildPlateOnlyOver = dto.HybridSupportOnBuildPlateOnlyOver,
                HybridSupportThresholdAngleDegree = dto.HybridSupportThresholdAngleDegree ?? defaults.HybridSupportThresholdAngleDegree.DefaultValue,
                HybridSupportThresholdAngleDegreeOver = dto.HybridSupportThresholdAngleDegreeOver,
                HybridSupportCriticalRegionsOnly = dto.HybridSupportCriticalRegionsOnly ?? defaults.HybridSupportCriticalRegionsOnly.DefaultValue,
                HybridSupportCriticalRegionsOnlyOver = dto.HybridSupportCriticalRegionsOnlyOver,
                HybridSupportRemoveSmallOverhangs = dto.HybridSupportRemoveSmallOverhangs ?? defaults.HybridSupportRemoveSmallOverhangs.DefaultValue,
                HybridSupportRemoveSmallOverhangsOver = dto.HybridSupportRemoveSmallOverhangsOver,
                HybridSupportExpansion = dto.HybridSupportExpansion ?? defaults.HybridSupportExpansion.DefaultValue,
                HybridSupportExpansionOver = dto.HybridSupportExpansionOver,
                HybridSupportXYDistance = dto.HybridSupportXYDistance ?? defaults.HybridSupportXYDistance.DefaultValue,
                HybridSupportXYDistanceOver = dto.HybridSupportXYDistanceOver,
                HybridSupportTopZDistance = dto.HybridSupportTopZDistance ?? defaults.HybridSupportTopZDistance.DefaultValue,
                HybridSupportTopZDistanceOver = dto.HybridSupportTopZDistanceOver,
                HybridSupportBottomZDistance = dto.HybridSupportBottomZDistance ?? defaults.HybridSupportBottomZDistance.DefaultValue,
                HybridSupportBottomZDistanceOver = dto.HybridSupportBottomZDistanceOver,
                HybridSupportUseIndependentLayerHeight = dto.HybridSupportUseIndependentLayerHeight ?? defaults.HybridSupportUseIndependentLayerHeight.DefaultValue,
                HybridSupportUseIndependentLayerHeightOver = dto.HybridSupportUseIndependentLayerHeightOver,
                HybridSupportMinLayerHeight = dto.HybridSupportMinLayerHeight ?? defaults.HybridSupportMinLayerHeight.DefaultValue,
                HybridSupportMinLayerHeightOver = dto.HybridSupportMinLayerHeightOver,
                HybridSupportMaxLayerHeight = dto.HybridSupportMaxLayerHeight ?? defaults.HybridSupportMaxLayerHeight.DefaultValue,
                HybridSupportMaxLayerHeightOver = dto.HybridSupportMaxLayerHeightOver,
                HybridSupportGenerateTopInterface = dto.HybridSupportGenerateTopInterface ?? defaults.HybridSupportGenerateTopInterface.DefaultValue,
                HybridSupportGenerateTopInterfaceOver = dto.HybridSupportGenerateTopInterfaceOver,
                HybridSupportTopInterfaceLayerCount = dto.HybridSupportTopInterfaceLayerCount ?? defaults.HybridSupportTopInterfaceLayerCount.DefaultValue,
                HybridSupportTopInterfaceLayerCountOver = dto.HybridSupportTopInterfaceLayerCountOver,
                HybridSupportGenerateBottomInterface = dto.HybridSupportGenerateBottomInterface ?? defaults.HybridSupportGenerateBottomInterface.DefaultValue,
                HybridSupportGenerateBottomInterfaceOver = dto.HybridSupportGenerateBottomInterfaceOver,
                HybridSupportBottomInterfaceLayerCount = dto.HybridSupportBottomInterfaceLayerCount ?? defaults.HybridSupportBottomInterfaceLayerCount.DefaultValue,
                HybridSupportBottomInterfaceLayerCountOver = dto.HybridSupportBottomInterfaceLayerCountOver,
                HybridTreeSupportBranchDistance = dto.HybridTreeSupportBranchDistance ?? defaults.HybridTreeSupportBranchDistance.DefaultValue,
                HybridTreeSupportBranchDistanceOver = dto.HybridTreeSupportBranchDistanceOver,
                HybridTreeSupportBranchDiameter = dto.HybridTreeSupportBranchDiameter ?? defaults.HybridTreeSupportBranchDiameter.DefaultValue,
                HybridTreeSupportBranchDiameterOver = dto.HybridTreeSupportBranchDiameterOver,
                HybridTreeSupportBranchAngle = dto.HybridTreeSupportBranchAngle ?? defaults.HybridTreeSupportBranchAngle.DefaultValue,
                HybridTreeSupportBranchAngleOver = dto.HybridTreeSupportBranchAngleOver,
                HybridTreeSupportBranchDiameterAngle = dto.HybridTreeSupportBranchDiameterAngle ?? defaults.HybridTreeSupportBranchDiameterAngle.DefaultValue,
                HybridTreeSupportBranchDiameterAngleOver = dto.HybridTreeSupportBranchDiameterAngleOver,
                HybridTreeSupportBodyInfillType = dto.HybridTreeSupportBodyInfillType ?? defaults.HybridTreeSupportBodyInfillType.DefaultValue,
                HybridTreeSupportBodyInfillTypeOver = dto.HybridTreeSupportBodyInfillTypeOver,
                HybridTreeSupportBodyFillDensity = dto.HybridTreeSupportBodyFillDensity ?? defaults.HybridTreeSupportBodyFillDensity.DefaultValue,
                HybridTreeSupportBodyFillDensityOver = dto.HybridTreeSupportBodyFillDensityOver,
                HybridTreeSupportBodyFillAngle = dto.HybridTreeSupportBodyFillAngle ?? defaults.HybridTreeSupportBodyFillAngle.DefaultValue,
                HybridTreeSupportBodyFillAngleOver = dto.HybridTreeSupportBodyFillAngleOver,
                HybridTreeSupportBodyFillAngleStep = dto.HybridTreeSupportBodyFillAngleStep ?? defaults.HybridTreeSupportBodyFillAngleStep.DefaultValue,
                HybridTreeSupportBodyFillAngleStepOver = dto.HybridTreeSupportBodyFillAngleStepOver,
                HybridTreeSupportWallCount = dto.HybridTreeSupportWallCount ?? defaults.HybridTreeSupportWallCount.DefaultValue,
                HybridTreeSupportWallCountOver = dto.HybridTreeSupportWallCountOver,
                HybridClassicSupportBodyInfillType = dto.HybridClassicSupportBodyInfillType ?? defaults.HybridClassicSupportBodyInfillType.DefaultValue,
                HybridClassicSupportBodyInfillTypeOver = dto.HybridClassicSupportBodyInfillTypeOver,
                HybridClassicSupportBasePatternSpacing = dto.HybridClassicSupportBasePatternSpacing ?? defaults.HybridClassicSupportBasePatternSpacing.DefaultValue,
                HybridClassicSupportBasePatternSpacingOver = dto.HybridClassicSupportBasePatternSpacingOver,
                HybridClassicSupportBaseFillAngle = dto.HybridClassicSupportBaseFillAngle ?? defaults.HybridClassicSupportBaseFillAngle.DefaultValue,
                HybridClassicSupportBaseFillAngleOver = dto.HybridClassicSupportBaseFillAngleOver,
                HybridClassicSupportWallCount = dto.HybridClassicSupportWallCount ?? defaults.HybridClassicSupportWallCount.DefaultValue,
                HybridClassicSupportWallCountOver = dto.HybridClassicSupportWallCountOver,
                HybridTreeInterfaceSupportInfillType = dto.HybridTreeInterfaceSupportInfillType ?? defaults.HybridTreeInterfaceSupportInfillType.DefaultValue,
                HybridTreeInterfaceSupportInfillTypeOver = dto.HybridTreeInterfaceSupportInfillTypeOver,
                HybridTreeSupportInterfaceFillAngle = dto.HybridTreeSupportInterfaceFillAngle ?? defaults.HybridTreeSupportInterfaceFillAngle.DefaultValue,
                HybridTreeSupportInterfaceFillAngleOver = dto.HybridTreeSupportInterfaceFillAngleOver,
                HybridTreeSupportInterfaceFillAngleStep = dto.HybridTreeSupportInterfaceFillAngleStep ?? defaults.HybridTreeSupportInterfaceFillAngleStep.DefaultValue,
                HybridTreeSupportInterfaceFillAngleStepOver = dto.HybridTreeSupportInterfaceFillAngleStepOver,
                HybridTreeSupportTopInterfaceSpacing = dto.HybridTreeSupportTopInterfaceSpacing ?? defaults.HybridTreeSupportTopInterfaceSpacing.DefaultValue,
                HybridTreeSupportTopInterfaceSpacingOver = dto.HybridTreeSupportTopInterfaceSpacingOver,
                HybridTreeSupportBottomInterfaceSpacing = dto.HybridTreeSupportBottomInterfaceSpacing ?? defaults.HybridTreeSupportBottomInterfaceSpacing.DefaultValue,
                HybridTreeSupportBottomInterfaceSpacingOver = dto.HybridTreeSupportBottomInterfaceSpacingOver,
                HybridClassicInterfaceSupportInfillType = dto.HybridClassicInterfaceSupportInfillType ?? defaults.HybridClassicInterfaceSupportInfillType.DefaultValue,
                HybridClassicInterfaceSupportInfillTypeOver = dto.HybridClassicInterfaceSupportInfillTypeOver,
                HybridClassicSupportTopInterfaceSpacing = dto.HybridClassicSupportTopInterfaceSpacing ?? defaults.HybridClassicSupportTopInterfaceSpacing.DefaultValue,
                HybridClassicSupportTopInterfaceSpacingOver = dto.HybridClassicSupportTopInterfaceSpacingOver,
                HybridClassicSupportBottomInterfaceSpacing = dto.HybridClassicSupportBottomInterfaceSpacing ?? defaults.HybridClassicSupportBottomInterfaceSpacing.DefaultValue,
                HybridClassicSupportBottomInterfaceSpacingOver = dto.HybridClassicSupportBottomInterfaceSpacingOver,
                HybridTreeSupportAutoBrim = dto.HybridTreeSupportAutoBrim ?? defaults.HybridTreeSupportAutoBrim.DefaultValue,
                HybridTreeSupportAutoBrimOver = dto.HybridTreeSupportAutoBrimOver,
                HybridTreeSupportBrimWidth = dto.HybridTreeSupportBrimWidth ?? defaults.HybridTreeSupportBrimWidth.DefaultValue,
                HybridTreeSupportBrimWidthOver = dto.HybridTreeSupportBrimWidthOver,
                HybridClassicSupportAutoBrim = dto.HybridClassicSupportAutoBrim ?? defaults.HybridClassicSupportAutoBrim.DefaultValue,
                HybridClassicSupportAutoBrimOver = dto.HybridClassicSupportAutoBrimOver,
                HybridClassicSupportBrimWidth = dto.HybridClassicSupportBrimWidth ?? defaults.HybridClassicSupportBrimWidth.DefaultValue,
                HybridClassicSupportBrimWidthOver = dto.HybridClassicSupportBrimWidthOver,
                OrganicTreeSupportBodyInfillType = dto.OrganicTreeSupportBodyInfillType ?? defaults.OrganicTreeSupportBodyInfillType.DefaultValue,
                OrganicTreeSupportBodyInfillTypeOver = dto.OrganicTreeSupportBodyInfillTypeOver,
                OrganicTreeSupportBodyFillDensity = dto.OrganicTreeSupportBodyFillDensity ?? defaults.OrganicTreeSupportBodyFillDensity.DefaultValue,
                OrganicTreeSupportBodyFillDensityOver = dto.OrganicTreeSupportBodyFillDensityOver,
                OrganicTreeSupportBodyFillAngle = dto.OrganicTreeSupportBodyFillAngle ?? defaults.OrganicTreeSupportBodyFillAngle.DefaultValue,
                OrganicTreeSupportBodyFillAngleOver = dto.OrganicTreeSupportBodyFillAngleOver,
                OrganicTreeSupportBodyFillAngleStep = dto.OrganicTreeSupportBodyFillAngleStep ?? defaults.OrganicTreeSupportBodyFillAngleStep.DefaultValue,
                OrganicTreeSupportBodyFillAngleStepOver = dto.OrganicTreeSupportBodyFillAngleStepOver,
                OrganicTreeSupportMode = dto.OrganicTreeSupportMode ?? defaults.OrganicTreeSupportMode.DefaultValue,
                OrganicTreeSupportModeOver = dto.OrganicTreeSupportModeOver,
                OrganicTreeSupportExpansion = dto.OrganicTreeSupportExpansion ?? defaults.OrganicTreeSupportExpansion.DefaultValue,
                OrganicTreeSupportExpansionOver = dto.OrganicTreeSupportExpansionOver,
                OrganicTreeSupportAutoBrim = dto.OrganicTreeSupportAutoBrim ?? defaults.OrganicTreeSupportAutoBrim.DefaultValue,
                OrganicTreeSupportAutoBrimOver = dto.OrganicTreeSupportAutoBrimOver,
                OrganicTreeSupportBrimWidth = dto.OrganicTreeSupportBrimWidth ?? defaults.OrganicTreeSupportBrimWidth.DefaultValue,
                OrganicTreeSupportBrimWidthOver = dto.OrganicTreeSupportBrimWidthOver,
                OrganicTreeSupportInterfaceFillAngle = dto.OrganicTreeSupportInterfaceFillAngle ?? defaults.OrganicTreeSupportInterfaceFillAngle.DefaultValue,
                OrganicTreeSupportInterfaceFillAngleOver = dto.OrganicTreeSupportInterfaceFillAngleOver,
                OrganicTreeSupportInterfaceFillAngleStep = dto.OrganicTreeSupportInterfaceFillAngleStep ?? defaults.OrganicTreeSupportInterfaceFillAngleStep.DefaultValue,
                OrganicTreeSupportInterfaceFillAngleStepOver = dto.OrganicTreeSupportInterfaceFillAngleStepOver,
                OrganicTreeSupportBranchDiameterAngle = dto.OrganicTreeSupportBranchDiameterAngle ?? defaults.OrganicTreeSupportBranchDiameterAngle.DefaultValue,
                OrganicTreeSupportBranchDiameterAngleOver = dto.OrganicTreeSupportBranchDiameterAngleOver,
                OrganicTreeSupportWallCount = dto.OrganicTreeSupportWallCount ?? defaults.OrganicTreeSupportWallCount.DefaultValue,
                OrganicTreeSupportWallCountOver = dto.OrganicTreeSupportWallCountOver,
                OrganicTreeSupportXYDistance = dto.OrganicTreeSupportXYDistance ?? defaults.OrganicTreeSupportXYDistance.DefaultValue,
                OrganicTreeSupportXYDistanceOver = dto.OrganicTreeSupportXYDistanceOver,
                OrganicTreeSupportTopZDistance = dto.OrganicTreeSupportTopZDistance ?? defaults.OrganicTreeSupportTopZDistance.DefaultValue,
                OrganicTreeSupportTopZDistanceOver = dto.OrganicTreeSupportTopZDistanceOver,
                OrganicTreeSupportBottomZDistance = dto.OrganicTreeSupportBottomZDistance ?? defaults.OrganicTreeSupportBottomZDistance.DefaultValue,
                OrganicTreeSupportBottomZDistanceOver = dto.OrganicTreeSupportBottomZDistanceOver,
                OrganicTreeInterfaceSupportInfillType = dto.OrganicTreeInterfaceSupportInfillType ?? defaults.OrganicTreeInterfaceSupportInfillType.DefaultValue,
                OrganicTreeInterfaceSupportInfillTypeOver = dto.OrganicTreeInterfaceSupportInfillTypeOver,
                OrganicTreeSupportTopInterfaceSpacing = dto.OrganicTreeSupportTopInterfaceSpacing ?? defaults.OrganicTreeSupportTopInterfaceSpacing.DefaultValue,
                OrganicTreeSupportTopInterfaceSpacingOver = dto.OrganicTreeSupportTopInterfaceSpacingOver,
                OrganicTreeSupportBottomInterfaceSpacing = dto.OrganicTreeSupportBottomInterfaceSpacing ?? defaults.OrganicTreeSupportBottomInterfaceSpacing.DefaultValue,
                OrganicTreeSupportBottomInterfaceSpacingOver = dto.OrganicTreeSupportBottomInterfaceSpacingOver,
                OrganicTreeSupportTopInterfaceLayerCount = dto.OrganicTreeSupportTopInterfaceLayerCount ?? defaults.OrganicTreeSupportTopInterfaceLayerCount.DefaultValue,
                OrganicTreeSupportTopInterfaceLayerCountOver = dto.OrganicTreeSupportTopInterfaceLayerCountOver,
                OrganicTreeSupportBottomInterfaceLayerCount = dto.OrganicTreeSupportBottomInterfaceLayerCount ?? defaults.OrganicTreeSupportBottomInterfaceLayerCount.DefaultValue,
                OrganicTreeSupportBottomInterfaceLayerCountOver = dto.OrganicTreeSupportBottomInterfaceLayerCountOver,
                LayersAndFanSpeedsArray = CopyLayersAndFanSpeedsArray(dto.LayersAndFanSpeedsArray)
            };

            // The cellular infill settings are set by plain assignment after construction and
            // copied as they stand, with no default or range applied in this direction.
            profile.InfillPCellularMultiLineCount = dto.InfillPCellularMultiLineCount;
            profile.InfillPCellularAnchorLengthMM = dto.InfillPCellularAnchorLengthMM;
            profile.InfillPCellularAnchorMaximumLengthMM = dto.InfillPCellularAnchorMaximumLengthMM;
            // Lateral grid and triangle angles and their Over values are taken unchanged; no angle
            // clamp like the one the skin helpers apply is used here.
            profile.InfillPLateralGridAngle1Degree = dto.InfillPLateralGridAngle1Degree;
            profile.InfillPLateralGridAngle1DegreeOver = dto.InfillPLateralGridAngle1DegreeOver;
            profile.InfillPLateralGridAngle2Degree = dto.InfillPLateralGridAngle2Degree;
            profile.InfillPLateralGridAngle2DegreeOver = dto.InfillPLateralGridAngle2DegreeOver;
            profile.InfillPLateralTrianglesSideAngleDegree = dto.InfillPLateralTrianglesSideAngleDegree;
            profile.InfillPLateralTrianglesSideAngleDegreeOver = dto.InfillPLateralTrianglesSideAngleDegreeOver;
            profile.InfillPLateralHoneycombOverhangAngleDegree = dto.InfillPLateralHoneycombOverhangAngleDegree;
            profile.InfillPLateralHoneycombOverhangAngleDegreeOver = dto.InfillPLateralHoneycombOverhangAngleDegreeOver;
            // The octahedral side angle and overlap percentage pass without a range check, so an
            // out-of-range DTO value reaches the entity as is.
            profile.InfillPOctahedralCellsSideAngleDegree = dto.InfillPOctahedralCellsSideAngleDegree;
            profile.InfillPOctahedralCellsSideAngleDegreeOver = dto.InfillPOctahedralCellsSideAngleDegreeOver;
            profile.InfillPOctahedralCellsMinLayerOverlapPercent = dto.InfillPOctahedralCellsMinLayerOverlapPercent;
            profile.InfillPOctahedralCellsMinLayerOverlapPercentOver = dto.InfillPOctahedralCellsMinLayerOverlapPercentOver;
            // The cuboidal height ratio is copied raw. This block mirrors the matching initializer
            // assignments in Map(Profile), so the two stay symmetric for these fields.
            profile.InfillPCuboidalCellsHeightRatio = dto.InfillPCuboidalCellsHeightRatio;
            profile.InfillPCuboidalCellsHeightRatioOver = dto.InfillPCuboidalCellsHeightRatioOver;
            // This overload copies and normalizes only the widths and the two angle steps. Unlike
            // its counterpart for the other direction, it does not call the skin copy, which is
            // why the call after it is needed.
            CopyEWMMFields(dto, profile);
            // Brings over the bottom, bridge, overhang, slowdown and replace-fiber skin settings,
            // then the gap-fill fields, then the legacy bottom-skin fallback. It runs after the
            // constructor and initializer, so its writes are the last ones these fields get before
            // the two passes below.
            CopyAdditionalPlasticSolidSkinFields(dto, profile);
            // Called only once every plastic solid skin base and Over has been written, including
            // the replace-fiber Over fallbacks and the legacy bottom-skin copy, so it works on the
            // final normalized values rather than the raw DTO ones.
            profile.EnsurePlasticSolidSkinOversFromBase();
            // Runs last on the complete entity, after the support defaults, the top-interface cap
            // and the wall-count clamp above, so it sees the repaired settings; moving it earlier
            // would hand it values still missing those repairs.
            ProfileLimits.ValidateOwnedSupportSettings(profile);

            // The returned entity shares no fan-speed elements with the DTO, since the array was
            // rebuilt in the initializer.
            return profile;
        }

        /// <summary>
        /// Deep-copies the per-layer fan table, so the result never shares LayersAndFanSpeedsModel
        /// instances with its source and a later change to one side's elements cannot show up in
        /// the other. Only LayerIndex and the two fan power percentages are carried; any other
        /// property the model may have starts in the copy at whatever its parameterless
        /// construction gives. Each element is read without a null check, so the elements of a
        /// non-empty array must be non-null.
        /// </summary>
        private static LayersAndFanSpeedsModel[] CopyLayersAndFanSpeedsArray(LayersAndFanSpeedsModel[]? source)
        {
            // The property pattern matches both a null array and an empty one, so callers get an
            // empty array back instead of null in either case and never have to test the result
            // for null.
            if (source is not { Length: > 0 })
            {
                // Array.Empty hands back one cached zero-length instance per element type, so
                // every empty result here is the same object; with no slots, it cannot be written
                // through.
                return Array.Empty<LayersAndFanSpeedsModel>();
            }

            // Select keeps the source order, so the layer rows come out in the same sequence.
            // ToArray materializes them at once instead of leaving a lazy query that would re-read
            // the source later.
            return source.Select(a => new LayersAndFanSpeedsModel
            {
                LayerIndex = a.LayerIndex,
                AuxiliaryFanPowerPercentage = a.AuxiliaryFanPowerPercentage,
                ExhaustFanPowerPercentage = a.ExhaustFanPowerPercentage
            }).ToArray();
        }

        /// <summary>
        /// Fills the DTO's width fields from the entity, sending each through a normalizing helper
        /// instead of copying it raw. Plastic widths default to 0.4 and fiber widths to 0.68, and
        /// EWMMOrDefault holds both in 0.01..2.0. Support widths keep an exact zero, and micro
        /// infill width uses its own 0.1..0.8 range. Three fiber first-layer values that are not
        /// widths also go through EWMMOrDefault and share its 0.01..2.0 range: the extrusion
        /// multiplier, the thickness and the speed coefficient.
        /// </summary>
        private static void CopyEWMMFields(Profile source, ProfileDTO target)
        {
            // Example of the width rule: 0, NaN or infinity become 0.4, 0.005 becomes 0.01, 2.7
            // becomes 2.0, and 0.45 is kept.
            target.BrimEWMM = EWMMOrDefault(source.BrimEWMM, 0.4);
            target.InfillPCellularEWMM = EWMMOrDefault(source.InfillPCellularEWMM, 0.4);
            target.Inset0EWMM = EWMMOrDefault(source.Inset0EWMM, 0.4);
            // Support widths go through SupportEWMMOrDefault, so an entity value of exactly 0
            // reaches the DTO as 0 rather than 0.4.
            target.SupportInterfaceEWMM = SupportEWMMOrDefault(source.SupportInterfaceEWMM);
            target.InsetXPEWMM = EWMMOrDefault(source.InsetXPEWMM, 0.4);
            target.SupportEWMM = SupportEWMMOrDefault(source.SupportEWMM);
            // The solid plastic infill width uses the general 0.4 fallback and the 0.01..2.0
            // range, not the narrower micro infill range used below.
            target.InfillPSolidEWMM = EWMMOrDefault(source.InfillPSolidEWMM, 0.4);
            target.TopMostSkinEWMM = EWMMOrDefault(source.TopMostSkinEWMM, 0.4);
            target.TopIntermediateSkinEWMM = EWMMOrDefault(source.TopIntermediateSkinEWMM, 0.4);
            target.BottomSkinEWMM = EWMMOrDefault(source.BottomSkinEWMM, 0.4);
            // Micro infill uses a narrower range: 0 becomes 0.4, 0.05 becomes 0.1, and 1.2 becomes
            // 0.8.
            target.InfillPMicroEWMM = MicroInfillEWMMOrDefault(source.InfillPMicroEWMM);
            // A zero step becomes 45.0 and other values are held in -360..360, so a negative step
            // survives; -90 is kept and 500 becomes 360.
            target.TopIntermediateSkinInfillAngleStep = AngleStepOrDefault(source.TopIntermediateSkinInfillAngleStep);
            target.BottomSkinInfillAngleStep = AngleStepOrDefault(source.BottomSkinInfillAngleStep);
            // In this direction the skin and gap-fill copy is reached from here, so Map(Profile)
            // gets those fields through its single CopyEWMMFields call. Without this call, those
            // DTO fields would not be set by this mapper at all.
            CopyAdditionalPlasticSolidSkinFields(source, target);

            // The plastic first-layer width follows the 0.4 plastic fallback.
            target.PlasticFLEWMM = EWMMOrDefault(source.PlasticFLEWMM, 0.4);
            // Fiber widths fall back to 0.68 instead of 0.4 when the entity holds 0, NaN or
            // infinity, but they are still capped at 2.0 and raised to at least 0.01.
            target.InfillFCellularEWMM = EWMMOrDefault(source.InfillFCellularEWMM, 0.68);
            target.InsetXFEWMM = EWMMOrDefault(source.InsetXFEWMM, 0.68);
            // This multiplier is routed through the width helper, so 0 becomes 1.0 and 2.5 is
            // reduced to 2.0.
            target.FiberFLExtrusionMultP = EWMMOrDefault(source.FiberFLExtrusionMultP, 1.0);
            target.FiberFLEWMM = EWMMOrDefault(source.FiberFLEWMM, 0.68);
            // The thickness falls back to 0.2; a value of 0.005 would be raised to 0.01.
            target.FiberFLThicknessMM = EWMMOrDefault(source.FiberFLThicknessMM, 0.2);
            // A zero speed coefficient becomes 1.0, and 3.0 is capped at 2.0.
            target.FiberFLSpeedCoeff = EWMMOrDefault(source.FiberFLSpeedCoeff, 1.0);
        }

        /// <summary>
        /// Mirror of the overload above for DTO to entity, with the same fallbacks and ranges, so
        /// an in-range width survives a round trip unchanged. It stops after the widths and steps;
        /// Map(ProfileDTO) calls CopyAdditionalPlasticSolidSkinFields itself right after it.
        /// </summary>
        private static void CopyEWMMFields(ProfileDTO source, Profile target)
        {
            target.BrimEWMM = EWMMOrDefault(source.BrimEWMM, 0.4);
            target.InfillPCellularEWMM = EWMMOrDefault(source.InfillPCellularEWMM, 0.4);
            target.Inset0EWMM = EWMMOrDefault(source.Inset0EWMM, 0.4);
            // A DTO support width of exactly 0 stays 0 in the entity, while NaN becomes 0.4.
            target.SupportInterfaceEWMM = SupportEWMMOrDefault(source.SupportInterfaceEWMM);
            target.InsetXPEWMM = EWMMOrDefault(source.InsetXPEWMM, 0.4);
            target.SupportEWMM = SupportEWMMOrDefault(source.SupportEWMM);
            target.InfillPSolidEWMM = EWMMOrDefault(source.InfillPSolidEWMM, 0.4);
            target.TopMostSkinEWMM = EWMMOrDefault(source.TopMostSkinEWMM, 0.4);
            target.TopIntermediateSkinEWMM = EWMMOrDefault(source.TopIntermediateSkinEWMM, 0.4);
            target.BottomSkinEWMM = EWMMOrDefault(source.BottomSkinEWMM, 0.4);
            // The same 0.1..0.8 micro range applies on the way in, so a DTO value of 0.9 is stored
            // as 0.8.
            target.InfillPMicroEWMM = MicroInfillEWMMOrDefault(source.InfillPMicroEWMM);
            target.TopIntermediateSkinInfillAngleStep = AngleStepOrDefault(source.TopIntermediateSkinInfillAngleStep);
            target.BottomSkinInfillAngleStep = AngleStepOrDefault(source.BottomSkinInfillAngleStep);

            target.PlasticFLEWMM = EWMMOrDefault(source.PlasticFLEWMM, 0.4);
            // Fiber widths coming from the DTO also fall back to 0.68.
            target.InfillFCellularEWMM = EWMMOrDefault(source.InfillFCellularEWMM, 0.68);
            target.InsetXFEWMM = EWMMOrDefault(source.InsetXFEWMM, 0.68);
            // As in the other direction, this multiplier is clamped to 0.01..2.0 because it shares
            // the width helper.
            target.FiberFLExtrusionMultP = EWMMOrDefault(source.FiberFLExtrusionMultP, 1.0);
            target.FiberFLEWMM = EWMMOrDefault(source.FiberFLEWMM, 0.68);
            target.FiberFLThicknessMM = EWMMOrDefault(source.FiberFLThicknessMM, 0.2);
            target.FiberFLSpeedCoeff = EWMMOrDefault(source.FiberFLSpeedCoeff, 1.0);
        }

        /// <summary>
        /// Copies the extra plastic solid skin settings from entity to DTO. Patterns, flags and all
        /// Over values are copied raw. Numeric bases are normalized: multipliers 0 to 1.0, EW
        /// coefficients 0 to 1.2, widths through EWMMOrDefault, speeds 0 to 50, angles clamped to
        /// 0..360 with zero kept, and extensions clamped to -1..1. Unlike the DTO-to-entity
        /// overload, it gives no replace-fiber Over fallback and applies no legacy bottom-skin
        /// copy.
        /// </summary>
        private static void CopyAdditionalPlasticSolidSkinFields(Profile source, ProfileDTO target)
        {
            // The nozzle contact radii are copied as they stand, with no fallback or range.
            target.NozzleContactRadius = source.NozzleContactRadius;
            target.NozzleContactRadiusOver = source.NozzleContactRadiusOver;
            target.NozzleContactRadiusExtended = source.NozzleContactRadiusExtended;
            target.NozzleContactRadiusExtendedOver = source.NozzleContactRadiusExtendedOver;

            target.BottomMostSkinInfillPattern = source.BottomMostSkinInfillPattern;
            target.BottomMostSkinInfillPatternOver = source.BottomMostSkinInfillPatternOver;
            // A zero multiplier is read as unset and becomes 1.0; any non-zero value, even a
            // negative one, passes unchanged.
            target.BottomMostSkinExtrusionMultP = SkinExtrusionMultPOrDefault(source.BottomMostSkinExtrusionMultP);
            target.BottomMostSkinExtrusionMultPOver = source.BottomMostSkinExtrusionMultPOver;
            target.BottomMostSkinEWCoeff = SkinEwCoeffOrDefault(source.BottomMostSkinEWCoeff);
            target.BottomMostSkinEWCoeffOver = source.BottomMostSkinEWCoeffOver;
            // Width example: 0 becomes 0.4, and 2.2 becomes 2.0.
            target.BottomMostSkinEWMM = EWMMOrDefault(source.BottomMostSkinEWMM, 0.4);
            target.BottomMostSkinEWMMOver = source.BottomMostSkinEWMMOver;
            target.BottomMostSkinSpeed = SkinSpeedOrDefault(source.BottomMostSkinSpeed);
            target.BottomMostSkinSpeedOver = source.BottomMostSkinSpeedOver;
            // These skin angles use SkinAngleZeroDefault, so 0 is a real angle here and stays 0.
            // By contrast, in Map(ProfileDTO) a top skin angle of 0 becomes 45.0. Here -10 becomes
            // 0 and 400 becomes 360.
            target.BottomMostSkinInfillAngle = SkinAngleZeroDefault(source.BottomMostSkinInfillAngle);
            target.BottomMostSkinInfillAngleOver = source.BottomMostSkinInfillAngleOver;
            // The extension ratio is clamped to -1..1: 1.5 becomes 1.0, and NaN becomes 0.
            target.BottomMostSkinInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.BottomMostSkinInfillExtendIntoPerimeterRatio);
            target.BottomMostSkinInfillExtendIntoPerimeterRatioOver = source.BottomMostSkinInfillExtendIntoPerimeterRatioOver;

            // The bottom intermediate group also carries an angle step with its Over, which the
            // bottom-most group has none of.
            target.BottomIntermediateSkinInfillPattern = source.BottomIntermediateSkinInfillPattern;
            target.BottomIntermediateSkinInfillPatternOver = source.BottomIntermediateSkinInfillPatternOver;
            target.BottomIntermediateSkinExtrusionMultP = SkinExtrusionMultPOrDefault(source.BottomIntermediateSkinExtrusionMultP);
            target.BottomIntermediateSkinExtrusionMultPOver = source.BottomIntermediateSkinExtrusionMultPOver;
            target.BottomIntermediateSkinEWCoeff = SkinEwCoeffOrDefault(source.BottomIntermediateSkinEWCoeff);
            target.BottomIntermediateSkinEWCoeffOver = source.BottomIntermediateSkinEWCoeffOver;
            target.BottomIntermediateSkinEWMM = EWMMOrDefault(source.BottomIntermediateSkinEWMM, 0.4);
            target.BottomIntermediateSkinEWMMOver = source.BottomIntermediateSkinEWMMOver;
            target.BottomIntermediateSkinSpeed = SkinSpeedOrDefault(source.BottomIntermediateSkinSpeed);
            target.BottomIntermediateSkinSpeedOver = source.BottomIntermediateSkinSpeedOver;
            target.BottomIntermediateSkinInfillAngle = SkinAngleZeroDefault(source.BottomIntermediateSkinInfillAngle);
            target.BottomIntermediateSkinInfillAngleOver = source.BottomIntermediateSkinInfillAngleOver;
            // A zero step becomes 45.0; the step Over is copied raw.
            target.BottomIntermediateSkinInfillAngleStep = AngleStepOrDefault(source.BottomIntermediateSkinInfillAngleStep);
            target.BottomIntermediateSkinInfillAngleStepOver = source.BottomIntermediateSkinInfillAngleStepOver;
            target.BottomIntermediateSkinInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.BottomIntermediateSkinInfillExtendIntoPerimeterRatio);
            target.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = source.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver;

            // Bridge settings follow the same normalization as the bottom-most skin.
            target.BridgeInfillPattern = source.BridgeInfillPattern;
            target.BridgeInfillPatternOver = source.BridgeInfillPatternOver;
            target.BridgeExtrusionMultP = SkinExtrusionMultPOrDefault(source.BridgeExtrusionMultP);
            target.BridgeExtrusionMultPOver = source.BridgeExtrusionMultPOver;
            target.BridgeEWCoeff = SkinEwCoeffOrDefault(source.BridgeEWCoeff);
            target.BridgeEWCoeffOver = source.BridgeEWCoeffOver;
            target.BridgeEWMM = EWMMOrDefault(source.BridgeEWMM, 0.4);
            target.BridgeEWMMOver = source.BridgeEWMMOver;
            target.BridgeSpeed = SkinSpeedOrDefault(source.BridgeSpeed);
            target.BridgeSpeedOver = source.BridgeSpeedOver;
            target.BridgeInfillAngle = SkinAngleZeroDefault(source.BridgeInfillAngle);
            target.BridgeInfillAngleOver = source.BridgeInfillAngleOver;
            target.BridgeInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.BridgeInfillExtendIntoPerimeterRatio);
            target.BridgeInfillExtendIntoPerimeterRatioOver = source.BridgeInfillExtendIntoPerimeterRatioOver;

            // The overhang group has no angle or extension at this point; those two fields are
            // copied further down, after the slowdown settings.
            target.OverhangInfillPattern = source.OverhangInfillPattern;
            target.OverhangInfillPatternOver = source.OverhangInfillPatternOver;
            target.OverhangExtrusionMultP = SkinExtrusionMultPOrDefault(source.OverhangExtrusionMultP);
            target.OverhangExtrusionMultPOver = source.OverhangExtrusionMultPOver;
            target.OverhangEWCoeff = SkinEwCoeffOrDefault(source.OverhangEWCoeff);
            target.OverhangEWCoeffOver = source.OverhangEWCoeffOver;
            target.OverhangEWMM = EWMMOrDefault(source.OverhangEWMM, 0.4);
            target.OverhangEWMMOver = source.OverhangEWMMOver;
            target.OverhangSpeed = SkinSpeedOrDefault(source.OverhangSpeed);
            target.OverhangSpeedOver = source.OverhangSpeedOver;

            // The speeds for the five overhang percentage bands are copied raw, so a 0 stays 0.
            target.Percent10OverhangSpeed = source.Percent10OverhangSpeed;
            target.Percent10OverhangSpeedOver = source.Percent10OverhangSpeedOver;
            target.Percent25OverhangSpeed = source.Percent25OverhangSpeed;
            target.Percent25OverhangSpeedOver = source.Percent25OverhangSpeedOver;
            target.Percent50OverhangSpeed = source.Percent50OverhangSpeed;
            target.Percent50OverhangSpeedOver = source.Percent50OverhangSpeedOver;
            target.Percent75OverhangSpeed = source.Percent75OverhangSpeed;
            target.Percent75OverhangSpeedOver = source.Percent75OverhangSpeedOver;
            target.Percent100OverhangSpeed = source.Percent100OverhangSpeed;
            target.Percent100OverhangSpeedOver = source.Percent100OverhangSpeedOver;

            // The slowdown switches and the smoothing coefficient pass unchanged.
            target.EnableSlowDownAtOverhang = source.EnableSlowDownAtOverhang;
            target.EnableSlowDownAtOverhangOver = source.EnableSlowDownAtOverhangOver;
            target.EnableSlowDownAtPredictedWallCurl = source.EnableSlowDownAtPredictedWallCurl;
            target.EnableSlowDownAtPredictedWallCurlOver = source.EnableSlowDownAtPredictedWallCurlOver;
            target.EnableWallSpeedSmoothing = source.EnableWallSpeedSmoothing;
            target.EnableWallSpeedSmoothingOver = source.EnableWallSpeedSmoothingOver;
            target.WallSpeedSmoothingCoefficient = source.WallSpeedSmoothingCoefficient;
            target.WallSpeedSmoothingCoefficientOver = source.WallSpeedSmoothingCoefficientOver;

            // Short-layer slowdown is copied raw as well.
            target.EnableSlowDownAtShortPrintTimeLayer = source.EnableSlowDownAtShortPrintTimeLayer;
            target.EnableSlowDownAtShortPrintTimeLayerOver = source.EnableSlowDownAtShortPrintTimeLayerOver;
            target.MinPrintSpeedForSlowDownAtShortPrintTimeLayer = source.MinPrintSpeedForSlowDownAtShortPrintTimeLayer;
            target.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = source.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver;

            // Height slowdown and wipe settings carry no fallbacks or ranges in either direction.
            target.EnableHeightSlowdown = source.EnableHeightSlowdown;
            target.EnableHeightSlowdownOver = source.EnableHeightSlowdownOver;
            target.SlowdownStartHeight = source.SlowdownStartHeight;
            target.SlowdownStartHeightOver = source.SlowdownStartHeightOver;
            target.WipeSpeedPercent = source.WipeSpeedPercent;
            target.WipeSpeedPercentOver = source.WipeSpeedPercentOver;
            target.UseCurrentPrintSpeedForWipe = source.UseCurrentPrintSpeedForWipe;
            target.UseCurrentPrintSpeedForWipeOver = source.UseCurrentPrintSpeedForWipeOver;
            target.SlowdownStartSpeed = source.SlowdownStartSpeed;
            target.SlowdownStartSpeedOver = source.SlowdownStartSpeedOver;
            target.SlowdownEndHeight = source.SlowdownEndHeight;
            target.SlowdownEndHeightOver = source.SlowdownEndHeightOver;
            target.SlowdownEndSpeed = source.SlowdownEndSpeed;
            target.SlowdownEndSpeedOver = source.SlowdownEndSpeedOver;

            // The overhang infill angle and extension use the same zero-keeping angle clamp and
            // -1..1 ratio clamp as the skins above.
            target.OverhangInfillAngle = SkinAngleZeroDefault(source.OverhangInfillAngle);
            target.OverhangInfillAngleOver = source.OverhangInfillAngleOver;
            target.OverhangInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.OverhangInfillExtendIntoPerimeterRatio);
            target.OverhangInfillExtendIntoPerimeterRatioOver = source.OverhangInfillExtendIntoPerimeterRatioOver;

            // Replace-fiber solid settings go out with raw Over values. In this direction a zero
            // EW coefficient falls back to 1.2 through SkinEwCoeffOrDefault. The DTO-to-entity
            // copy instead uses ReplaceFiberPlasticSolidEwCoeffOrDefault, which falls back to 1.0.
            target.ReplaceFiberPlasticSolidInfillPattern = source.ReplaceFiberPlasticSolidInfillPattern;
            target.ReplaceFiberPlasticSolidInfillPatternOver = source.ReplaceFiberPlasticSolidInfillPatternOver;
            target.ReplaceFiberPlasticSolidExtrusionMultP = SkinExtrusionMultPOrDefault(source.ReplaceFiberPlasticSolidExtrusionMultP);
            target.ReplaceFiberPlasticSolidExtrusionMultPOver = source.ReplaceFiberPlasticSolidExtrusionMultPOver;
            target.ReplaceFiberPlasticSolidEWCoeff = SkinEwCoeffOrDefault(source.ReplaceFiberPlasticSolidEWCoeff);
            target.ReplaceFiberPlasticSolidEWCoeffOver = source.ReplaceFiberPlasticSolidEWCoeffOver;
            target.ReplaceFiberPlasticSolidEWMM = EWMMOrDefault(source.ReplaceFiberPlasticSolidEWMM, 0.4);
            target.ReplaceFiberPlasticSolidEWMMOver = source.ReplaceFiberPlasticSolidEWMMOver;
            target.ReplaceFiberPlasticSolidSpeed = SkinSpeedOrDefault(source.ReplaceFiberPlasticSolidSpeed);
            target.ReplaceFiberPlasticSolidSpeedOver = source.ReplaceFiberPlasticSolidSpeedOver;
            target.ReplaceFiberPlasticSolidInfillAngle = SkinAngleZeroDefault(source.ReplaceFiberPlasticSolidInfillAngle);
            target.ReplaceFiberPlasticSolidInfillAngleOver = source.ReplaceFiberPlasticSolidInfillAngleOver;
            target.ReplaceFiberPlasticSolidInfillAngleStep = AngleStepOrDefault(source.ReplaceFiberPlasticSolidInfillAngleStep);
            target.ReplaceFiberPlasticSolidInfillAngleStepOver = source.ReplaceFiberPlasticSolidInfillAngleStepOver;
            target.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio);
            target.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = source.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver;

            // Two flags copied as they stand.
            target.TopUseMicroInfill = source.TopUseMicroInfill;
            target.PutFiberSeamOnLongestEdgeEnd = source.PutFiberSeamOnLongestEdgeEnd;

            // Gap-fill and wall-generator settings come last; that copy applies no fallbacks.
            CopyGapFillFields(source, target);
        }

        /// <summary>
        /// The DTO-to-entity counterpart of the method above, with the same normalization for the
        /// bottom, bridge and overhang groups plus two extras. For the replace-fiber solid group,
        /// each null Over is filled with the base value set just before it. After the gap-fill
        /// copy, ApplyLegacyBottomSkinToBottomIntermediateIfMissing may overwrite the bottom
        /// intermediate group.
        /// </summary>
        private static void CopyAdditionalPlasticSolidSkinFields(ProfileDTO source, Profile target)
        {
            // The nozzle contact radii are copied raw, with no fallback.
            target.NozzleContactRadius = source.NozzleContactRadius;
            target.NozzleContactRadiusOver = source.NozzleContactRadiusOver;
            target.NozzleContactRadiusExtended = source.NozzleContactRadiusExtended;
            target.NozzleContactRadiusExtendedOver = source.NozzleContactRadiusExtendedOver;

            target.BottomMostSkinInfillPattern = source.BottomMostSkinInfillPattern;
            target.BottomMostSkinInfillPatternOver = source.BottomMostSkinInfillPatternOver;
            // A zero multiplier becomes 1.0; the Over beside it is kept raw, null included.
            target.BottomMostSkinExtrusionMultP = SkinExtrusionMultPOrDefault(source.BottomMostSkinExtrusionMultP);
            target.BottomMostSkinExtrusionMultPOver = source.BottomMostSkinExtrusionMultPOver;
            target.BottomMostSkinEWCoeff = SkinEwCoeffOrDefault(source.BottomMostSkinEWCoeff);
            target.BottomMostSkinEWCoeffOver = source.BottomMostSkinEWCoeffOver;
            target.BottomMostSkinEWMM = EWMMOrDefault(source.BottomMostSkinEWMM, 0.4);
            target.BottomMostSkinEWMMOver = source.BottomMostSkinEWMMOver;
            target.BottomMostSkinSpeed = SkinSpeedOrDefault(source.BottomMostSkinSpeed);
            target.BottomMostSkinSpeedOver = source.BottomMostSkinSpeedOver;
            target.BottomMostSkinInfillAngle = SkinAngleZeroDefault(source.BottomMostSkinInfillAngle);
            target.BottomMostSkinInfillAngleOver = source.BottomMostSkinInfillAngleOver;
            target.BottomMostSkinInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.BottomMostSkinInfillExtendIntoPerimeterRatio);
            target.BottomMostSkinInfillExtendIntoPerimeterRatioOver = source.BottomMostSkinInfillExtendIntoPerimeterRatioOver;

            // These bottom intermediate values are provisional. If the DTO's intermediate
            // extrusion multiplier is exactly 0, the legacy fallback at the end of this method
            // replaces most of them with the bottom skin values.
            target.BottomIntermediateSkinInfillPattern = source.BottomIntermediateSkinInfillPattern;
            target.BottomIntermediateSkinInfillPatternOver = source.BottomIntermediateSkinInfillPatternOver;
            // The fallback turns 0 into 1.0 here, which is why the legacy check reads the
            // multiplier from the DTO and not from the entity.
            target.BottomIntermediateSkinExtrusionMultP = SkinExtrusionMultPOrDefault(source.BottomIntermediateSkinExtrusionMultP);
            target.BottomIntermediateSkinExtrusionMultPOver = source.BottomIntermediateSkinExtrusionMultPOver;
            target.BottomIntermediateSkinEWCoeff = SkinEwCoeffOrDefault(source.BottomIntermediateSkinEWCoeff);
            target.BottomIntermediateSkinEWCoeffOver = source.BottomIntermediateSkinEWCoeffOver;
            target.BottomIntermediateSkinEWMM = EWMMOrDefault(source.BottomIntermediateSkinEWMM, 0.4);
            target.BottomIntermediateSkinEWMMOver = source.BottomIntermediateSkinEWMMOver;
            target.BottomIntermediateSkinSpeed = SkinSpeedOrDefault(source.BottomIntermediateSkinSpeed);
            target.BottomIntermediateSkinSpeedOver = source.BottomIntermediateSkinSpeedOver;
            target.BottomIntermediateSkinInfillAngle = SkinAngleZeroDefault(source.BottomIntermediateSkinInfillAngle);
            target.BottomIntermediateSkinInfillAngleOver = source.BottomIntermediateSkinInfillAngleOver;
            target.BottomIntermediateSkinInfillAngleStep = AngleStepOrDefault(source.BottomIntermediateSkinInfillAngleStep);
            target.BottomIntermediateSkinInfillAngleStepOver = source.BottomIntermediateSkinInfillAngleStepOver;
            target.BottomIntermediateSkinInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.BottomIntermediateSkinInfillExtendIntoPerimeterRatio);
            target.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = source.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver;

            // Bridge follows the bottom-most skin rules, with Over values raw.
            target.BridgeInfillPattern = source.BridgeInfillPattern;
            target.BridgeInfillPatternOver = source.BridgeInfillPatternOver;
            target.BridgeExtrusionMultP = SkinExtrusionMultPOrDefault(source.BridgeExtrusionMultP);
            target.BridgeExtrusionMultPOver = source.BridgeExtrusionMultPOver;
            target.BridgeEWCoeff = SkinEwCoeffOrDefault(source.BridgeEWCoeff);
            target.BridgeEWCoeffOver = source.BridgeEWCoeffOver;
            target.BridgeEWMM = EWMMOrDefault(source.BridgeEWMM, 0.4);
            target.BridgeEWMMOver = source.BridgeEWMMOver;
            target.BridgeSpeed = SkinSpeedOrDefault(source.BridgeSpeed);
            target.BridgeSpeedOver = source.BridgeSpeedOver;
            target.BridgeInfillAngle = SkinAngleZeroDefault(source.BridgeInfillAngle);
            target.BridgeInfillAngleOver = source.BridgeInfillAngleOver;
            target.BridgeInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.BridgeInfillExtendIntoPerimeterRatio);
            target.BridgeInfillExtendIntoPerimeterRatioOver = source.BridgeInfillExtendIntoPerimeterRatioOver;

            // Overhang pattern and Over are copied raw; the numeric bases take the usual skin
            // fallbacks.
            target.OverhangInfillPattern = source.OverhangInfillPattern;
            target.OverhangInfillPatternOver = source.OverhangInfillPatternOver;
            target.OverhangExtrusionMultP = SkinExtrusionMultPOrDefault(source.OverhangExtrusionMultP);
            target.OverhangExtrusionMultPOver = source.OverhangExtrusionMultPOver;
            target.OverhangEWCoeff = SkinEwCoeffOrDefault(source.OverhangEWCoeff);
            target.OverhangEWCoeffOver = source.OverhangEWCoeffOver;
            target.OverhangEWMM = EWMMOrDefault(source.OverhangEWMM, 0.4);
            target.OverhangEWMMOver = source.OverhangEWMMOver;
            target.OverhangSpeed = SkinSpeedOrDefault(source.OverhangSpeed);
            target.OverhangSpeedOver = source.OverhangSpeedOver;

            // Raw copies, as in the other direction.
            target.Percent10OverhangSpeed = source.Percent10OverhangSpeed;
            target.Percent10OverhangSpeedOver = source.Percent10OverhangSpeedOver;
            target.Percent25OverhangSpeed = source.Percent25OverhangSpeed;
            target.Percent25OverhangSpeedOver = source.Percent25OverhangSpeedOver;
            target.Percent50OverhangSpeed = source.Percent50OverhangSpeed;
            target.Percent50OverhangSpeedOver = source.Percent50OverhangSpeedOver;
            target.Percent75OverhangSpeed = source.Percent75OverhangSpeed;
            target.Percent75OverhangSpeedOver = source.Percent75OverhangSpeedOver;
            target.Percent100OverhangSpeed = source.Percent100OverhangSpeed;
            target.Percent100OverhangSpeedOver = source.Percent100OverhangSpeedOver;

            target.EnableSlowDownAtOverhang = source.EnableSlowDownAtOverhang;
            target.EnableSlowDownAtOverhangOver = source.EnableSlowDownAtOverhangOver;
            target.EnableSlowDownAtPredictedWallCurl = source.EnableSlowDownAtPredictedWallCurl;
            target.EnableSlowDownAtPredictedWallCurlOver = source.EnableSlowDownAtPredictedWallCurlOver;
            target.EnableWallSpeedSmoothing = source.EnableWallSpeedSmoothing;
            target.EnableWallSpeedSmoothingOver = source.EnableWallSpeedSmoothingOver;
            target.WallSpeedSmoothingCoefficient = source.WallSpeedSmoothingCoefficient;
            target.WallSpeedSmoothingCoefficientOver = source.WallSpeedSmoothingCoefficientOver;

            target.EnableSlowDownAtShortPrintTimeLayer = source.EnableSlowDownAtShortPrintTimeLayer;
            target.EnableSlowDownAtShortPrintTimeLayerOver = source.EnableSlowDownAtShortPrintTimeLayerOver;
            target.MinPrintSpeedForSlowDownAtShortPrintTimeLayer = source.MinPrintSpeedForSlowDownAtShortPrintTimeLayer;
            target.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = source.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver;

            target.EnableHeightSlowdown = source.EnableHeightSlowdown;
            target.EnableHeightSlowdownOver = source.EnableHeightSlowdownOver;
            target.SlowdownStartHeight = source.SlowdownStartHeight;
            target.SlowdownStartHeightOver = source.SlowdownStartHeightOver;
            target.WipeSpeedPercent = source.WipeSpeedPercent;
            target.WipeSpeedPercentOver = source.WipeSpeedPercentOver;
            target.UseCurrentPrintSpeedForWipe = source.UseCurrentPrintSpeedForWipe;
            target.UseCurrentPrintSpeedForWipeOver = source.UseCurrentPrintSpeedForWipeOver;
            target.SlowdownStartSpeed = source.SlowdownStartSpeed;
            target.SlowdownStartSpeedOver = source.SlowdownStartSpeedOver;
            target.SlowdownEndHeight = source.SlowdownEndHeight;
            target.SlowdownEndHeightOver = source.SlowdownEndHeightOver;
            target.SlowdownEndSpeed = source.SlowdownEndSpeed;
            target.SlowdownEndSpeedOver = source.SlowdownEndSpeedOver;

            // Same angle and ratio clamps as the other skins.
            target.OverhangInfillAngle = SkinAngleZeroDefault(source.OverhangInfillAngle);
            target.OverhangInfillAngleOver = source.OverhangInfillAngleOver;
            target.OverhangInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.OverhangInfillExtendIntoPerimeterRatio);
            target.OverhangInfillExtendIntoPerimeterRatioOver = source.OverhangInfillExtendIntoPerimeterRatioOver;

            // From here on, each Over falls back to the base value set just before it when the
            // DTO's Over is null. Example: a DTO with ReplaceFiberPlasticSolidSpeed 0 and a null
            // Over gives a base of 50 and an Over of 50, while a DTO Over of 30 is kept.
            target.ReplaceFiberPlasticSolidInfillPattern = source.ReplaceFiberPlasticSolidInfillPattern;
            target.ReplaceFiberPlasticSolidInfillPatternOver =
                source.ReplaceFiberPlasticSolidInfillPatternOver ?? target.ReplaceFiberPlasticSolidInfillPattern;
            target.ReplaceFiberPlasticSolidExtrusionMultP = SkinExtrusionMultPOrDefault(source.ReplaceFiberPlasticSolidExtrusionMultP);
            target.ReplaceFiberPlasticSolidExtrusionMultPOver =
                source.ReplaceFiberPlasticSolidExtrusionMultPOver ?? target.ReplaceFiberPlasticSolidExtrusionMultP;
            // This is the only group that uses ReplaceFiberPlasticSolidEwCoeffOrDefault, so a zero
            // coefficient becomes 1.0 rather than the 1.2 the other skins get, and a null Over
            // then takes that 1.0.
            target.ReplaceFiberPlasticSolidEWCoeff = ReplaceFiberPlasticSolidEwCoeffOrDefault(source.ReplaceFiberPlasticSolidEWCoeff);
            target.ReplaceFiberPlasticSolidEWCoeffOver = source.ReplaceFiberPlasticSolidEWCoeffOver ?? target.ReplaceFiberPlasticSolidEWCoeff;
            // A null width Over takes the normalized base, so a DTO width of 0 gives 0.4 for both.
            target.ReplaceFiberPlasticSolidEWMM = EWMMOrDefault(source.ReplaceFiberPlasticSolidEWMM, 0.4);
            target.ReplaceFiberPlasticSolidEWMMOver = source.ReplaceFiberPlasticSolidEWMMOver ?? target.ReplaceFiberPlasticSolidEWMM;
            target.ReplaceFiberPlasticSolidSpeed = SkinSpeedOrDefault(source.ReplaceFiberPlasticSolidSpeed);
            target.ReplaceFiberPlasticSolidSpeedOver = source.ReplaceFiberPlasticSolidSpeedOver ?? target.ReplaceFiberPlasticSolidSpeed;
            // A null angle Over takes the clamped base, so a DTO angle of 400 with no Over gives
            // 360 for both.
            target.ReplaceFiberPlasticSolidInfillAngle = SkinAngleZeroDefault(source.ReplaceFiberPlasticSolidInfillAngle);
            target.ReplaceFiberPlasticSolidInfillAngleOver = source.ReplaceFiberPlasticSolidInfillAngleOver ?? target.ReplaceFiberPlasticSolidInfillAngle;
            // A zero step with a null Over gives 45.0 for both base and Over.
            target.ReplaceFiberPlasticSolidInfillAngleStep = AngleStepOrDefault(source.ReplaceFiberPlasticSolidInfillAngleStep);
            target.ReplaceFiberPlasticSolidInfillAngleStepOver = source.ReplaceFiberPlasticSolidInfillAngleStepOver ?? target.ReplaceFiberPlasticSolidInfillAngleStep;
            target.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio);
            target.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = source.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver
                ?? target.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio;

            // Two flags copied as they stand.
            target.TopUseMicroInfill = source.TopUseMicroInfill;
            target.PutFiberSeamOnLongestEdgeEnd = source.PutFiberSeamOnLongestEdgeEnd;

            // The gap-fill copy writes only gap-fill and wall-generator fields, none of which the
            // legacy fallback touches.
            CopyGapFillFields(source, target);
            // Must stay after the bottom intermediate assignments above, since it overwrites them
            // when the DTO has no intermediate multiplier; placed earlier, its values would be
            // replaced again by those assignments.
            ApplyLegacyBottomSkinToBottomIntermediateIfMissing(source, target);
        }

        /// <summary>
        /// Copies gap-fill and wall-generator settings one to one with no fallback or clamp, so a 0
        /// or a null in the source arrives unchanged.
        /// </summary>
        private static void CopyGapFillFields(Profile source, ProfileDTO target)
        {
            target.GapFillEnabled = source.GapFillEnabled;
            target.GapFillEnabledOver = source.GapFillEnabledOver;
            target.GapFillFlowRatio = source.GapFillFlowRatio;
            target.GapFillFlowRatioOver = source.GapFillFlowRatioOver;
            target.GapFillWidthTransitionTolerance = source.GapFillWidthTransitionTolerance;
            target.GapFillWidthTransitionToleranceOver = source.GapFillWidthTransitionToleranceOver;
            target.GapFillMinLength = source.GapFillMinLength;
            target.GapFillMinLengthOver = source.GapFillMinLengthOver;
            target.GapFillSpeed = source.GapFillSpeed;
            target.GapFillSpeedOver = source.GapFillSpeedOver;
            target.WallTransitioningThresholdAngle = source.WallTransitioningThresholdAngle;
            target.WallTransitioningThresholdAngleOver = source.WallTransitioningThresholdAngleOver;
            target.WallTransitioningFilterMargin = source.WallTransitioningFilterMargin;
            target.WallTransitioningFilterMarginOver = source.WallTransitioningFilterMarginOver;
            target.WallTransitionLength = source.WallTransitionLength;
            target.WallTransitionLengthOver = source.WallTransitionLengthOver;
            target.WallDistributionCount = source.WallDistributionCount;
            target.WallDistributionCountOver = source.WallDistributionCountOver;
            target.MinimumWallWidth = source.MinimumWallWidth;
            target.MinimumWallWidthOver = source.MinimumWallWidthOver;
            target.MinimumFeatureSize = source.MinimumFeatureSize;
            target.MinimumFeatureSizeOver = source.MinimumFeatureSizeOver;
            target.UseClassicWallGenerator = source.UseClassicWallGenerator;
            target.UseClassicWallGeneratorOver = source.UseClassicWallGeneratorOver;
        }

        /// <summary>
        /// Reverse of the method above, also one to one. The two must list the same fields, or a
        /// field missing from one is dropped on a round trip.
        /// </summary>
        private static void CopyGapFillFields(ProfileDTO source, Profile target)
        {
            target.GapFillEnabled = source.GapFillEnabled;
            target.GapFillEnabledOver = source.GapFillEnabledOver;
            target.GapFillFlowRatio = source.GapFillFlowRatio;
            target.GapFillFlowRatioOver = source.GapFillFlowRatioOver;
            target.GapFillWidthTransitionTolerance = source.GapFillWidthTransitionTolerance;
            target.GapFillWidthTransitionToleranceOver = source.GapFillWidthTransitionToleranceOver;
            target.GapFillMinLength = source.GapFillMinLength;
            target.GapFillMinLengthOver = source.GapFillMinLengthOver;
            target.GapFillSpeed = source.GapFillSpeed;
            target.GapFillSpeedOver = source.GapFillSpeedOver;
            target.WallTransitioningThresholdAngle = source.WallTransitioningThresholdAngle;
            target.WallTransitioningThresholdAngleOver = source.WallTransitioningThresholdAngleOver;
            target.WallTransitioningFilterMargin = source.WallTransitioningFilterMargin;
            target.WallTransitioningFilterMarginOver = source.WallTransitioningFilterMarginOver;
            target.WallTransitionLength = source.WallTransitionLength;
            target.WallTransitionLengthOver = source.WallTransitionLengthOver;
            target.WallDistributionCount = source.WallDistributionCount;
            target.WallDistributionCountOver = source.WallDistributionCountOver;
            target.MinimumWallWidth = source.MinimumWallWidth;
            target.MinimumWallWidthOver = source.MinimumWallWidthOver;
            target.MinimumFeatureSize = source.MinimumFeatureSize;
            target.MinimumFeatureSizeOver = source.MinimumFeatureSizeOver;
            target.UseClassicWallGenerator = source.UseClassicWallGenerator;
            target.UseClassicWallGeneratorOver = source.UseClassicWallGeneratorOver;
        }

        /// <summary>
        /// Treats a DTO whose bottom intermediate extrusion multiplier is exactly 0 as having no
        /// bottom intermediate settings, and fills that group in the entity from the DTO's bottom
        /// skin settings using the same helpers. Two Over fields are not touched here, the width
        /// Over and the angle-step Over, so they keep what the earlier copy took from the DTO's own
        /// intermediate group. Example: an intermediate multiplier of 0, a bottom skin multiplier
        /// of 0.95 and a speed of 40 give the entity an intermediate multiplier of 0.95 and a speed
        /// of 40.
        /// </summary>
        private static void ApplyLegacyBottomSkinToBottomIntermediateIfMissing(ProfileDTO source, Profile target)
        {
            // Reads the raw DTO value, because the entity's copy was already turned from 0 into
            // 1.0 and testing it would never trigger. Any non-zero value, negative included,
            // counts as set and skips the fallback.
            if (source.BottomIntermediateSkinExtrusionMultP != 0)
            {
                return;
            }

            // The pattern and its Over come from the bottom skin as they stand.
            target.BottomIntermediateSkinInfillPattern = source.BottomSkinInfillPattern;
            target.BottomIntermediateSkinInfillPatternOver = source.BottomSkinInfillPatternOver;
            target.BottomIntermediateSkinExtrusionMultP = SkinExtrusionMultPOrDefault(source.BottomSkinExtrusionMultP);
            target.BottomIntermediateSkinExtrusionMultPOver = source.BottomSkinExtrusionMultPOver;
            target.BottomIntermediateSkinEWCoeff = SkinEwCoeffOrDefault(source.BottomSkinEWCoeff);
            target.BottomIntermediateSkinEWCoeffOver = source.BottomSkinEWCoeffOver;
            // Only the base width is taken from the bottom skin; BottomIntermediateSkinEWMMOver
            // keeps the value set earlier.
            target.BottomIntermediateSkinEWMM = EWMMOrDefault(source.BottomSkinEWMM, 0.4);
            target.BottomIntermediateSkinSpeed = SkinSpeedOrDefault(source.BottomSkinSpeed);
            target.BottomIntermediateSkinSpeedOver = source.BottomSkinSpeedOver;
            target.BottomIntermediateSkinInfillAngle = SkinAngleZeroDefault(source.BottomSkinInfillAngle);
            target.BottomIntermediateSkinInfillAngleOver = source.BottomSkinInfillAngleOver;
            // The same applies to the step: the base comes from the bottom skin and the Over is
            // left untouched.
            target.BottomIntermediateSkinInfillAngleStep = AngleStepOrDefault(source.BottomSkinInfillAngleStep);
            target.BottomIntermediateSkinInfillExtendIntoPerimeterRatio = SkinInfillExtensionOrDefault(source.BottomSkinInfillExtendIntoPerimeterRatio);
            target.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = source.BottomSkinInfillExtendIntoPerimeterRatioOver;
        }

        /// <summary>
        /// Keeps exactly 0 as 0 for support widths and sends everything else through EWMMOrDefault.
        /// Examples: 0 stays 0, 0.6 stays 0.6, 3.0 becomes 2.0, and NaN becomes 0.4 because NaN
        /// does not equal 0.0.
        /// </summary>
        private static double SupportEWMMOrDefault(double value)
        {
            return value == 0.0 ? 0.0 : EWMMOrDefault(value, 0.4);
        }

        /// <summary>
        /// Normalizes a width-like value to 0.01..2.0, with 0, NaN and infinity meaning unset.
        /// Negative values fall under the lower bound, so -0.3 becomes 0.01.
        /// </summary>
        private static double EWMMOrDefault(double value, double defaultValue)
        {
            // NaN is tested first because it fails every comparison and would otherwise slip past
            // both clamps and be returned. Positive infinity is caught here too, so it gives the
            // fallback rather than 2.0.
            if (double.IsNaN(value) || double.IsInfinity(value) || value == 0.0)
            {
                return defaultValue;
            }

            // Lower bound: 0.005 becomes 0.01.
            if (value < 0.01)
            {
                return 0.01;
            }

            // Upper bound: 2.5 becomes 2.0.
            if (value > 2.0)
            {
                return 2.0;
            }

            return value;
        }

        /// <summary>
        /// Only an exact 0.0 is replaced by 1.0. Negative values and NaN pass through unchanged,
        /// since NaN != 0.0 is true.
        /// </summary>
        private static double SkinExtrusionMultPOrDefault(double v) => v != 0.0 ? v : 1.0;

        /// <summary>
        /// An exact 0.0 becomes 1.2 for skin EW coefficients; every other value, NaN included, is
        /// kept.
        /// </summary>
        private static double SkinEwCoeffOrDefault(double v) => v != 0.0 ? v : 1.2;

        /// <summary>
        /// Same rule with a fallback of 1.0; used only for the replace-fiber solid EW coefficient
        /// in the DTO-to-entity copy.
        /// </summary>
        private static double ReplaceFiberPlasticSolidEwCoeffOrDefault(double v) => v != 0.0 ? v : 1.0;

        /// <summary>
        /// Integer speed: 0 becomes 50, and any other value, including negatives, is kept.
        /// </summary>
        private static int SkinSpeedOrDefault(int v) => v != 0 ? v : 50;

        /// <summary>
        /// Here 0 degrees counts as unset and becomes 45.0. No clamp is applied, so 400 stays 400,
        /// unlike SkinAngleZeroDefault below, which keeps 0 and clamps.
        /// </summary>
        private static double SkinInfillAngleOrDefault(double v) => v != 0.0 ? v : 45.0;

        /// <summary>
        /// Micro infill multiplier: 0 becomes 1.0.
        /// </summary>
        private static double MicroInfillExtrusionMultPOrDefault(double v) => v != 0.0 ? v : 1.0;

        /// <summary>
        /// Micro infill speed: 0 becomes 100.
        /// </summary>
        private static int MicroInfillSpeedOrDefault(int v) => v != 0 ? v : 100;

        /// <summary>
        /// Micro infill width: 0, NaN and infinity become 0.4, and other values are then held in
        /// 0.1..0.8.
        /// </summary>
        private static double MicroInfillEWMMOrDefault(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value) || value == 0.0)
            {
                return 0.4;
            }

            // 0.05 becomes 0.1.
            if (value < 0.1)
            {
                return 0.1;
            }

            // 1.0 becomes 0.8.
            if (value > 0.8)
            {
                return 0.8;
            }

            return value;
        }

        /// <summary>
        /// Unlike the other angle helper, 0 is a valid result here and stays 0. NaN and infinity
        /// become 0, and other values are held in 0..360. Example: -15 becomes 0, 370 becomes 360,
        /// and 90 stays 90.
        /// </summary>
        private static double SkinAngleZeroDefault(double v)
        {
            // Tested before the clamps because NaN fails both comparisons and would be returned as
            // is. Positive infinity also lands here, giving 0 rather than 360.
            if (double.IsNaN(v) || double.IsInfinity(v))
            {
                return 0.0;
            }

            if (v < 0.0)
            {
                return 0.0;
            }

            if (v > 360.0)
            {
                return 360.0;
            }

            return v;
        }

        /// <summary>
        /// A zero, NaN or infinite step becomes 45.0; otherwise steps are held in -360..360, so -90
        /// stays -90 and 500 becomes 360.
        /// </summary>
        private static double AngleStepOrDefault(double v)
        {
            // A step of 0 becomes 45.0 even though 0 lies inside the allowed range; NaN is caught
            // here for the same reason as in the other helpers.
            if (double.IsNaN(v) || double.IsInfinity(v) || v == 0.0)
            {
                return 45.0;
            }

            if (v < -360.0)
            {
                return -360.0;
            }

            if (v > 360.0)
            {
                return 360.0;
            }

            return v;
        }

        /// <summary>
        /// The extension ratio is held in -1..1, with NaN and infinity becoming 0. Zero is kept, as
        /// are negatives down to -1. Example: -1.4 becomes -1.0, and 0.25 stays 0.25.
        /// </summary>
        private static double SkinInfillExtensionOrDefault(double v)
        {
            // NaN and both infinities give 0, not a bound, so positive infinity does not become
            // 1.0.
            if (double.IsNaN(v) || double.IsInfinity(v))
            {
                return 0.0;
            }

            if (v < -1.0)
            {
                return -1.0;
            }

            if (v > 1.0)
            {
                return 1.0;
            }

            return v;
        }
    }
}
