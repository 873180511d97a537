using System;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Settings
{
    /// <summary>
    /// * DTO-class to represent slicing/printing settings profile
    /// * Supports overriding of some properties by keeping nullable values.
    /// </summary>
    public partial record ProfileDTO
    {
        #region Data Base Fields
        /// <summary>
        /// Identity of the profile. Because ProfileDTO is a record, Equals and GetHashCode compare
        /// every property, including this Id, the ownership keys and every override. Two profiles
        /// with identical settings but different Ids are therefore unequal, and changing any single
        /// setting changes the hash code.
        /// </summary>
        public Guid Id { get; init; }

        /// <summary>
        /// Optional company scope of the profile; null means the profile is not tied to a company.
        /// Nothing in this type enforces any combination of CompanyId, UserId and ProjectId, so any
        /// of them may be null together or set together.
        /// </summary>
        public Guid? CompanyId { get; init; }

        /// <summary>
        /// Optional user scope; null means no owning user. It takes part in record equality like
        /// every other property, so otherwise identical profiles owned by different users compare
        /// unequal.
        /// </summary>
        public Guid? UserId { get; init; }

        /// <summary>
        /// Optional project scope; null means the profile is not bound to a project.
        /// </summary>
        public Guid? ProjectId { get; init; }

        /// <summary>
        /// * The Edition for preconfigured profiles: [BASIC, ADVANCED, USER_D1 ... USER_D10] - not = CUSTOM. Not null
        /// </summary>
        public Edition Edition { get; init; }

        /// <summary>
        /// * Settings version. Not null
        /// </summary>
        public int Version { get; init; }

        /// <summary>
        /// * IsBelmetoApproved (can be set false by admin only). Not null (null in DB - not yet approved profile).
        /// </summary>
        public bool IsBelmetoApproved { get; init; }

        #endregion

        #region General

        /// <summary>
        /// * Name of the profile; can't be null or empty for not-universal profiles
        /// </summary>
        public string Name { get; init; }

        /// <summary>
        /// * Name of the profile override; Nullable
        /// </summary>
        public string NameOver { get; init; }

        /// <summary>
        /// * Universal flag (Universal profiles can not contain technology related stuff); 
        ///   Non-Universal Profile must have Printer, Material and Machine; default false
        /// </summary>
        public bool IsUniversal { get; init; }

        /// <summary>
        /// * Universal flag override; Nullable for overriding, not nullable for reading
        /// </summary>
        public bool? IsUniversalOver { get; init; }

        /// <summary>
        /// Адгезионный козырёк: раздуть 1й слой
        /// </summary>
        public bool GenerateBrim { get; init; }

        /// <summary>
        /// Adhesion brim override
        /// </summary>
        public bool? GenerateBrimOver { get; init; }

        /// <summary>
        /// Генерировать ли козырёк в Отверстиях
        /// </summary>
        public bool GenerateBrimInHoles { get; init; }

        /// <summary>
        /// * Brim in holes override; Nullable
        /// </summary>
        public bool? GenerateBrimInHolesOver { get; init; }

        /// <summary>
        /// * Коэффициент EW козырька
        /// </summary>
        public double BrimEWCoeff { get; init; } =1;

        /// <summary>
        /// * Коэффициент EW козырька override; Nullable
        /// </summary>
        public double? BrimEWCoeffOver { get; init; } =1;

        /// <summary>
        /// * Коэффициент Mult_P козырька
        /// </summary>
        public double BrimExtrusionMultP { get; init; }

        /// <summary>
        /// * Коэффициент Mult_P козырька override; Nullable
        /// </summary>
        public double? BrimExtrusionMultPOver { get; init; }

        /// <summary>
        /// Количество линий в слое козырька
        /// </summary>
        public int BrimLoops { get; init; } = -1;

        /// <summary>
        /// Количество линий в слое козырька (override)
        /// </summary>
        public int? BrimLoopsOver { get; init; } = -1;

        /// <summary>
        /// * Расстояние козырька от поверхности детали [мм]
        /// </summary>
        public double BrimDistanceToPart { get; init; } =  0.5;

        /// <summary>
        /// * Расстояние козырька от поверхности детали [мм] override; Nullable
        /// </summary>
        public double? BrimDistanceToPartOver { get; init; } = 0.5;

        #endregion

        #region Infill FCellular – Cellular infill (fast stealth infill)
        /// <summary>
        /// * Размер ячейки заполнения Fast-Cellular
        /// </summary>
        public double InfillFCellularEW { get; init; } = 10;

        /// <summary>
        /// * Размер ячейки заполнения Fast-Cellular (override) Nullable
        /// </summary>
        public double? InfillFCellularEWOver { get; init; } = 10;

        /// <summary>
        /// * Доля заполнения Fast-Cellular
        /// </summary>
        public double InfillFCellularExtrusionFPercent { get; init; } = 20;

        /// <summary>
        /// * Доля заполнения Fast-Cellular (override) Nullable
        /// </summary>
        public double? InfillFCellularExtrusionFPercentOver { get; init; } = 20;

        /// <summary>
        /// * Коэффициент VF заполнения Fast-Cellular
        /// </summary>
        public double InfillFCellularSpeedCoeff { get; init; } = 1;

        /// <summary>
        /// * Коэффициент VF заполнения Fast-Cellular override Nullable
        /// </summary>
        public double? InfillFCellularSpeedCoeffOver { get; init; } = 1;

        /// <summary>
        /// * Min расстояние между точками в заполнении Fast-Cellular [мм]
        /// </summary>
        public double InfillFCellularMinSegmentLength { get; init; } =  0.5;

        /// <summary>
        /// * Min расстояние между точками в заполнении Fast-Cellular [мм]  override; Nullable
        /// </summary>
        public double? InfillFCellularMinSegmentLengthOver { get; init; } = 0.5;

        /// <summary>
        /// * Заходить в периметры заполнением Fast-Cellular [мм]
        /// </summary>
        public double InfillFCellularExtendIntoPerimeters { get; init; } =  0.4;

        /// <summary>
        /// * Заходить в периметры заполнением Fast-Cellular [мм] override; Nullable
        /// </summary>
        public double? InfillFCellularExtendIntoPerimetersOver { get; init; } = 0.4;
        #endregion


        #region Infill P-Cellular only (Calculated Cellular Infill, Pillars, Plasma)
        /// <summary>
        /// * Коэффициент Mult_P заполнения
        /// </summary>
        public double InfillPCellularExtrusionMultP { get; init; } = 1;

        /// <summary>
        /// * Коэффициент Mult_P заполнения override; Nullable
        /// </summary>
        public double? InfillPCellularExtrusionMultPOver { get; init; } = 1;

        /// <summary>
        /// * Коэффициент EW заполнения
        /// </summary>
        public double InfillPCellularEWCoeff { get; init; } =  1;

        /// <summary>
        /// * Коэффициент EW заполнения override; Nullable
        /// </summary>
        public double? InfillPCellularEWCoeffOver { get; init; } =  1;

        /// <summary>
        /// * Тип заполнения Items: Fast-Cellular, P-Cellular, One line, Prism, Squares, Gyroid; Not nullable
        /// </summary>
        public InfillType InfillPCellularFillType { get; init; } = InfillType.Cellular;

        /// <summary>
        /// * Тип заполнения Items: Fast-Cellular, P-Cellular, One line, Prism, Squares, Gyroid; Nullable
        /// </summary>
        public InfillType? InfillPCellularFillTypeOver { get; init; } = InfillType.Cellular;

        /// <summary>
        /// * Плотность заполнения Items: Fast-Cellular, P-Cellular, One line, Prism, Squares, Gyroid; Not nullable
        /// </summary>
        public int InfillPCellularFillDensity { get; init; } = 0;

        /// <summary>
        /// * Плотность заполнения Items: Fast-Cellular, P-Cellular, One line, Prism, Squares, Gyroid; Nullable
        /// </summary>
        public int? InfillPCellularFillDensityOver { get; init; } = 0;

        /// <summary>
        /// * Угол штриховки в слоях заполнения [deg]; Not nullable
        /// </summary>
        public double InfillPCellularFillAngle { get; init; } = 0;

        /// <summary>
        /// * Угол штриховки в слоях заполнения [deg]; override; Nullable
        /// </summary>
        public double? InfillPCellularFillAngleOver { get; init; } = 0;

        /// <summary>
        /// * Угол штриховки в слоях заполнения - изменение на слое [deg], not nullable
        /// </summary>
        public double InfillPCellularFillAngleStep { get; init; } = 0;

        /// <summary>
        /// * Угол штриховки в слоях заполнения override nullable
        /// </summary>
        public double? InfillPCellularFillAngleStepOver { get; init; } = 0;

        /// <summary>
        /// VF-основной
        /// </summary>
        public int InfillPCellularSpeed { get; init; } = 0;

        /// <summary>
        /// VF-основной override; nullable
        /// </summary>
        public int? InfillPCellularSpeedOver { get; init; } = 0;

        #endregion

        #region Inset0 - Outer inset printing settings

        /// <summary>
        /// 0 если после остальных инсетов (Отрицательные), 1 если до остальных инсетов (положительные), 2 если определяется в пользу качества и максимума (всегда перед)
        /// </summary>
        public int Inset0PrintOrder { get; init; }

        /// <summary>
        /// * Коэффициент Mult_P наружного инсета
        /// </summary>
        public double Inset0ExtrusionMultP { get; init; } = 1;

        /// <summary>
        /// * Коэффициент Mult_P наружного инсета override; nullable
        /// </summary>
        public double? Inset0ExtrusionMultPOver { get; init; }=1;

        /// <summary>
        /// * Коэффициент EW наружного инсета
        /// </summary>
        public double Inset0EWCoeff { get; init; } = 1;

        /// <summary>
        /// * Коэффициент EW наружного инсета override; nullable
        /// </summary>
        public double? Inset0EWCoeffOver { get; init; } = 1;

        /// <summary>
        /// * Количество наружных инсетов
        /// </summary>
        public int Inset0Count { get; init; }

        /// <summary>
        /// * Количество наружных инсетов override; nullable
        /// </summary>
        public int? Inset0CountOver { get; init; }

        /// <summary>
        /// * Скорость печати наружного инсета
        /// </summary>
        public int Inset0Speed { get; init; }

        /// <summary>
        /// * Скорость печати наружного инсета override; nullable
        /// </summary>
        public int? Inset0SpeedOver { get; init; }
        #endregion


        #region Inset1 - External Contour inset printing settings
        /// <summary>
        /// * Наружное смещение контура (если отрицательное, то контур будет сужен) [мм]
        /// </summary>
        public double OuterContourExpansion { get; init; } = 0;

        /// <summary>
        /// * Наружное смещение контура (если отрицательное, то контур будет сужен) [мм] override; nullable
        /// </summary>
        public double? OuterContourExpansionOver { get; init; } = 0;

        /// <summary>
        /// * Смещение контура отверстий (если отрицательное, то контур будет сужен) [мм]
        /// </summary>
        public double HolesExpansion { get; init; } = 0;

        /// <summary>
        /// * Смещение контура отверстий (если отрицательное, то контур будет сужен) [мм] override; nullable
        /// </summary>
        public double? HolesExpansionOver { get; init; } = 0;

        /// <summary>
        /// Коэффициент Mult_P внешнего инсета
        /// </summary>
        public double FLExtrusionMultP { get; init; } = 1;

        /// <summary>
        /// Коэффициент Mult_P внешнего инсета override
        /// </summary>
        public double? FLExtrusionMultPOver { get; init; } = 1;

        /// <summary>
        /// Коэффициент EW внешнего инсета
        /// </summary>
        public double FlewCoeff { get; init; } = 1;

        /// <summary>
        /// Коэффициент EW внешнего инсета override
        /// </summary>
        public double? FlewCoeffOver { get; init; } = 1;

        /// <summary>
        /// Толщина внешнего инсета
        /// </summary>
        public double FLThickness { get; init; }

        /// <summary>
        /// Толщина внешнего инсета override
        /// </summary>
        public double? FLThicknessOver { get; init; }

        /// <summary>
        /// Скорость печати внешнего инсета
        /// </summary>
        public int FLSpeed { get; init; }

        /// <summary>
        /// Скорость печати внешнего инсета override
        /// </summary>
        public int? FLSpeedOver { get; init; }
        #endregion

        #region Support Interface
        /// <summary>
        /// * Генерировать интерфейс на кончиках опор Items: True / False; Not nullable
        /// </summary>
        public bool GenerateSupportTopInterface { get; init; } = false;

        /// <summary>
        /// * Генерировать интерфейс на кончиках опор Items: True / False; Nullable
        /// </summary>
        public bool? GenerateSupportTopInterfaceOver { get; init; } = false;

        /// <summary>
        /// * Генерировать интерфейс на нижней части опор Items: True / False; Not nullable
        /// </summary>
        public bool GenerateSupportBottomInterface { get; init; } = false;

        /// <summary>
        /// * Генерировать интерфейс на нижней части опор Items: True / False; Nullable
        /// </summary>
        public bool? GenerateSupportBottomInterfaceOver { get; init; } = false;

        /// <summary>
        /// * Количество сплошных слоёв в верхней части опор; Not nullable
        /// </summary>
        public int SupportTopInterfaceLayerCount { get; init; } = 0;

        /// <summary>
        /// * Количество сплошных слоёв в верхней части опор; override; Nullable
        /// </summary>
        public int? SupportTopInterfaceLayerCountOver { get; init; } = 0;

        /// <summary>
        /// * Количество сплошных слоёв в нижней части опор; Not nullable
        /// </summary>
        public int SupportBottomInterfaceLayerCount { get; init; } = 0;

        /// <summary>
        /// * Количество сплошных слоёв в нижней части опор; override; Nullable
        /// </summary>
        public int? SupportBottomInterfaceLayerCountOver { get; init; } = 0;

        /// <summary>
        /// * Доля подачи материала; Not nullable
        /// </summary>
        public double SupportInterfaceExtrusionMultrP { get; init; } = 1;

        /// <summary>
        /// * Доля подачи материала override; nullable
        /// </summary>
        public double? SupportInterfaceExtrusionMultrPOver { get; init; } = 1;

        /// <summary>
        /// * Количество периметров; Not nullable
        /// </summary>
        public int SupportInterfaceShellLoopsCount { get; init; } = 1;

        /// <summary>
        /// * Количество периметров override; Nullable
        /// </summary>
        public int? SupportInterfaceShellLoopsCountOver { get; init; } = 1;

        /// <summary>
        /// * Коэффициент EW интерфейса
        /// </summary>
        public double SupportInterfaceEWCoeff { get; init; } = 1;

        /// <summary>
        /// * Коэффициент EW интерфейса override
        /// </summary>
        public double? SupportInterfaceEWCoeffOver { get; init; } = 1;

        /// <summary>
        /// * Плотность заполнения; Not nullable
        /// </summary>
        public int SupportInterfaceFillDensity { get; init; } = 100;

        /// <summary>
        /// * Плотность заполнения; override; Nullable
        /// </summary>
        public int? SupportInterfaceFillDensityOver { get; init; } = 100;

        /// <summary>
        /// * Скорость печати; Not nullable
        /// </summary>
        public int SupportInterfaceSpeed { get; init; } = 0;

        /// <summary>
        /// * Скорость печати override
        /// </summary>
        public int? SupportInterfaceSpeedOver { get; init; } = 0;
        #endregion

        #region Tree Support Interface
        /// <summary>
        /// * Тип заполнения (одна линия, линии+полигоны, полигоны); Not nullable
        /// </summary>
        public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; init; } = TreeInterfaceSupportInfillType.Polygons;

        /// <summary>
        /// * Тип заполнения override; Nullable
        /// </summary>
        public TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; init; } = TreeInterfaceSupportInfillType.Polygons;
        #endregion

        #region Multi Layer

        /// <summary>
        /// * Высота макро-слоя [mm] - Not nullable
        /// </summary>
        public double MacroLayerHeight { get; init; } = 0;

        /// <summary>
        /// * Высота макро-слоя [mm] - override; Nullable
        /// </summary>
        public double? MacroLayerHeightOver { get; init; } = 0;

        /// <summary>
        /// * Число макро-слоёв в одном * слое - Not nullable
        /// </summary>
        public int Inset0RatioToMacro { get; init; } = 1;

        /// <summary>
        /// * Число макро-слоёв в одном * слое - override; Nullable
        /// </summary>
        public int? Inset0RatioToMacroOver { get; init; } = 1;

        /// <summary>
        /// * Число макро-слоёв в одном MultiPerimeters слое - Not nullable
        /// </summary>
        public int InsetXPRatioToMacro { get; init; } = 1;

        /// <summary>
        /// * Число макро-слоёв в одном MultiPerimeters слое - override; Nullable
        /// </summary>
        public int? InsetXPRatioToMacroOver { get; init; } = 1;

        /// <summary>
        /// * Число макро-слоёв в одном заполнения * слое - Not nullable
        /// </summary>
        public int InfillRatioToMacro { get; init; } = 1;

        /// <summary>
        /// * Число макро-слоёв в одном заполнения * слое - override; Nullable
        /// </summary>
        public int? InfillRatioToMacroOver { get; init; } = 1;

        /// <summary>
        /// * Число макро-слоёв в одном поддержки # слое - Not nullable
        /// </summary>
        public int SupportThickRatioToMacro { get; init; } = 1;

        /// <summary>
        /// * Число макро-слоёв в одном поддержки # слое - override; Nullable
        /// </summary>
        public int? SupportThickRatioToMacroOver { get; init; } = 1;

        #endregion

        #region Retractions
        /// <summary>
        /// * Do Z-Hop - Not nullable
        /// </summary>
        public bool DoZHop { get; init; }

        /// <summary>
        /// * Do Z-Hop - override; Nullable
        /// </summary>
        public bool? DoZHopOver { get; init; } = null;

        /// <summary>
        /// * Do Avoid Crossing Perimeters - Not nullable
        /// </summary>
        public bool DoAvoidCrossingPerimeters { get; init; }

        /// <summary>
        /// * Do Avoid Crossing Perimeters - override; Nullable
        /// </summary>
        public bool? DoAvoidCrossingPerimetersOver { get; init; } = null;

        /// <summary>
        /// * Avoid Crossing Inner Offset Coeff - Not nullable
        /// </summary>
        public double AvoidCrossingInnerOffsetCoeff { get; init; }

        /// <summary>
        /// * Avoid Crossing Inner Offset Coeff - override; Nullable
        /// </summary>
        public double? AvoidCrossingInnerOffsetCoeffOver { get; init; } = null;

        /// <summary>
        /// * Avoid Crossing Outer Offset Coeff - Not nullable
        /// </summary>
        public double AvoidCrossingOuterOffsetCoeff { get; init; }

        /// <summary>
        /// * Avoid Crossing Outer Offset Coeff - override; Nullable
        /// </summary>
        public double? AvoidCrossingOuterOffsetCoeffOver { get; init; } = null;

        /// <summary>
        /// * Do Retract Only When Crossing Perimeters - Not nullable
        /// </summary>
        public bool DoRetractOnlyWhenCrossingPerimeters { get; init; }

        /// <summary>
        /// * Do Retract Only When Crossing Perimeters - override; Nullable
        /// </summary>
        public bool? DoRetractOnlyWhenCrossingPerimetersOver { get; init; } = null;

        /// <summary>
        /// * Do Retract On Layer Change - Not nullable
        /// </summary>
        public bool DoRetractOnLayerChange { get; init; }

        /// <summary>
        /// * Do Retract On Layer Change - override; Nullable
        /// </summary>
        public bool? DoRetractOnLayerChangeOver { get; init; } = null;

        /// <summary>
        /// * Do Coast At End - Not nullable
        /// </summary>
        public bool DoCoastAtEnd { get; init; }

        /// <summary>
        /// * Do Coast At End - override; Nullable
        /// </summary>
        public bool? DoCoastAtEndOver { get; init; } = null;

        /// <summary>
        /// * Do Wipe Nozzle
        /// </summary>
        public bool DoWipeNozzle { get; init; }

        /// <summary>
        /// * Do Wipe Nozzle - override; Nullable
        /// </summary>
        public bool? DoWipeNozzleOver { get; init; } = null;
        #endregion

        #region Other
        /// <summary>
        /// * Infill Extension Into Perimeters
        /// </summary>
        public double InfillExtensionIntoPerimeters { get; init; } = 0;

        /// <summary>
        /// * Infill Extension Into Perimeters - override; Nullable
        /// </summary>
        public double? InfillExtensionIntoPerimetersOver { get; init; } = null;

        /// <summary>
        /// * Min Layer Time For Slowing - Not nullable
        /// </summary>
        public int MinLayerTimeForSlowing { get; init; } = 0;

        /// <summary>
        /// * Min Layer Time For Slowing - override; Nullable
        /// </summary>
        public int? MinLayerTimeForSlowingOver { get; init; } = null;

        /// <summary>
        /// TrimGap ratio
        /// </summary>
        public double TrimGapRatio { get; init; } = 0.9;

        /// <summary>
        /// TrimGap override; Nullable
        /// </summary>
        public double? TrimGapRatioOver { get; init; } = null;
        #endregion

        #region GCodes

        /// <summary>
        /// * Start GCode
        /// </summary>
        public string StartGcode { get; init; } = null;

        /// <summary>
        /// * Start GCode override; Nullable
        /// </summary>
        public string StartGcodeOver { get; init; } = null;

        /// <summary>
        /// * End GCode
        /// </summary>
        public string EndGCode { get; init; } = null;

        /// <summary>
        /// * End GCode override; Nullable
        /// </summary>
        public string EndGCodeOver { get; init; } = null;
        #endregion

        /// <summary>
        /// * Profile's description
        /// </summary>
        public string Description { get; init; } = null;

        /// <summary>
        /// * Profile's description override; Nullable
        /// </summary>
        public string DescriptionOver { get; init; } = null;

        /// <summary>
        /// Generate overhang Insets
        /// </summary>
        public bool GenerateOverhangInsets { get; init; } = false;
    }
}
