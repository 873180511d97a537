using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;

#pragma warning disable CS8618
#pragma warning disable CA1002  // ListΏƂ܂ȂƂ炵iFitAndBuildŕKvjǵ

namespace Aura.Models.Entities
{
    /// <summary>
    /// vt@C
    /// </summary>
    public partial class Profile : ISetting
    {
        /// <summary>
        /// vt@C̃IJɊg邩ǂ
        /// </summary>
        public virtual bool ProfileEnable
        {
            get;
            set;
        } = true;

        /// <summary>
        /// Version 0.99.7[ Only ProfileModel
        /// </summary>
        public virtual LayersAndFanSpeedsModel[] LayersAndFanSpeedsArray
        {
            // The default is an empty array rather than null, so readers can enumerate it without
            // a null check.
            get;
            set;
        } = Array.Empty<LayersAndFanSpeedsModel>();

        /// <summary>
        /// u
        /// </summary>
        public virtual double BrimEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// CtJ̊xGbW
        /// </summary>
        public virtual double InfillFCellularEWMM
        {
            get;
            set;
        } = 0.68;
        /// <summary>
        /// CtJCۂ̏xGbW
        /// </summary>
        public virtual double InfillPCellularEWMM
        {
            get;
            set;
        } = 0.4;

        /// <summary>
        /// CtJCۂ̑d "1"Ŗ̂܂܁B"2" ~}`C Versi0.99.7[
        /// </summary>
        [NotMapped]
        public virtual int InfillPCellularMultiLineCount
        {
            // This is [NotMapped], like every property marked that way here. It is not stored by
            // the mapping layer, so after a load it holds its initializer value, 1, not what was
            // last set.
            get;
            set;
        } = 1;
        /// <summary>
        /// CtJCۂ̑d ANJ Versi0.99.7[
        /// </summary>
        [NotMapped]
        public virtual double InfillPCellularAnchorLengthMM
        {
            get;
            set;
        } = 2;
        /// <summary>
        /// CtJCۂ̑d ANJ Versi0.99.7[
        /// </summary>
        [NotMapped]
        public virtual double InfillPCellularAnchorMaximumLengthMM
        {
            get;
            set;
        } = 20;
        /// <summary>
        /// CtJW̃p[݂1 Versi0.99.8[ orca-klipper-gridi0.59.3ĵ݁B݃f[^̃Gf[^̂ߓKؕK
        /// </summary>
        public virtual double InfillPLateralGridAngle1Degree
        {
            get;
            set; 
        } = -45d;
        /// <summary>
        /// CtJW̃p[݂2 Versi0.99.8[ orca-klipper-gridi0.59.3ĵ݁B݃f[^̃Gf[^̂ߓKؕK
        /// </summary>
        public virtual double InfillPLateralGridAngle2Degree
        {
            get;
            set; 
        } = 45d;
        /// <summary>
        /// CtJęp[ Versi0.99.8[
        /// </summary>
        public virtual double InfillPLateralTrianglesSideAngleDegree
        {
            get;
            set;
        } = 30;
        /// <summary> Versi0.99.8[ orca-bambukg[ΉCt </summary>
        public virtual double InfillPLateralHoneycombOverhangAngleDegree
        {
            get;
            set;
        } = 60;
        /// <summary>CtJVpVΉ </summary>
        public virtual double InfillPOctahedralCellsSideAngleDegree
        {
            get;
            // The value is used exactly as written. Rounding it changes the default geometry.
            set;
        } = 35.26438968;
        /// <summary>CtJVpVΉ</summary>
        public virtual double InfillPOctahedralCellsMinLayerOverlapPercent 
        {
            get;
            set;
        } = 60;
        /// <summary>CtJǗpViR^3τj</summary>
        public virtual double InfillPCuboidalCellsHeightRatio
        {
            get;
            set;
        } = 1;
        /// <summary>
        /// Ԃ̕§΁iꃉCjr [0.1.04 : IC ID 24]
        /// </summary>
        public virtual double Inset0EWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// vXe bN̕ǂ̏xGbW
        /// </summary>
        public virtual double PlasticFLEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// TİEG
        /// </summary>
        public virtual double SupportInterfaceEWMM
        {
            get;
            set;
        } = 0.4;

        /// <summary> x guvnviVZ Versi0.99.7[ </summary>
        [NotMapped]
        public virtual bool EnableSlowDownAtShortPrintTimeLayer
        {
            get;
            set;
        } = true;
        /// <summary> x guvnviVZAŒxɉĂ</summary>
        [NotMapped]
        public virtual double MinPrintSpeedForSlowDownAtShortPrintTimeLayer
        {
            get;
            set;
        } = 10;

