/*
 * Holds the tree-support generation settings as properties, most of which read and write a backing
 * field directly with no checks, plus a few compatibility aliases that map onto the same storage
 * or onto SupportStyle. CreateDefault builds a populated instance from GlobalConstants and
 * SupportGenerationHelperConst values and leaves the properties it does not assign as the instance
 * starts out. ValidateConfig runs range checks and cross-field checks and sorts failures into
 * errors, which make the result invalid, and warnings, which do not. Validate wraps ValidateConfig
 * for callers that want a bool and one newline-joined error string. Setters never validate, so
 * callers should validate after assigning values.
 */
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using g3;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Timers;
using Aura2.Aura.Models.Enums;
using static Aura2.EntityFiller.SupportGenerationHelper;
namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public partial class TreeSupportConfig : ICloneable
        {
            /// <summary>
            /// Like most properties in this class, this one passes straight through to its backing
            /// field. Any value, including a negative number or NaN, is stored as given, and only
            /// ValidateConfig judges it later.
            /// </summary>
            public bool UseIndependentSupportLayerHeight { get => azas; set => azas = value; }
            /// <summary>
            /// ValidateConfig checks this against zero and GlobalConstants.MaxLayerHeightMM, which
            /// is the same upper bound it uses for LayerHeight.
            /// </summary>
            public double SupportLayerHeightMM { get => azat; set => azat = value; }
            /// <summary>
            /// This is stored in bottomExpansionWidthMM. ValidateConfig requires it to be above
            /// zero and not above MaxSupportLayerHeightMM.
            /// </summary>
            public double MinSupportLayerHeightMM { get => bottomExpansionWidthMM; set => bottomExpansionWidthMM = value; }       // 最小支撑层高度
            /// <summary>
            /// This is the upper side of the min/max layer-height pair, and it must be above zero.
            /// </summary>
            public double MaxSupportLayerHeightMM { get => azav; set => azav = value; }       // 最大支撑层高度
            public bool IsBuildOnBuildplateOnly { get => buildOnBuildplateFlag; set => buildOnBuildplateFlag = value; }
            public bool SupportDoAirgaps { get => azax; set => azax = value; }
            public bool UseTreeZDistances { get => azay; set => azay = value; }
            /// <summary>
            /// ValidateConfig does not range-check either air-gap layer count, so negative counts
            /// pass validation.
            /// </summary>
            public int TopAirGapLayerCount { get => maximumIterations; set => maximumIterations = value; }
            public int BottomAirGapLayerCount { get => bodyFillLayerCount; set => bodyFillLayerCount = value; }

            // 基础支撑设置
            public bool GenerateSupport { get => enableCollisionCheck; set => enableCollisionCheck = value; }
            /// <summary>
            /// The top and bottom interface flags are independent booleans. CreateDefault turns the
            /// top one on and the bottom one off.
            /// </summary>
            public bool GenerateSupportTopInterface { get => enableSmoothing; set => enableSmoothing = value; }
            public bool GenerateSupportBottomInterface { get => bottomInterfaceEnabled; set => bottomInterfaceEnabled = value; }
            /// <summary>
            /// SupportStyle is the only stored style value. IsStrong, IsSlim, IsHybridStyle and
            /// IsOrganic below all read or write it and keep no flags of their own.
            /// </summary>
            public TreeSupportStyle SupportStyle { get => supportStyle; set => supportStyle = value; }

            // 向后兼容属性（保持原有API兼容性）
            public bool IsStrong
            {
                // This is true only for Normal, so Slim, Hybrid and Organic all read as false.
                get => SupportStyle == TreeSupportStyle.Normal;
                // Setting true forces Normal. Setting false only moves Normal to Slim and leaves
                // any other style alone, so an Organic config stays Organic after IsStrong =
                // false.
                set { if (value) SupportStyle = TreeSupportStyle.Normal; else if (SupportStyle == TreeSupportStyle.Normal) SupportStyle = TreeSupportStyle.Slim; }
            }
            public bool IsSlim
            {
                get => SupportStyle == TreeSupportStyle.Slim;
                // This mirrors IsStrong: true forces Slim, and false turns Slim into Normal while
                // leaving Hybrid or Organic unchanged.
                set { if (value) SupportStyle = TreeSupportStyle.Slim; else if (SupportStyle == TreeSupportStyle.Slim) SupportStyle = TreeSupportStyle.Normal; }
            }
            /// <summary>
            /// These two checks are read-only, so selecting Hybrid or Organic has to go through
            /// SupportStyle directly.
            /// </summary>
            public bool IsHybridStyle => SupportStyle == TreeSupportStyle.Hybrid;
            public bool IsOrganic => SupportStyle == TreeSupportStyle.Organic;

            // 有机树状支撑参数（SupportStyle=Organic时使用）
            public double OrganicBranchAngleDegree { get => contactOffset; set => contactOffset = value; }                            // 树木枝干角度（度）
            /// <summary>
            /// The organic angle, distance, diameter, tip and top-density values are stored here,
            /// but ValidateConfig range-checks none of them.
            /// </summary>
            public double PreferredBranchAngleDegree { get => contactRadius; set => contactRadius = value; }                        // 首选树木枝干角度（度）
            public double OrganicBranchDistanceMM { get => contactGap; set => contactGap = value; }                               // 树木枝干间距（毫米）
            public double OrganicBranchDiameterMM { get => organicBranchDiameterMM; set => organicBranchDiameterMM = value; }                               // 有机树状支撑主干直径（毫米）
            public double TipDiameterMM { get => platformThickness; set => platformThickness = value; }                                         // 树木末端分支直径（毫米）
            public int TopDensityPercent { get => platformCount; set => platformCount = value; }                                              // 顶部密度百分比

            #region 接口层填充参数
            /// <summary>
            /// 接口层填充类型
            /// </summary>
            public TreeInterfaceSupportInfillType InterfaceFillType { get => interfaceFillKind; set => interfaceFillKind = value; }
            #endregion
            /// <summary>
            /// 接口层填充角度
            /// </summary>
            public double InterfaceFillAngleDegree { get => anchorDistance; set => anchorDistance = value; }                          // 接口层角度（度）
            /// <summary>
            /// CreateDefault leaves the interface angle step unassigned, while the interface angle
            /// above gets GlobalConstants.BodyInfillDefaultAngle.
            /// </summary>
            public double InterfaceFillAngleStepDegree { get => anchorRadius; set => anchorRadius = value; }                      // 接口层角度步长

            #region 树体层填充参数
            /// <summary>
            /// 树体层填充类型
            /// </summary>
            public TreeSupportBodyInfillType BodyFillType { get => bodyFillKind; set => bodyFillKind = value; }
            #endregion
            /// <summary>
            /// This is stored in anchorCount. CreateDefault sets it from
            /// GlobalConstants.BodyDefaultDensity, and no range check applies to it.
            /// </summary>
            public int BodyFillDensityPercent { get => anchorCount; set => anchorCount = value; }                        // 支撑密度
            /// <summary>
            /// 树体层填充角度
            /// </summary>
            public double BodyFillAngleDegree { get => bodyFillAngleDegree; set => bodyFillAngleDegree = value; }                              // 树木角度
            public double BodyFillAngleStepDegree { get => bodyFillAngleStepDegree; set => bodyFillAngleStepDegree = value; }                      // 树木角度步长

            // 优化选项
            public bool EnableOptimization { get => optimizationOn; set => optimizationOn = value; }
            /// <summary>
            /// The optimization, merging, pruning and smoothing toggles are independent flags, and
            /// CreateDefault switches all four on.
            /// </summary>
            public bool EnableMerging { get => mergingOn; set => mergingOn = value; }
            public bool EnablePruning { get => pruningOn; set => pruningOn = value; }
            public bool EnableSmoothing { get => smoothingOn; set => smoothingOn = value; }
            /// <summary>
            /// CreateDefault does not set this and ValidateConfig does not check it, so it keeps
            /// its starting value unless a caller assigns one.
            /// </summary>
            public int SmoothingIterationCount { get => bridgeLayerCount; set => bridgeLayerCount = value; }

            // polygon support params
            public bool EnablePolygonSupport { get => polygonSupportOn; set => polygonSupportOn = value; }                   // 是否启用Polygon支撑
            /// <summary>
            /// ValidateConfig treats this as a percentage. It must be above zero and not above
            /// GlobalConstants.SupportDensityRatioMax, and it draws a warning when it is below
            /// MinSupportAreaMM2.
            /// </summary>
            public double SupportDensityRatio { get => densityRatioValue; set => densityRatioValue = value; }                  // 支撑密度比
            /// <summary>
            /// This is a free-form pattern name that CreateDefault sets to
            /// GlobalConstants.PolyGridfill2, and nothing checks the string.
            /// </summary>
            public string SupportFillPattern { get => profileName; set => profileName = value; }      // 填充算法


            /// <summary>
            /// 简化的距离因子系数
            /// </summary>
            public double DiameterAngleScaleCoefficient { get => diameterAngleCoefficient; set => diameterAngleCoefficient = value; }

            /// <summary>
            /// 最小支撑面积 (mm²)
            /// </summary>
            public double MinSupportAreaMM2 { get => minAreaValue; set => minAreaValue = value; }

            /// <summary>
            /// 最大支撑面积 (mm²)
            /// </summary>
            public double MaxSupportAreaMM2 { get => maxAreaValue; set => maxAreaValue = value; }

            /// <summary>
            /// 每层最大支撑点数量
            /// </summary>
            public int MaxCircleNodeCountPerLayer { get => layerCountLimit; set => layerCountLimit = value; }

            /// <summary>
            /// 最大分支角度 (度)
            /// </summary>
            public double MaxBranchAngleDegree { get => azce; set => azce = value; }

            /// <summary>
            /// 点之间的最小距离
            /// </summary>
            public double MinBranchDistanceMM { get => branchSpacingMM; set => branchSpacingMM = value; }

            /// <summary>
            /// 分支合并距离
            /// </summary>
            public double BranchMergeDistanceMM { get => branchMergeDistanceValue; set => branchMergeDistanceValue = value; }

            // 性能配置
            public int ParallelThreadCount { get => azch; set => azch = value; }                        // 并行线程数

            // 向后兼容属性
            public int ParallelThreads
            {
                // ParallelThreads is a pure alias of ParallelThreadCount, so both always return
                // the same number and writing either one changes both.
                get => ParallelThreadCount;
                set => ParallelThreadCount = value;
            }
            public bool EnableParallel { get => parallelOn; set => parallelOn = value; }                         // 启用并行处理
            public int CacheSizeLimit { get => branchSubdivisionCount; set => branchSubdivisionCount = value; }                      // 工作区域缓存大小限制
            public bool EnablePreComputation { get => azck; set => azck = value; }                  // 启用预计算
            public int ChunkSize { get => chunkLength; set => chunkLength = value; }                              // 并行chunk大小

            /// <summary>
            /// 添加缺失的打印机参数属性，用于向后兼容
            /// </summary>
            public double LayerHeight { get; set; }         // 层厚度（毫米）

            /// <summary>
            /// LineWidth holds the real value and LineWidthMM below aliases it. ValidateConfig also
            /// compares LayerHeight against multiples of it to raise warnings.
            /// </summary>
            public double LineWidth { get; set; }           // 线宽（毫米）

            /// <summary>
            /// Because this aliases LineWidth, the two line-width checks in ValidateConfig always
            /// agree, and one bad value produces two error messages.
            /// </summary>
            public double LineWidthMM { get => LineWidth; set => LineWidth = value; }         // 线宽（毫米）

            /// <summary>
            /// To pass validation this must be above zero and not above
            /// GlobalConstants.MaxBranchRadiusMM. CreateDefault takes its value from
            /// SupportGenerationHelperConst rather than GlobalConstants.
            /// </summary>
            public double MinBranchRadiusMM { get; set; }    // 最小枝干半径（毫米）

            /// <summary>
            /// An out-of-range value here only produces a warning, and exactly zero is allowed
            /// because the lower test is strict.
            /// </summary>
            public double TreeSupportXYDistance { get; set; } // 支撑层XY距离（毫米）

            /// <summary>
            /// CreateDefault sets this, but ValidateConfig never checks it.
            /// </summary>
            public double PointSpreadMM { get; set; }      // 点扩散范围（毫米）

            /// <summary>
            /// Each call returns a new instance filled through the property setters. Properties not
            /// named in the initializer, such as the support layer heights, air-gap counts and
            /// SupportDensityRatio, keep their starting values, and ValidateConfig requires several
            /// of those to be above zero.
            /// </summary>
            public static TreeSupportConfig CreateDefault()
            {
                // DiameterAngleScaleCoefficient is computed as Math.Tan of
                // SupportGenerationHelperConst.ConstAngle45, so that constant is read as radians,
                // which is what Math.Tan expects.
                return new TreeSupportConfig
                {
                    GenerateSupport = true,
                    GenerateSupportTopInterface = true,
                    GenerateSupportBottomInterface = false,
                    SupportStyle = TreeSupportStyle.Normal,
                    OrganicBranchAngleDegree = GlobalConstants.OrganicDefaultBranchAngle,
                    PreferredBranchAngleDegree = GlobalConstants.PreferredDefaultBranchAngle,
                    OrganicBranchDistanceMM = GlobalConstants.OrganicDefaultBranchDistance,
                    OrganicBranchDiameterMM = GlobalConstants.OrganicDefaultBranchDiameter,
                    TipDiameterMM = GlobalConstants.OrganicDefaultTipDiameter,
                    BodyFillDensityPercent = GlobalConstants.BodyDefaultDensity,
                    InterfaceFillAngleDegree = GlobalConstants.BodyInfillDefaultAngle,
                    EnableOptimization = true,
                    EnableMerging = true,
                    EnablePruning = true,
                    EnableSmoothing = true,
                    EnablePolygonSupport = true,
                    SupportFillPattern = GlobalConstants.PolyGridfill2,
                    DiameterAngleScaleCoefficient = Math.Tan(SupportGenerationHelper.SupportGenerationHelperConst.ConstAngle45),
                    MinSupportAreaMM2 = GlobalConstants.OrificelMinSupportAreaMM2,
                    MaxSupportAreaMM2 = GlobalConstants.OrificelMaxSupportAreaMM2,
                    MaxCircleNodeCountPerLayer = GlobalConstants.MaxCircleNodeCountPerLayer,
                    MaxBranchAngleDegree = GlobalConstants.MaxBranchAngleDegree,
                    MinBranchDistanceMM = GlobalConstants.MinBranchDistanceMM,
                    BranchMergeDistanceMM = GlobalConstants.BranchMergeDistanceMM,
                    ParallelThreadCount = GlobalConstants.DefaultParallelThreadCount,
                    EnableParallel = GlobalConstants.EnableParallel,
                    CacheSizeLimit = GlobalConstants.DefaultCacheSizeLimit,
                    EnablePreComputation = GlobalConstants.EnablePreComputation,
                    ChunkSize = GlobalConstants.DefaultChunkSize,
                    LayerHeight = GlobalConstants.DefaultLayerHeightMM,
                    LineWidth = GlobalConstants.DefaultLineWidthMM,
                    MinBranchRadiusMM = SupportGenerationHelperConst.MinBranchRadiusMM,
                    TreeSupportXYDistance = GlobalConstants.MinimumWallDistanceMM,
                    PointSpreadMM = GlobalConstants.PointSpreadMM,
                };
            }

            #region 验证方法

            /// <summary>
            /// Validate all parameter configuration validity
            /// </summary>
            /// <returns>Validation result, including error and warning information</returns>
            public ValidationResult ValidateConfig()
            {
                // Errors and warnings collect in local lists and are attached to the result only
                // at the end. Each check runs on its own, so every failing rule adds its own
                // message and validation does not stop at the first failure.
                ValidationResult result = new ValidationResult();
                result.IsValid = true;
                List<string> errors = new List<string>();
                List<string> warnings = new List<string>();

                // 1. Check fundamental printing parameters
                if (LayerHeight <= GlobalConstants.Zero || LayerHeight > GlobalConstants.MaxLayerHeightMM)
                {
                    // Zero fails along with negative values, while the upper bound
                    // GlobalConstants.MaxLayerHeightMM itself is accepted.
                    errors.Add($"Layer height should be between 0-2mm, current value: {LayerHeight}mm");
                }

                if (LineWidth <= GlobalConstants.Zero || LineWidth > GlobalConstants.MaxLineWidthMM)
                {
                    errors.Add($"Line width should be between 0-3mm, current value: {LineWidth}mm");
                }

                if (LineWidthMM <= GlobalConstants.Zero || LineWidthMM > GlobalConstants.MaxLineWidthMM)
                {
                    errors.Add($"LineWidthMM should be between 0-3mm, current value: {LineWidthMM}mm");
                }

                if (MinBranchRadiusMM <= GlobalConstants.Zero || MinBranchRadiusMM > GlobalConstants.MaxBranchRadiusMM)
                {
                    errors.Add($"Minimum branch radius should be between 0-18mm, current value: {MinBranchRadiusMM}mm");
                }

                if (TreeSupportXYDistance < GlobalConstants.Zero || TreeSupportXYDistance > GlobalConstants.MaxExtendedOffsetMM)
                {
                    warnings.Add($"Support interface XY separation distance should be between 0.00-2.00mm, current value: {TreeSupportXYDistance}mm");
                }

                // double.IsFinite rejects NaN and infinities first. Without it a NaN would get
                // past the two comparisons, because any comparison with NaN is false.
                if (!double.IsFinite(MinSupportAreaMM2) || MinSupportAreaMM2 < GlobalConstants.Zero || MinSupportAreaMM2 > GlobalConstants.MaxBranchRadiusMM)
                {
                    errors.Add($"Minimum support area should be between 0-18mm, current value: {MinSupportAreaMM2}mm");
                }

                if (DiameterAngleScaleCoefficient <= GlobalConstants.Zero || DiameterAngleScaleCoefficient > GlobalConstants.TinyAreaTolerance)
                {
                    errors.Add($"Diameter angle scale coefficient should be between 0-18mm, current value: {DiameterAngleScaleCoefficient}mm");
                }

                // This is a cross-field rule: the coefficient may not exceed MinSupportAreaMM2, so
                // raising the coefficient can require raising the minimum area as well.
                if (DiameterAngleScaleCoefficient > MinSupportAreaMM2)
                {
                    errors.Add($"Diameter angle scale coefficient: {DiameterAngleScaleCoefficient}mm should not be greater than Minimum support area:{MinSupportAreaMM2}mm");
                }

                if (MaxSupportAreaMM2 <= GlobalConstants.Zero || MaxSupportAreaMM2 > GlobalConstants.MaxBranchNodeCount)
                {
                    errors.Add($"Maximum support area should be between 0-27mm, current value: {MaxSupportAreaMM2}mm");
                }

                // This is an ordering rule between the two area limits, and equal values pass.
                if (MinSupportAreaMM2 > MaxSupportAreaMM2)
                {
                    errors.Add($"Minimum support area({MinSupportAreaMM2}mm) should not be greater than the Maximum support area({MaxSupportAreaMM2}mm)");
                }

                // Validate separate support layer height settings
                if (MaxSupportLayerHeightMM <= GlobalConstants.Zero)
                {
                    // The test is <=, so a value of zero fails here too, not only a negative one.
                    errors.Add($"Maximum support layer height should not be negative.");
                }

                if (MinSupportLayerHeightMM <= GlobalConstants.Zero)
                {
                    errors.Add($"Minimum support layer height should not be negative.");
                }

                // Equal minimum and maximum layer heights pass, and only a minimum above the
                // maximum fails.
                if (MinSupportLayerHeightMM > MaxSupportLayerHeightMM)
                {
                    errors.Add($"Minimum support layer height ({MinSupportLayerHeightMM}mm) should not be greater than maximum layer height ({MaxSupportLayerHeightMM}mm)");
                }

                if (SupportLayerHeightMM <= GlobalConstants.Zero || SupportLayerHeightMM > GlobalConstants.MaxLayerHeightMM)
                {
                    errors.Add($"支撑层高度应在0-2mm之间，当前值: {SupportLayerHeightMM}mm");
                }


                if (SupportDensityRatio <= GlobalConstants.Zero || SupportDensityRatio > GlobalConstants.SupportDensityRatioMax)
                {
                    errors.Add($"Support density ratio should be between 0.0-200%, current value: {SupportDensityRatio}%");
                }

                // 3. Check warnings (settings that don't prevent slicing but might impact results)
                if (LayerHeight > GlobalConstants.Zero && LayerHeight < LineWidth * GlobalConstants.MinLayerHeightRatio)
                {
                    // The LayerHeight > 0 guard keeps a non-positive height, which is already
                    // reported as an error, from also producing this warning.
                    warnings.Add($"Layer height {LayerHeight}mm is low (recommended at least half the line width {LineWidth}mm)");
                }

                // This compares LayerHeight with LineWidth times
                // GlobalConstants.MaxLayerHeightRatio and is the upper companion of the low-height
                // warning above.
                if (LayerHeight > LineWidth * GlobalConstants.MaxLayerHeightRatio)
                {
                    warnings.Add($"Layer height {LayerHeight}mm is high (exceeds line width {LineWidth}mm)");
                }

                // MinSupportAreaMM2 serves as the low threshold here, so raising the minimum area
                // also raises the density ratio at which this warning appears.
                if (SupportDensityRatio < MinSupportAreaMM2)
                {
                    warnings.Add($"Support density ratio is {SupportDensityRatio}% is too low (less than 1%), which may cause the branch shear force to be insufficient and break the support structure");
                }


                if (MaxBranchNodeCount > GlobalConstants.ModelPlatformHeightMM)
                {
                    warnings.Add($"The maximum nodes per branch is too high (exceeding {GlobalConstants.ModelPlatformHeightMM}), it may cause significant memory pressure");
                }

                if (MaxBranchRadiusMM > MaxBranchAngleDegree)
                {
                    warnings.Add($"The maximum diameter ({MaxBranchRadiusMM}mm) should not be greater than the branch angle limit ({MaxBranchAngleDegree}mm)");
                }

                // The bounds are literal and inclusive: 3 and 90 both pass, while 2.5 or 91
                // produce the warning.
                if (MaxBranchAngleDegree < 3 || MaxBranchAngleDegree > 90)
                {
                    warnings.Add($"The maximum branch angle ({MaxBranchAngleDegree}°) is too large,should be between 3°-90°");
                }

                // The 2 mm threshold is a literal, so only a value under 2 warns, whatever
                // GlobalConstants.MinBranchDistanceMM supplies as the default.
                if (MinBranchDistanceMM < 2)
                {
                    warnings.Add($"The minimum branch distance ({MinBranchDistanceMM}mm) is too close (less than 2mm), which may affect initial support extension");
                }

                // This range check only warns, and both bounds are inclusive.
                if (BranchMergeDistanceMM < GlobalConstants.Zero || BranchMergeDistanceMM > GlobalConstants.MaxBranchNodeCount)
                {
                    warnings.Add($"The minimum branch distance should between 0-27, current value: {BranchMergeDistanceMM}mm");
                }

                // Only errors decide validity, so any number of warnings still leaves IsValid
                // true.
                result.IsValid = (errors.Count == GlobalConstants.Zero);
                result.ErrorMessages = errors;
                result.WarningMessages = warnings;

                return result;
            }

            /// <summary>
            /// Validate configuration validity as bool and error message
            /// </summary>
            /// <param name="error">Error information</param>
            /// <returns>True if configuration is valid, otherwise false</returns>
            public bool Validate(out string error)
            {
                // All checking is delegated to ValidateConfig, and its warnings are worked out but
                // not passed on to the caller here.
                ValidationResult result = ValidateConfig();
                if (!result.IsValid)
                {
                    // Errors are joined one per line. A null ErrorMessages falls back to an empty
                    // list, so the result is an empty string rather than an exception.
                    error = string.Join("\n", result.ErrorMessages ?? new List<string>());
                    return false;
                }
                // On success the error is null rather than an empty string, so callers must
                // null-check it before using it.
                error = null;
                return true;
            }
            #endregion
        }
    } // SupportHelper 静态类的结束
}