        /// <summary>
        /// Versi0.99.2ۂ̏xGbW They would SO9p
        /// </summary>
        public virtual double InsetXPEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// Versi0.99.3w̗e xꎞԎwi1.15j Versi0.99.7[
        /// </summary>
        public virtual double FiberFLExtrusionMultP
        {
            get;
            set; 
        } = 1.0D;
        /// <summary>
        /// web xGbW Versi0.99.3wA0.68{
        /// </summary>
        public virtual double FiberFLEWMM
        {
            get;
            set;
        } = 0.68;
        /// <summary>
        /// web UT Versi0.99.3w@ŏĂȂ
        /// </summary>
        public virtual double FiberFLThicknessMM
        {
            get;
            set;
        } = 0.2;
        /// <summary>
        /// web xW Versi0.99.3w@ŏĂȂ
        /// </summary>
        public virtual double FiberFLSpeedCoeff
        {
            get;
            set;
        } = 1.0;
        /// <summary>
        /// Sb`̕ǂ̏xGbW
        /// </summary>
        public virtual double InsetXFEWMM
        {
            get;
            set;
        } = 0.68;
        /// <summary>
        /// vXe oCĝɗp鑝ƊIȃpR[GbW (CtJCۂ̏xGbW)
        /// </summary>
        public virtual double InfillPSolidEWMM
        {
            get;
            set;
        } = 0.4;

        /// <summary>
        /// ŏ̊G
        /// </summary>
        public virtual double TopMostSkinEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// ̊G
        /// </summary>
        public virtual double TopIntermediateSkinEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// ̊󓡂p xpx
        /// </summary>
        public virtual double TopIntermediateSkinInfillAngleStep
        {
            get;
            set;
        } = 45;
        /// <summary>
        /// ̊G
        /// </summary>
        public virtual double BottomSkinEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// ̊󓡂p xpx
        /// </summary>
        public virtual double BottomSkinInfillAngleStep
        {
            get;
            set;
        } = 45;

        /// <summary>
        /// ŏ̊󓡂Ƃ̊oߔΏۂƂ鏬̃ɂ EWMMƂ̔ƂŔ
        /// [Version 0.99.3wAORCAG~APerimeterExtrusionWidtĥ݌ΏۂɁBf[^ύXB
        /// </summary>
        public virtual double InfillPMicroEWMM
        {
            get; 
            set;
        } = 0.4;

        /// <summary>
        /// MICRO_GAP_FILLIR[Versi0.99.7[
        /// </summary>
        public virtual bool GapFillEnabled
        {
            get;
            set;
        } = true;
        /// <summary>
        /// MICRO_GAP_FILLe[g Versi0.99.7[
        /// </summary>
        public virtual double GapFillFlowRatio
        {
            get;
            set;
        } = 1;
        /// <summary>
        /// MICRO_GAP_FILLyԂU Versi0.99.7[
        /// </summary>
        public virtual double GapFillWidthTransitionTolerance
        {
            get;
            set;
        } = 0.05;
        /// <summary>
        /// MICRO_GAP_FILLxx远 Versi0.99.7[
        /// </summary>
        public virtual int GapFillSpeed
        {
            get;
            set;
        } = 30;

        /// <summary>
        /// [Version 0.99.0 22474SZbgoouebNXCbĂ邩ǂB
        /// a ؂ɍŏɈʂ̂ȂȂ肷Əʂ̐lꂪƂǂĂ邩𒲂ׂB₢ǂȂꍇ͌œł܂B
        /// dȂłΓނȂB
        /// x [ł{Offset_Extrusion_XY_PerimeterӎIȃp[ݒł qlh >>> OrcaҏWy>从̑:ڏׂ݂ gꍇɗǍE
        /// </summary>
        public virtual double WallTransitioningThresholdAngle
        {
            get;
            set;
        } = 10;
        /// <summary>
        /// [Version 0.99.0 w
        /// </summary>
        public virtual double WallTransitioningFilterMargin
        {
            get;
            set;
        } = 0.25;
        /// <summary>
        /// {Offset_Extrusion_XY_PerimeterӎIȃp[ݒł zԂg
        /// </summary>
        public virtual double WallTransitionLength
        {
            get;
            set;
        } = 1;
        /// <summary>
        /// Ôɍœdz鐔 OrcȍL Wall_distribution_count Versi0.99.1[
        /// </summary>
        public virtual int WallDistributionCount
        {
            get;
            set;
        } = 1;
        /// <summary>
        /// Ŏʂ̃XbgBɐ݌vĂ nbVɂȂǂŖ{PɂĂ Versi0.99.3[
        /// </summary>
        public virtual double MinimumWallWidth
        {
            get;
            set;
        } = 0.85;

        /// <summary> Version 0.99.1[ </summary>
        public virtual double MinimumFeatureSize
        {
            get;
            set;
        } = 0.25;
        /// <summary> octolapse Version 0.99.5[ </summary>
        public virtual bool UseClassicWallGenerator
        {
            get;
            set;
        } = true;

        /// <summary> vXe̔gݒ ̏iяԂ̃IvVɂĂ̓vXe̔gݒ </summary>
        public IEnumerable<ProfileMaterial> ProfileMaterials
        {
            // This has no initializer, and the CS8618 warning is suppressed, so it stays null
            // until it is assigned or loaded. Don't assume an empty sequence.
            get;
            set;
        }

        /// <summary>
        /// ŏ̔
        /// </summary>
        public virtual double BottomMostSkinEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// ̔
        /// </summary>
        public virtual double BottomIntermediateSkinEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// p xpx
        /// </summary>
        public virtual double BottomIntermediateSkinInfillAngleStep
        {
            get;
            set;
        } = 45;
        /// <summary>
        /// uBbW
        /// </summary>
        public virtual double BridgeEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// uBbW
        /// </summary>
        public virtual double OverhangEWMM
        {
            get;
            set;
        } = 0.4;

        /// <summary>
        /// x guvnviVZ
        /// </summary>
        [NotMapped]
        public virtual double SlowdownStartSpeed
        {
            get;
            set;
        } = 1000;
        /// <summary>
        /// x guvnviVZ
        /// </summary>
        [NotMapped]
        public virtual double SlowdownEndHeight
        {
            // SlowdownEndHeight and the two speeds around it are all [NotMapped]. They reset to
            // 1000, 400 and 1000 on every load.
            get;
            set;
        } = 400;
        /// <summary>
        /// x guvnviVZ
        /// </summary>
        [NotMapped]
        public virtual double SlowdownEndSpeed
        {
            get;
            set;
        } = 1000;        

        /// <summary>
        /// [0.1.0] webWvXe 
        /// </summary>
        public virtual double ReplaceFiberPlasticSolidEWMM
        {
            get;
            set;
        } = 0.4;
        /// <summary>
        /// [0.1.0]  Ăő̔񏉊G݂͑̐Ŕp鎖 60  90 0 45 = 0 90 (90 {ꂵȂ̂Ŏ̌l45)
        /// </summary>
        public virtual double ReplaceFiberPlasticSolidInfillAngleStep
        {
            get;
            set;
        } = 45;

        /// <summary>
        /// TւiSUPPORT_ENDւj
        /// </summary>
        public virtual double SupportEWMM
        {
            get; 
            set;
        } = 0.4;
        /// <summary> 0 normal(detect "normal"), 1 tree slim, 2 tree medium, 3 tree strong(auto), 4 tree hybrid support </summary>
        [NotMapped]
        public virtual int ClassicSupportMode
        {
            // The summary lists 0 to 4 as meaningful values. Nothing here rejects other integers,
            // so consumers must handle out-of-range values themselves.
            get;
            set;
        } = 3;
        /// <summary> ŏʁiʐ悤ɂ Versi0.99.3@0.07 -> 0.2 ֕ύX</summary>
        [NotMapped]
        public virtual double SupportObjectFirstLayerGap
        {
            get;
            set; 
        } = 0.2;
        /// <summary> Versi0.99.3ASupport_Brim_ߔj Versi0.99.4[</summary>
        public virtual double ClassicSupportBrimWidth
        {
            get;
            set;
        } = 2;
        /// <summary>
        /// TɎʌݓowPp^[̊Ԋu [0.1.04 <= InfillWidth*2]
        /// O³Đ̃ON
        /// </summary>
        public virtual double SupportBasePatternSpacing
        {
            get;
            set;
        } = 2.5;
        /// <summary>ɎʌݓowPp^[̊Ԋu [0.1.04 <= InfillWidth*2]</summary>
        public virtual double ClassicSupportBasePatternSpacing
        {
            get;
            set;
        } = 2.5;
        /// <summary>
        /// 3.11.0 tree support̖ږʕi +0.3 : 0.6 -> 0.9j v
        /// </summary>
        public virtual double TreeSupportTopInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary>
        /// 3.11.0 tree support̒ꕔʕi 0.5 -> 0.6j vāion 3.08.1 g9 vȂɎwiOontreea炾獑vj
        /// </summary>
        public virtual double TreeSupportBottomInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary> 3.11.0 Classic support̖ږʕi +0.3 : 0.6 -> 0.9j v</summary>
        public virtual double ClassicSupportTopInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary> 3.11.0 Classic support̒ꕔʕi 0.5 -> 0.6j v</summary>
        public virtual double ClassicSupportBottomInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary>
        /// ̕༓̊ [0.1.04̊]
        /// </summary>
        public virtual double ClassicSupportInterfaceFillAngle
        {
            get;
            set;
        } = 45;
        /// <summary>
        /// ̊ [0.1.04񏉊]
        /// </summary>
        public virtual double ClassicSupportInterfaceFillAngleStep
        {
            get;
            set;
        } = 90;
        /// <summary>
        /// TΏ̊px30x֕ύX
        /// </summary>
        public virtual int SupportThresholdAngleDegree
        {
            get;
            set;
        } = 30;
        /// <summary>
        /// 1.3.1 ɎʗplvɂꂽߗppɔʂĂpɂƂ̂ɂAƒvȏɑ̌׍sō̎ʂ𒼐ڂ悤ɂB plvȂ珤i㉺̃vZ𖳎Ď̎ʂ𐶐܂
        /// </summary>
        public virtual double ClassicSupportTopZDistance
        {
            get;
            set;
        } = 0.2;
        /// <summary>
        /// 1.3.1 ɎʗplvɂꂽߗppɔʂĂpɂƂ̂ɂAƒvȏɑ̌׍sō̎ʂ𒼐ڂ悤ɂB plvȂ珤i㉺̃vZ𖳎Ď̎ʂ𐶐܂
        /// </summary>
        public virtual double ClassicSupportBottomZDistance
        {
            get;
            set;
        } = 0.2;

        public virtual bool ClassicSupportUseIndependentLayerHeight
        {
            get;
            set; 
        } = true;
        /// <summary>
        /// 1.3.1@ɎʗplvɂꂽߗppɔʂĂpɂƂ̂ɂAƒvȏɑ̌׍sō̎ʂ𒼐ڂ悤ɂB plvȂ珤i㉺̃vZ𖳎Ď̎ʂ𐶐܂
        /// Optional parameter that overrides the layer height of an overhang
        /// </summary>
        public virtual double ClassicSupportMinLayerHeight
        {
            get;
            set; 
        } = 0.08;
        public virtual double ClassicSupportMaxLayerHeight
        {
            get;
            set; 
        } = 0.28;
        public virtual bool ClassicSupportRemoveSmallOverhang
        {
            get;
            set;
        } = true;
        /// <summary> Versi0.99.1c`ȏ[ 0 tree mode, 1 classic mode, 2 refine mode, 3 hybrid mode </summary>
        [NotMapped]
        public virtual int HybridSupportMode
        {
            // The summary lists 0 to 3 as meaningful values, and the setter does not enforce that
            // range.
            get;
            set;
        } = 3;
        /// <summary> Versi0.99.1c`ȏ[</summary>
        [NotMapped]
        public virtual int HybridSupportThresholdAngleDegree
        {
            get;
            set;
        } = 30;
        /// <summary> Versi0.99.1c`ȏ[</summary>
        [NotMapped]
        public virtual bool HybridSupportRemoveSmallOverhangs
        {
            get;
            set;
        } = true;
        /// <summary> 1.3.1 hybridɂȂvfB }`fB </summary>
        [NotMapped]
        public virtual double HybridSupportXYDistance
        {
            get;
            set;
        } = 0.4;
        /// <summary> 1.3.1 hybridɂȂvfB </summary>
        [NotMapped]
        public virtual double HybridSupportTopZDistance
        {
            get;
            set;
        } = 0.2;
        /// <summary> 1.3.1 hybridɂȂvfB </summary>
        [NotMapped]
        public virtual double HybridSupportBottomZDistance
        {
            get;
            set;
        } = 0.2;
        /// <summary>
        /// Versi0.99.5[ octolapse HYBHD Independent down layer height
        /// </summary>
        [NotMapped]
        public virtual bool HybridSupportUseIndependentLayerHeight
        {
            get;
            set;
        } = true;
        /// <summary>
        /// Versi0.99.5[ octolapse HYBHD Down Minimum Layer Height
        /// </summary>
        [NotMapped]
        public virtual double HybridSupportMinLayerHeight
        {
            get;
            set;
        } = 0.08;
        /// <summary>
        /// Versi0.99.5[ octolapse HYBHD Down Maximum Layer Height
        /// </summary>
        [NotMapped]
        public virtual double HybridSupportMaxLayerHeight
        {
            get;
            set;
        } = 0.28;
        /// <summary>
        /// Versi1.0.2[ octoapse HYBHD łʃTt@[Ɏg 
        /// </summary>
        [NotMapped]
        public virtual bool HybridSupportGenerateTopInterface
        {
            get;
            set;
        } = true;
        /// <summary>
        /// Versi1.0.2[ octoapse HYBHD łʃTt@[Ɏg
        /// </summary>
        [NotMapped]
        public virtual int HybridSupportTopInterfaceLayerCount
        {
            get;
            set;
        } = 2;

        /// <summary>
        /// Versi1.0.2[ octoapse HYBHD gʃTt@[Ɏg 
        /// </summary>
        [NotMapped]
        public virtual bool HybridSupportGenerateBottomInterface
        {
            get;
            set;
        } = true;
        /// <summary>
        /// Versi1.0.2[ octoapse HYBHD gʃTt@[Ɏg
        /// </summary>
        [NotMapped]
        public virtual int HybridSupportBottomInterfaceLayerCount
        {
            get;
            set;
        } = 2;
        /// <summary> TԂ 1.3.1c`ȏ[ [Version 0.99.4 <= 15]
        /// [Version 0.99.4] If it is this value or more, a trunk will be created, so you can specify the density and the number of walls. Tip dia pixel >
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportBranchDistance
        {
            get;
            set;
        } = 5;
        /// <summary> TĎa L [Since OrcaSlicer is 0.4 in standard and it is 0.4-0.8mm-EW], setting of 1 and 2 </summary> 
        [NotMapped]
        public virtual double HybridTreeSupportBranchDiameter
        {
            get;
            set;
        } = 2;
        /// <summary>
        /// V Sb`̕ Versi0.99.1c`ȏ[
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportBranchAngle
        {
            get;
            set;
        } = 45;
        /// <summary>
        /// W 1.3.1c`ȏ[ [Version 0.99.4 <* 5]
        /// [Version 0.99.4] 5 For each layer, the diameter of the branch increases by this amount. Normally 5
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportBranchDiameterAngle
        {
            get;
            set;
        } = 5;
        /// <summary> TԖ hybrÎ SUPPORT_FILL_RATE </summary>
        [NotMapped]
        public virtual int HybridTreeSupportBodyFillDensity
        {
            get;
            set;
        } = 15;
        /// <summary>
        /// hybrÊp
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportBodyFillAngle
        {
            get;
            set;
        } = 45;
        /// <summary>
        /// ʐ hybrÓώ񏉊Ĝp
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportBodyFillAngleStep
        {
            get;
            set;
        } = 90;

        /// <summary>
        /// hybrɗppTp^[̊Ԋu Versi0.99.3[]]
        /// </summary>
        [NotMapped]
        public virtual double HybridClassicSupportBasePatternSpacing
        {
            get;
            set;
        } = 2.5;
        /// <summary> hybrɗppTt@[̊pxx </summary>
        [NotMapped]
        public virtual double HybridTreeSupportInterfaceFillAngle
        {
            get;
            set;
        } = 45;
        /// <summary> hybrɗppTt@[̊pxx </summary>
        [NotMapped]
        public virtual double HybridTreeSupportInterfaceFillAngleStep
        {
            get;
            set;
        } = 90;
        /// <summary>
        /// hybrɗppTp^[̊Ԋu Versi0.99.3s[3.11.0 + 0.3 : 0.6 -> 0.9]]
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportTopInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary>
        /// hybrɗppTp^[̊Ԋu (3.11.0 + 0.0 : 0.5 -> 0.5); Versi0.99.3[]]
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportBottomInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary>
        /// hybrɗppClassicSupportp^[̊Ԋu ]c(Versi0.99.3s[3.11.0 + 0.3 : 0.6 -> 0.9]]
        /// </summary>
        [NotMapped]
        public virtual double HybridClassicSupportTopInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary>
        /// hybrɗppClassicSupportp^[̊Ԋu ]c(3.11.0 + 0.0 : 0.5 -> 0.5); Versi0.99.3[
        /// </summary>
        [NotMapped]
        public virtual double HybridClassicSupportBottomInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        /// <summary>
        /// V΍Or蕔Ȃꍇ͎ɂO𕂂 Versi0.99.5[ tree robust mode auto brim
        /// </summary>
        [NotMapped]
        public virtual bool HybridTreeSupportAutoBrim
        {
            get;
            set;
        } = true;
        /// <summary>
        /// Versi0.99.7[ octolapse HBYHD auto gtree supportj
        /// </summary>
        [NotMapped]
        public virtual double HybridTreeSupportBrimWidth
        {
            get;
            set;
        } = 3;
        /// <summary>
        /// Versi0.99.7[ octolapse HBYHD auto gclassic support
        /// </summary>
        [NotMapped]
        public virtual double HybridClassicSupportBrimWidth
        {
            get;
            set;
        } = 2;

        /// <summary> TԖ }`bVp̂ 3.13.0 °ٗp̂Ƃɍs </summary>
        [NotMapped]
        public virtual int OrganicTreeSupportBodyFillDensity
        {
            get;
            set;
        } = 15;
        /// <summary>
        /// Versi0.99.0 3.13.0 °ٗp̂ƂɈ̗p
        /// </summary>
        [NotMapped]
        public virtual double OrganicTreeSupportBodyFillAngle
        {
            get;
            set;
        } = 45;
        /// <summary>
        /// ʐ 1.3.1getHybridTreeSupportMainBodyInfillRotation݉@\ID̎IɓݒΉ
        /// </summary>
        [NotMapped]
        public virtual double OrganicTreeSupportBodyFillAngleStep
        {
            get;
            set;
        } = 90;
        /// <summary> 0 normal(detect "normal"), 1 tree slim, 2 tree medium, 3 tree strong(auto), 4 tree hybrid support </summary>
        [NotMapped]
        public virtual int OrganicTreeSupportMode
        {
            // This uses the same 0 to 4 listing as ClassicSupportMode. It is a separate value, and
            // changing one does not change the other.
            get;
            set;
        } = 3;
        /// <summary> V΍Or蕔Ȃꍇ͎ɂO𕂂 Versi0.99.5[ tree robust mode auto brim</summary>
        [NotMapped]
        public virtual bool OrganicTreeSupportAutoBrim
        {
            get;
            set;
        } = true;
        /// <summary>
        /// Versi0.99.5[ octolapse Auto gTreӎIԂɉpƊm]
        /// </summary>
        [NotMapped]
        public virtual double OrganicTreeSupportBrimWidth
        {
            get;
            set;
        } = 3;

        /// <summary>
        /// ̕༓̊ [0.1.01̊]
        /// </summary>
        public virtual double OrganicTreeSupportInterfaceFillAngle
        {
            get;
            set; 
        } = 45;
        /// <summary>
        /// This is a nullable companion of OrganicTreeSupportInterfaceFillAngle. As an optional
        /// per-value override, null leaves the base value in effect, and the same pairing holds for
        /// each "...Over" property below.
        /// </summary>
        public virtual double? OrganicTreeSupportInterfaceFillAngleOver
        {
            get;
            set;
        }
        /// <summary>
        /// ̊ [0.1.0񏉊] [OrcaޕwOޕ]
        /// </summary>
        public virtual double OrganicTreeSupportInterfaceFillAngleStep
        {
            get;
            set;
        } = 90;
        public virtual double? OrganicTreeSupportInterfaceFillAngleStepOver
        {
            get;
            set;
        }
        /// <summary> Branch Angle </summary>
        public virtual double OrganicTreeSupportBranchDiameterAngle
        {
            get;
            set;
        } = 5;
        public virtual double? OrganicTreeSupportBranchDiameterAngleOver
        {
            get;
            set;
        }
        /// <summary>
        /// This has no initializer, so a new profile starts with 0 walls. Unlike its neighbours, it
        /// gets no nonzero default.
        /// </summary>
        public virtual int OrganicTreeSupportWallCount
        {
            get;
            set;
        }
        public virtual int? OrganicTreeSupportWallCountOver
        {
            get;
            set;
        }
        /// <summary> XÔ̋ [no 1.3.1]</summary>
        public virtual double OrganicTreeSupportXYDistance
        {
            get;
            set;
        } = 0.4;
        public virtual double? OrganicTreeSupportXYDistanceOver
        {
            get;
            set;
        }
        /// <summary> 1.3.1 j </summary>
        public virtual double OrganicTreeSupportTopZDistance
        {
            get;
            set;
        } = 0.2;
        public virtual double? OrganicTreeSupportTopZDistanceOver
        {
            get;
            set;
        }
        /// <summary> 1.3.1 j </summary>
        public virtual double OrganicTreeSupportBottomZDistance
        {
            get;
            set;
        } = 0.2;
        public virtual double? OrganicTreeSupportBottomZDistanceOver
        {
            get;
            set;
        }
        /// <summary>
        /// ̊ԊuŊGݒł 0.1.3@̊Ԋu
        /// </summary>
        public virtual double OrganicTreeSupportTopInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        public virtual double? OrganicTreeSupportTopInterfaceSpacingOver
        {
            get;
            set;
        }
        /// <summary>
        /// ̊ԊuŊGݒł̂}dl 0.1.3œKȎS
        /// </summary>
        public virtual double OrganicTreeSupportBottomInterfaceSpacing
        {
            get;
            set;
        } = 0.5;
        public virtual double? OrganicTreeSupportBottomInterfaceSpacingOver
        {
            get;
            set;
        }
        /// <summary>̊G ([0.1.03D280.99.1y])A=TRUE [:first_layer&& fistlayerInterfaceSpacing=orcaTopInterfaceLayers</summary>
        public virtual int OrganicTreeSupportTopInterfaceLayerCount
        {
            get;
            set;
        } = 2;
        public virtual int? OrganicTreeSupportTopInterfaceLayerCountOver
        {
            get;
            set;
        }
        /// <summary>̊G ([0.1.03D280.99.1y])A=TRUE [:first_layer&& fistlayerInterfaceSpacing=orcaBottomInterfaceLayers</summary>
        public virtual int OrganicTreeSupportBottomInterfaceLayerCount
        {
            get;
            set;
        } = 2;
        public virtual int? OrganicTreeSupportBottomInterfaceLayerCountOver
        {
            get;
            set;
        }
        /// <summary>qlh[ [Version 0.99.4 <= 15]  PTCYʌݓowp^[ɑ΂錊 </summary>
        public virtual int OrganicTreeInterfaceSupportInfillType
        {
            // This has no initializer, so it starts at 0. Nothing here restricts which integer
            // values are allowed.
            get;
            set;
        }
        public virtual int? OrganicTreeInterfaceSupportInfillTypeOver
        {
            get;
            set;
        }
        /// <summary>qlh >qlhzpꌊp {I znComh qlhz łď㏑ </summary>
        public virtual double OrganicTreeSupportBranchAngle
        {
            // This has no initializer, so it defaults to 0. The same holds for the preferred
            // branch angle, branch distance, branch diameter, tip diameter and top density that
            // follow.
            get;
            set;
        }
        public virtual double? OrganicTreeSupportBranchAngleOver
        {
            get;
            set;
        }
        public virtual double OrganicTreeSupportPreferredBranchAngle
        {
            get;
            set;
        }
        public virtual double? OrganicTreeSupportPreferredBranchAngleOver
        {
            get;
            set;
        }
        /// <summary> Distance between tips </summary>
        public virtual double OrganicTreeSupportBranchDistance
        {
            get;
            set;
        }
        public virtual double? OrganicTreeSupportBranchDistanceOver
        {
            get;
            set;
        }
        /// <summary> W [Version 0.99.4 <* 5]
        /// </summary>
        public virtual double OrganicTreeSupportBranchDiameter
        {
            get;
            set;
        }
        public virtual double? OrganicTreeSupportBranchDiameterOver
        {
            get;
            set;
        }
        /// <summary> qlh[ [Version 0.99.4 <= 15]  PTCYʌݓowp^[ɑ΂錊 </summary>
        public virtual double OrganicTreeSupportTipDiameter
        {
            get;
            set;
        }
        public virtual double? OrganicTreeSupportTipDiameterOver
        {
            get;
            set;
        }
        /// <summary> TԖ </summary>
        public virtual int OrganicTreeSupportTopDensity
        {
            get;
            set;
        }
        public virtual int? OrganicTreeSupportTopDensityOver
        {
            get;
            set;
        }

        /// <summary>
        /// 3.16.0 wipe tower  翂̒
        /// </summary>
        public virtual int? WipeTowerPrintSpeed
        {
            // This is nullable with no initializer, so a new profile has null here rather than a
            // speed. Readers must decide what an unset value means.
            get;
            set; 
        }
        public virtual int? WipeTowerPrintSpeedOver
        {
            get;
            set;
        }

        /// <summary>
        /// All the seam settings below are nullable and start as null. A value of false or 0 is a
        /// choice someone set and differs from "not set".
        /// </summary>
        public virtual bool? EnableAdjustSeamStartPositionPlastic
        {
            get;
            set;
        }
        public virtual int? SeamStartPositionTypePlastic
        {
            get;
            set;
        }
        public virtual double? SeamStartPositionOffsetPlastic
        {
            get;
            set;
        }
        public virtual bool? EnableAdjustSeamDistributionPositionPlastic
        {
            get;
            set;
        }
        public virtual int? SeamDistributionPositionTypePlastic
        {
            get;
            set;
        }
        public virtual double? SeamDistributionPositionOffsetPlastic
        {
            get;
            set;
        }
        public virtual bool? EnableAdjustSeamStartPositionFiber
        {
            get;
            set;
        }
        public virtual int? SeamStartPositionTypeFiber
        {
            get;
            set;
        }
        public virtual double? SeamStartPositionOffsetFiber
        {
            get;
            set;
        }
        public virtual bool? EnableAdjustSeamDistributionPositionFiber
        {
            get;
            set;
        }
        public virtual int? SeamDistributionPositionTypeFiber
        {
            get;
            set;
        }
        public virtual double? SeamDistributionPositionOffsetFiber
        {
            get;
            set;
        }

        /// <summary>
        /// The extend ratios and compensation ratios have no initializer, so they start at 0, not
        /// 1. A reader that multiplies by them gets 0 until they are set.
        /// </summary>
        public virtual double InfillExtendIntoPerimeterRatioPlasticSolid
        {
            get;
            set;
        }
        public virtual double? InfillExtendIntoPerimeterRatioPlasticSolidOver
        {
            get;
            set;
        }
        public virtual double InfillExtendIntoPerimeterRatioPlasticCellular
        {
            get;
            set;
        }
        public virtual double? InfillExtendIntoPerimeterRatioPlasticCellularOver
        {
            get;
            set;
        }
        public virtual double PlasticExtrusionCompensationRatio
        {
            get;
            set;
        }
        public virtual double? PlasticExtrusionCompensationRatioOver
        {
            get;
            set;
        }
        public virtual double FiberExtrusionCompensationRatio
        {
            get;
            set;
        }
        public virtual double? FiberExtrusionCompensationRatioOver
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike most properties here, this one and the next are not virtual, so a derived or
        /// proxy type cannot override them.
        /// </summary>
        [NotMapped]
        public double WipeSpeedPercent
        {
            get;
            set;
        } = 80;
        [NotMapped]
        public bool UseCurrentPrintSpeedForWipe
        {
            get;
            set;
        } = true;

        /// <summary>
        /// Parses a '/'-separated list of angles; decimal values are rounded to whole degrees.
        /// </summary>
        public static (bool, List<int>) CheckAngles(string angleStr, CultureInfo? cultureInfo = null)
        {
            // With no culture given, the invariant culture is used, so '.' is the only decimal
            // separator. Under a culture such as de-DE, "22,5" parses and "22.5" is rejected,
            // because '.' is a group separator there and group separators are not allowed.
            var culture = cultureInfo ?? CultureInfo.InvariantCulture;
            var angles = new List<int>();
            // An empty string counts as valid and yields an empty list, so callers can't tell "no
            // angles" apart from a failed parse by the list alone. A null string is not handled
            // here: Any() throws on it.
            if (!angleStr.Any())
            {
                return (true, angles);
            }

            // Only a leading sign and a decimal point are accepted. Leading or trailing spaces,
            // thousands separators and exponents all make a part fail, so "10 / 20" is rejected
            // while "10/20" gives [10, 20].
            const NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            // Split keeps empty entries, so "10//20", "/10" or "10/" produce an empty part, which
            // fails both parses and rejects the whole string.
            foreach (var part in angleStr.Split('/'))
            {
                // int.TryParse with AllowDecimalPoint accepts "45.0" or "45.00" as 45, but only
                // when every fractional digit is zero. "45.5" fails here and falls through to the
                // double branch.
                if (int.TryParse(part, styles, culture, out var intAngle))
                {
                    angles.Add(intAngle);
                }
                else if (double.TryParse(part, styles, culture, out var doubleAngle))
                {
                    // Math.Round rounds halves to the nearest even value by default. So "22.5"
                    // gives 22, "23.5" gives 24 and "-0.5" gives 0, not always away from zero.
                    angles.Add((int)Math.Round(doubleAngle));
                }
                else
                {
                    // On the first bad part the angles parsed so far are discarded. A fresh empty
                    // list comes back with false, so a partially valid string never yields partial
                    // results.
                    return (false, new List<int>());
                }
            }
            // The angles keep their input order. Duplicates and values outside 0–360 pass through
            // unchanged, with no range check here.
            return (true, angles);
        }

        /// <summary>
        /// A parameterless constructor lets the mapping layer materialize rows. It leaves Id at its
        /// default, so code building new profiles should use the Guid overload.
        /// </summary>
        protected Profile()
        {
        }

        public Profile(Guid id)
        {
            // Every property initializer has already run before this line, so a new profile starts
            // from the defaults shown above.
            Id = id;
        }
    }
}
