using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.Entities
{
    public partial class Profile : ISetting
    {
        #region Множество всегда задействованных значений

        /// <summary>
        /// Сбрасывает все нестандартные переменные
        /// </summary>
        public virtual void ResetChanges()
        {
            //{PROFILE.NAMEOVER: Наименование Over}
            NameOver = null;
            //{PROFILE.ISUNIVERSALOVER: Признак универсальности Over=}
            IsUniversalOver = null;

            //{CPCOLLECTION.B_GENERATEBRIMOVER: Нужно ли формировать брим Over=}
            GenerateBrimOver = null;
            //{CPCOLLECTION.B_GENERATEBRIMINHOLESOVER: Нужно ли формировать брим внутри отверстий Over=}
            GenerateBrimInHolesOver = null;
            //{CPCOLLECTION.B_BRIMEWCOEFFOVER: Коэффициент брима Over=}
            BrimEWCoeffOver = null;
            //{CPCOLLECTION.B_BRIMEXTRUSIONMULTPOVER: Коэффициент расхода брима Over=}
            BrimExtrusionMultPOver = null;
            //{CPCOLLECTION.B_BRIMLOOPSOVER: Количество слоёв брима Over=}
            BrimLoopsOver = null;
            //{CPCOLLECTION.B_BRIMDISTANCETOPARTOVER: Расстояние от печатаемой детали Over=}
            BrimDistanceToPartOver = null;
            //{CPCOLLECTION.D_INFILLFCELLULAREWOVER: Толщина печати волокном для инфилла Over=}
            InfillFCellularEWOver = null;
            //{CPCOLLECTION.D_INFILLFCELLULAREXTRUSIONPFPERCENTOVER: Коэффициент расхода волокна для инфилла Over=}
            InfillFCellularExtrusionFPercentOver = null;
            //{CPCOLLECTION.D_INFILLFCELLULARSPEEDCOEFFOVER: Коэффициент скорости печати волокном для инфилла Over=}
            InfillFCellularSpeedCoeffOver = null;
            //{CPCOLLECTION.D_INFILLFCELLULARMINSEGMENTLENGTHOVER: Минимальная длина печати синия волокном при формировании инфилла Over=}
            InfillFCellularMinSegmentLengthOver = null;
            //{CPCOLLECTION.D_INFILLFCELLULAREXTENDINTOPERIMETERSOVER: Максимальная величина затекания инфилла в периметры}
            InfillFCellularExtendIntoPerimetersOver = null;
            //{CPCOLLECTION.I_INFILLPCELLULAREXTRUSIONMULTPOVER: Коэффициент расхода пластика при печати инфилла}
            InfillPCellularExtrusionMultPOver = null;
            //{CPCOLLECTION.I_INFILLPCELLULAREWCOEFFOVER: Коэффициент ширины печати инфилла}
            InfillPCellularEWCoeffOver = null;
            //{CPCOLLECTION.I_INFILLPCELLULARFILLTYPEOVER: Тип инфилла}
            InfillPCellularFillTypeOver = null;
            //{CPCOLLECTION.I_INFILLPCELLULARFILLDENSITYOVER: Плотность инфилла пластиком}
            InfillPCellularFillDensityOver = null;
            //{CPCOLLECTION.I_INFILLPLGRIDANGLE1DEGREEOVER: Угол линий инфилла сетчатого типа}
            InfillPLateralGridAngle1DegreeOver = null;
            //{CPCOLLECTION.I_INFILLPLGRIDANGLE2DEGREEOVER: Угол линий поперечных инфиллу сетчатого типа}
            InfillPLateralGridAngle2DegreeOver = null;
            //{CPCOLLECTION.I_INFILLPLTRIANGLESSIDEANGLEDEGREEOVER : Угол треугольников треугольного инфилла}
            InfillPLateralTrianglesSideAngleDegreeOver = null;
            //{CPCOLLECTION.I_INFILLPLHONEYCOMBOVERHANGANGLEDEGREEOVER: Угол свеса шестиугольников инфилла типа "Улей"}
            InfillPLateralHoneycombOverhangAngleDegreeOver = null;
            //{CPCOLLECTION.I_INFILLPOCTAHEDRALCELLSSIDEANGLEDEGREEOVER: Угол сторон восьмиугольников инфилла типа "октагональные ячейки"}
            InfillPOctahedralCellsSideAngleDegreeOver = null;
            //{CPCOLLECTION.I_INFILLPOCTAHEDRALCELLSMINLAYEROVERLAPPERCENTOVER: Минимально допустимое перекрытие соседних нитей инфилла типа "октагональные ячейки" по ширине соседнего слоя}
            InfillPOctahedralCellsMinLayerOverlapPercentOver = null;
            //{CPCOLLECTION.I_INFILLPCUBOIDALCELLSHEIGHTRATIOOVER: Коэффициент высоты ребер у инфилла типа "Прямоугольные ячейки"}
            InfillPCuboidalCellsHeightRatioOver = null;
            //{CPCOLLECTION.I_INFILLPCELLULARFILLANGLEOVER: Угол заполнения по оси Z (антивыгиб) для инфилла}
            InfillPCellularFillAngleOver = null;
            //{CPCOLLECTION.I_INFILLPCELLULARFILLANGLESTEPOVER: Шаг заполнения по оси Z(антивыгиб) для инфилла}
            InfillPCellularFillAngleStepOver = null;
            //{CPCOLLECTION.I_INFILLPCELLULARSPEEDOVER: Скорость печати инфилла пластиком}
            InfillPCellularSpeedOver = null;

            //{CPCOLLECTION.P_INSET0EXTRUSIONMULTPOVER: Коэффициент ширины печати первого контура}
            Inset0ExtrusionMultPOver = null;
            //{CPCOLLECTION.P_INSET0EWCOEFFOVER: Коэффициент ширины печати первого контура}
            Inset0EWCoeffOver = null;
            //{CPCOLLECTION.P_INSET0COUNTOVER: Количество первых контуров}
            Inset0CountOver = null;
            //{CPCOLLECTION.P_INSET0SPEEDOVER: Скорость печати первых контуров}
            Inset0SpeedOver = null;

            //{CPCOLLECTION.I_OUTERCONTOUREXPANSIONOVER: Величина отхода контура}
            OuterContourExpansionOver = null;
            //{CPCOLLECTION.I_HOLESEXPANSIONOVER: Величина отхода контура отверстий}
            HolesExpansionOver = null;

            //{CPCOLLECTION.FL_EXTRUSIONMULTPOVER: Коэффициент ширины печати внешних контуров}
            FLExtrusionMultPOver = null;
            //{CPCOLLECTION.FL_EWCOEFFOVER: Коэффициент ширины печати внешних контуров}
            FLEWCoeffOver = null;
            //{CPCOLLECTION.FL_THICKNESSOVER: Толщина первого слоя}
            FLThicknessOver = null;
            //{CPCOLLECTION.FL_SPEEDOVER: Скорость печати первого слоя}
            FLSpeedOver = null;

            //{CPCOLLECTION.M_GENERATESUPPORTTOPINTERFACEOVER: Нужно ли формировать верхние слои поддержек Over=}
            GenerateSupportTopInterfaceOver = null;
            //{CPCOLLECTION.M_GENERATESUPPORTBOTTOMINTERFACEOVER: Нужно ли формировать нижние слои поддержек Over=}
            GenerateSupportBottomInterfaceOver = null;
            //{CPCOLLECTION.M_SUPPORTTOPINTERFACELAYERCOUNTOVER: Количество верхних слоёв поддержек Over=}
            SupportTopInterfaceLayerCountOver = null;
            //{CPCOLLECTION.M_SUPPORTBOTTOMINTERFACELAYERCOUNTOVER: Количество нижних слоёв поддержек Over=}
            SupportBottomInterfaceLayerCountOver = null;
            //{CPCOLLECTION.M_SUPPORTINTERFACEEXTRUSIONMULTRPOVER: Коэффициент расхода интерфейсного слоя Over=}
            SupportInterfaceExtrusionMultrPOver = null;
            //{CPCOLLECTION.M_SUPPORTINTERFACESHELLLOOPSCOUNTOVER: Количество периметров интерфейсного слоя Over=}
            SupportInterfaceShellLoopsCountOver = null;
            //{CPCOLLECTION.M_SUPPORTINTERFACEEWCOEFFOVER: Коэффициент ширины печати интерфейсного слоя Over=}
            SupportInterfaceEWCoeffOver = null;
            //{CPCOLLECTION.M_SUPPORTINTERFACEFILLDENSITYOVER: Плотность заполнения интерфейсных слоёв Over=}
            SupportInterfaceFillDensityOver = null;
            //{CPCOLLECTION.M_SUPPORTINTERFACESPEEDOVER: Скорость печати интерфейсного слоя}
            SupportInterfaceSpeedOver = null;
            // The tree support interface infill type sits with the classic interface settings but
            // is cleared here too. The hybrid and organic tree variants have their own interface
            // types, further down, that are reset separately.
            TreeInterfaceSupportInfillTypeOver = null;

            //{CPCOLLECTION.E_MACROLAYERHEIGHTOVER: Высота макрослоя Over=}
            MacroLayerHeightOver = null;
            //{CPCOLLECTION.E_INSET0RATIOTOMACROOVER: Соотношение высоты отдельного слоя к макрослою при печати первого контура Over=}
            Inset0RatioToMacroOver = null;
            //{CPCOLLECTION.E_INSETXPRATIOTOMACROOVER: Соотношение высоты отдельного слоя к макрослою при печати остальных контуров Over=}
            InsetXPRatioToMacroOver = null;
            //{CPCOLLECTION.E_INFILLRATIOTOMACROOVER: Соотношение высоты отдельного слоя к макрослою при печати инфилла Over=}
            InfillRatioToMacroOver = null;
            //{CPCOLLECTION.E_SUPPORTTHICKRATIOTOMACROOVER: Соотношение высоты отдельного слоя к макрослою при печати всего, что связанно с поддержками Over=}
            SupportThickRatioToMacroOver = null;
            //{CPCOLLECTION.E_DOZHOPOVER: Нужно ли включать подъём Z после печати макрослоя Over=}
            DoZHopOver = null;
            //{CPCOLLECTION.E_DOAVOIDCROSSINGPERIMETERSOVER: Нужно ли строить путь так, чтобы избегать контуров печати Over=}
            DoAvoidCrossingPerimetersOver = null;
            //{CPCOLLECTION.E_AVOIDCROSSINGINNEROFFSETCOEFFOVER: Коэффициент радиуса, прилегающего к соплу, внутри которого избегать пересечение периметров Over=}
            AvoidCrossingInnerOffsetCoeffOver = null;
            //{CPCOLLECTION.E_AVOIDCROSSINGOUTEROFFSETCOEFFOVER: Коэффициент радиуса, прилегающего к соплу, за которым разрешается пересекать периметры Over=}
            AvoidCrossingOuterOffsetCoeffOver = null;
            //{CPCOLLECTION.E_DORETRACTONLYWHENCROSSINGPERIMETERSOVER: Нужно ли ретрактить только при пересечении периметра Over=}
            DoRetractOnlyWhenCrossingPerimetersOver = null;
            //{CPCOLLECTION.E_DORETRACTONLAYERCHANGEOVER: Нужно ли производить ретракт при смене макрослоя Over=}
            DoRetractOnLayerChangeOver = null;
            //{CPCOLLECTION.E_DOCOASTATENDOVER: Нужно ли недодавливать нить и дотягивать экструдер в конце Over=}
            DoCoastAtEndOver = null;
            //{CPCOLLECTION.E_DOWIPENOZZLEOVER: Нужно ли протирать экструдер после смены макрослоя Over=}
            DoWipeNozzleOver = null;
            //{CPCOLLECTION.E_INFILLEXTENSIONINTOPERIMETERSOVER: Величина заезда инифилла в периметры (мм) Over=}
            InfillExtensionIntoPerimetersOver = null;
            //{CPCOLLECTION.E_MINLAYERTIMEFORSLOWINGOVER: Минимальное время на макрослой Over=}
            MinLayerTimeForSlowingOver = null;
            //{CPCOLLECTION.E_ENABLESLOWDOWNATSHORTPRINTTIMELAYEROVER: Разрешить снижение скорости печати при изготовлении детали на стадии короткого времени печати на слой Over=}
            EnableSlowDownAtShortPrintTimeLayerOver = null;
            //{CPCOLLECTION.E_MINPRINTSPEEDFORSLOWDOWNATSHORTPRINTTIMELAYEROVER: Минимальная скорость печати при замедлении из-за короткого времени печати на слой Over=}
            MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = null;
            //{CPCOLLECTION.E_TRIMGAPRATIOOVER: Коэффициент подмены стандартных пауз Over=}
            TrimGapRatioOver = null;
            //{CPCOLLECTION.E_STARTGCODEOVER: Стартовый G-code из слайсера Over=}
            StartGCodeOver = null;
            //{CPCOLLECTION.E_ENDGCODEOVER: Финишный G-code из слайсера Over=}
            EndGCodeOver = null;
            //{CPCOLLECTION.E_DESCRIPTIONOVER: Описание профиля Over=}
            DescriptionOver = null;
            //{PROFILE.GENERATEOVERHANGINSETSOVER: Генерировать свесы в контурах стенок на основе соотношения толщины мостика к высоте слоя})
            GenerateOverhangInsetsOver = null;
            //{CPCOLLECTION.OVERHANGINSETPFLOWMULTIPLIEROVER: Множитель расхода пластика для печати свесов }
            OverhangInsetPFlowMultiplierOver = null;
            //{CPCOLLECTION.OVERHANGINSETPSPEEDOVER: Скорость печати свесов в контурах стенок}
            OverhangInsetPSpeedOver = null;
            //{C_OTHER_PROFILE.GENERATEOVERHANGINFILLOVER: Нужно ли печатать свесы на основе инфилла}
            GenerateOverhangInfillOver = null;
            //{CPCOLLECTION.OVERHANGINFILLPTEMPERATURESHIFTOVER: Смещение температуры экструдера при печати на свесах в инфилле Over=}
            OverhangInfillTemperatureShiftOver = null;
            //{CPCOLLECTION.OVERHANGINFILLPEXTRUSIONMULTOVER: Коэффициент ширины печати свесов на основе инфилла}
            OverhangInfillPExtrusionMultOver = null;
            //{CPCOLLECTION.OVERHANGINFILLPSPEEDOVER: Скорость печати на свесах в инфилле}
            OverhangInfillPSpeedOver = null;
            //{CPCOLLECTION.OVERHANGINFILLPFANSPEEDOVER: Напряжение на вентиляторе при печати на свесах в инфилле Over=}
            OverhangInfillPFanSpeedOver = null;
            //{CPCOLLECTION.OVERHANGINFILLPOVERRIDEFANSPEEDOVER: Нужно ли переопределять скорость вентилятора при печати свесов в инфилле Over=}
            OverhangInfillPOverrideFanSpeedOver = null;
            //{CPCOLLECTION.INSETXPEXTRUSIONMULTPOVER: Коэффициент ширины печати второго и внешних контуров}
            InsetXPExtrusionMultPOver = null;
            //{CPCOLLECTION.INSETXPEWCOEFFOVER: Коэффициент ширины печати второго и внешних контуров}
            InsetXPEWCoeffOver = null;
            //{CPCOLLECTION.INSETXPCOUNTOVER: Количество контуров}
            InsetXPCountOver = null;
            //{CPCOLLECTION.INSETXPSPEEDOVER: Скорость печати остальных контуров}
            InsetXPSpeedOver = null;
            //{CPCOLLECTION.FIBERDOZHOPAFTERCUTOVER: ПОКА НЕ ИСПОЛЬЗУЕТСЯ}
            FiberDoZHopAfterCutOver = null;
            //{CPCOLLECTION.FIBERPRINTORDEROVER: Порядок печати волокна при заполнении волокном полигонов}
            FiberPrintOrderOver = null;
            //{CPCOLLECTION.FIBERSTARTMAXSPEEDOVER: Максимальная допустимая скорость спуска головки с волокном в начале волокна Over=}
            FiberStartMaxSpeedOver = null;
            //{CPCOLLECTION.FIBERSTARTMINSPEEDOVER: Скорость спуска головки с волокном в начале волокна Over=}
            FiberStartMinSpeedOver = null;
            //{CPCOLLECTION.FIBERSTARTMINLIMITSPEEDOVER: Минимальная допустимая скорость спуска головки с волокном в начале волокна Over=}
            FiberStartMinLimitSpeedOver = null;
            //{CPCOLLECTION.FIBERNORMALMAXSPEEDOVER: Максимальная допустимая скорость спуска головки с волокном в середине волокна Over=}
            FiberNormalMaxSpeedOver = null;
            //{CPCOLLECTION.FIBERNORMALMINSPEEDOVER: Скорость спуска головки с волокном в середине волокна Over=}
            FiberNormalMinSpeedOver = null;
            //{CPCOLLECTION.FIBERNORMALMINLIMITSPEEDOVER: Минимальная допустимая скорость спуска головки с волокном в середине волокна Over=}
            FiberNormalMinLimitSpeedOver = null;
            //{CPCOLLECTION.FIBERFINISHMAXSPEEDOVER: Максимальная допустимая скорость спуска головки с волокном в конце волокна Over=}
            FiberFinishMaxSpeedOver = null;
            //{CPCOLLECTION.FIBERFINISHMINSPEEDOVER: Скорость спуска головки с волокном в конце волокна Over=}
            FiberFinishMinSpeedOver = null;
            //{CPCOLLECTION.FIBERFINISHMINLIMITSPEEDOVER: Минимальная допустимая скорость спуска головки с волокном в конце волокна Over=}
            FiberFinishMinLimitSpeedOver = null;
            //{CPCOLLECTION.OVERRIDECORRECTIONSEGMENTSPEEDOVER: Используется кастомная скорость передвижения головки с волокном при подъеме и сборке угла Over=}
            OverrideCorrectionSegmentSpeedOver = null;
            //{CPCOLLECTION.CORRECTIONMOVESPEEDOVER: Кастомная скорость передвижения головки с волокном при подъеме и сборке угла Over=}
            CorrectionMoveSpeedOver = null;
            //{CPCOLLECTION.CORRECTIONMOVEFIBERFEEDRATEOVER: Подача волокна (F) для предварительно зафиксированных движений Over=}
            CorrectionMoveFiberFeedrateOver = null;
            //{CPCOLLECTION.FIBERMINRADIUSOVER: Минимальный радиус изгиба головки с волокном для отсекания короткого волокна Over=}
            FiberMinRadiusOver = null;
            //{CPCOLLECTION.FIBERMAXARCSEGMENTLENGTHOVER: Ограничение длины выводимой дуги волокна Over=}
            FiberMaxArcSegmentLengthOver = null;
            //{CPCOLLECTION.FIBERSTARTLENGTHOVER: Длина разрешенного "старта" печати волокна с выдавливанием пластика Over=}
            FiberStartLengthOver = null;
            //{CPCOLLECTION.FIBERSLOWLENGTHOVER: Длина замедления в начале печати волокном Over=}
            FiberSlowLengthOver = null;
            //{CPCOLLECTION.FIBERTENSIONLENGTHOVER: Длина контролируемого подъема для снижения усадки волокна при отрезе Over=}
            FiberTensionLengthOver = null;
            //{CPCOLLECTION.FIBERTENSIONFEEDRATEOVER: Скорость подъема (F) и скорость подачи на подъёме для контролируемого подъема Over=}
            FiberTensionFeedrateOver = null;
            //{CPCOLLECTION.FIBERTENSIONRELEASEFRACTIONOVER: Соотношение подачи волокна к контролируемому подъему головки с волокном при сборке угла Over=}
            FiberTensionReleaseFractionOver = null;
            //{CPCOLLECTION.FIBERAFTERCUTEXTRUSIONMULTPOVER: Коэффициент ширины печати волокном после отрезки первого волокна 1.0 Over=}
            FiberAfterCutExtrusionMultPOver = null;
            //{CPCOLLECTION.GENERATEFIBERINFILLOVER: Нужно ли печатать волокном инфилл Over=}
            GenerateFiberInfillOver = null;
            //{CPCOLLECTION.INFILLFTYPEOVER: Тип заполнения инфилла волокном Over=}
            InfillFTypeOver = null;
            //{CPCOLLECTION.INFILLFRHOMBICFILLDENSITYOVER: Плотность инфилла-ромбом волокном Over=}
            InfillFRhombicFillDensityOver = null;
            //{CPCOLLECTION.INFILLFRHOMBICFIRSTRIBANGLEOVER: Первый угол ребра инфилла-ромбом волокном Over=}
            InfillFRhombicFirstRibAngleOver = null;
            //{CPCOLLECTION.INFILLFRHOMBICSECONDRIBANGLEOVER: Второй угол ребра инфилла-ромбом волокном Over=}
            InfillFRhombicSecondRibAngleOver = null;
            //{CPCOLLECTION.INFILLFANISOGRIDFILLDENSITYOVER: Плотность заполнения внутренней части инфилла сеткой волокном Over=}
            InfillFAnisogridFillDensityOver = null;
            //{CPCOLLECTION.INFILLFANISOGRIDFILLANGLEOVER: Угол заполнения внутренней части инфилла сеткой волокном Over=}
            InfillFAnisogridFillAngleOver = null;
            //{CPCOLLECTION.INFILLFANISOGRIDRIBSANGLEOVER: Угол ребер инфилла сеткой волокном Over=}
            InfillFAnisogridRibsAngleOver = null;
            //{CPCOLLECTION.INFILLFISOGRIDFILLDENSITYOVER: Плотность инфилла-сеткой волокном Over=}
            InfillFIsogridFillDensityOver = null;
            //{CPCOLLECTION.INFILLFISOGRIDFILLANGLEOVER: Угол ребер инфилла-сетки волокном Over=}
            InfillFIsogridFillAngleOver = null;
            //{CPCOLLECTION.INFILLFTETRAGRIDFILLDENSITYOVER: Плотность заполнения внутренней части инфилла тетрагридом волокном Over=}
            InfillFTetragridFillDensityOver = null;
            //{CPCOLLECTION.INFILLFTETRAGRIDFILLANGLEOVER: Угол заполнения внутренней части инфилла тетрагридом волокном Over=}
            InfillFTetragridFillAngleOver = null;
            //{CPCOLLECTION.INFILLFTETRAGRIDRIBSANGLEOVER: Угол ребер инфилла тетрагридом волокном Over=}
            InfillFTetragridRibsAngleOver = null;
            //{CPCOLLECTION.INFILLFTETRAGRIDSIDEANGLEOVER: Угол внутренних сторон тетрагрида инфилла тетрагридом волокном Over=}
            InfillFTetragridSideAngleOver = null;
            // The solid fiber infill angle list is cleared with the other fiber infill overrides.
            // ResetChangesSetup also clears it, so a linked-setup reset drops any custom angle
            // list as well.
            InfillFSolidAngleListOver = null;
            //{CPCOLLECTION.INFILLFANISOGRIDRIBPLACEMENTOVER: Размещение внешних ребер у инфилла тетрагридом}
            InfillFAnisogridRibPlacementOver = null;
            //{CPCOLLECTION.GENERATEFIBERPERIMETERSOVER: Нужно ли печатать волокном периметры Over=}
            GenerateFiberPerimetersOver = null;
            //{CPCOLLECTION.INSETFOUTERCOUNTOVER: Количество контуров волокном наружу Over=}
            InsetFOuterCountOver = null;
            //{CPCOLLECTION.INSETFINNERCOUNTOVER: Количество контуров волокном внутрь Over=}
            InsetFInnerCountOver = null;
            //{CPCOLLECTION.INSETXPOUTERWITHFIBERCOUNTOVER: Количество контуров пластиком наружу при печати волокном внутрь Over=}
            InsetXPOuterWithFiberCountOver = null;
            //{CPCOLLECTION.INSETXPINNERWITHFIBERCOUNTOVER: Количество контуров пластиком внутрь при печати волокном наружу Over=}
            InsetXPInnerWithFiberCountOver = null;
            //{CPCOLLECTION.INSETXFEWOVER: Толщина печати волокном для контура-периметра Over=}
            InsetXFEWOver = null;
            //{CPCOLLECTION.INSETXFEXTRUSIONPFPERCENTOVER: Коэффициент расхода волокна для контура-периметра Over=}
            InsetXFExtrusionFPercentOver = null;
            //{CPCOLLECTION.INSETXFSPEEDCOEFFOVER: Коэффициент скорости печати волокном для контура-периметра Over=}
            InsetXFSpeedCoeffOver = null;
            //{CPCOLLECTION.MINIMUMPERIMETERLENGTHOVER: Минимальная длина замкнутого контура волокном}
            MinimumPerimeterLengthOver = null;
            //{CPCOLLECTION.F_GENERATESKIRTOVER: Нужно ли формировать скирт Over=}
            GenerateSkirtOver = null;
            //{CPCOLLECTION.F_SKIRTEXTRUSIONMULTPOVER: Коэффициент расхода скирта Over=}
            SkirtExtrusionMultPOver = null;
            //{CPCOLLECTION.F_SKIRTDISTANCEOVER: Расстояния скирта от печатаемой детали Over=}
            SkirtDistanceOver = null;
            //{CPCOLLECTION.F_SKIRTLOOPSOVER: Количество контуров скирта Over=}
            SkirtLoopsOver = null;
            //{CPCOLLECTION.SF_INFILLFSOLIDEWOVER: Толщина печати волокном для инфилла, заменяющего пластик Over=}
            InfillFSolidEWOver = null;
            //{CPCOLLECTION.SF_INFILLFSOLIDEXTRUSIONPFPERCENTOVER: Коэффициент расхода волокна для инфилла, заменяющего пластик Over=}
            InfillFSolidExtrusionFPercentOver = null;
            //{CPCOLLECTION.SF_INFILLFSOLIDSPEEDCOEFFOVER: Коэффициент скорости печати волокном для инфилла, заменяющего пластик Over=}
            InfillFSolidSpeedCoeffOver = null;
            //{CPCOLLECTION.SF_INFILLFSOLIDMINSEGMENTLENGTHOVER: Минимальная длина печати волокном при формировании инфилла, заменяющего пластик Over=}
            InfillFSolidMinSegmentLengthOver = null;
            //{CPCOLLECTION.SF_INFILLFSOLIDEXTENDINTOPERIMETERSOVER: Максимальная величина заезда инфилла в периметры, заменяющего пластик Over=}
            InfillFSolidExtendIntoPerimetersOver = null;
            //{CPCOLLECTION.SF_INFILLPSOLIDEXTRUSIONMULTPOVER: Коэффициент расхода пластика при печати инфилла, заменяющего пластик Over=}
            InfillPSolidExtrusionMultPOver = null;
            //{CPCOLLECTION.SF_INFILLPSOLIDEWCOEFFOVER: Коэффициент ширины печати инфилла, заменяющего пластик Over=}
            InfillPSolidEWCoeffOver = null;
            //{CPCOLLECTION.SF_INFILLSBOTTOMTOPLAYERCOUNTOVER: Количество слоёв инфилла, заменяющего пластик Over=}
            InfillSBottomTopLayerCountOver = null;
            //{CPCOLLECTION.SF_INFILLPSOLIDFILLANGLEOVER: Угол заполнения по оси Z (антивыгиб) для инфилла, заменяющего пластик Over=}
            InfillPSolidFillAngleOver = null;
            //{CPCOLLECTION.SF_INFILLPSOLIDFILLANGLESTEPOVER: Шаг заполнения по оси Z(антивыгиб) для инфилла, заменяющего пластик Over=}
            InfillPSolidFillAngleStepOver = null;
            //{CPCOLLECTION.SF_INFILLPSOLIDDOTHINLAYERSONTOPOVER: Нужно ли учитывать тонкие слои сверху при заполнении инфиллом, заменяющим пластик Over=}
            InfillPSolidDoThinLayersOnTopOver = null;
            //{CPCOLLECTION.SF_INFILLPSOLIDSPEEDOVER: Скорость печати инфилла пластиком, заменяющего волокно Over=}
            InfillPSolidSpeedOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный верхний сплошной слой - тип инфилла Over=}
            TopMostSkinInfillPatternOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный верхний сплошной слой - коэффициент расхода Over=}
            TopMostSkinExtrusionMultPOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный верхний сплошной слой - коэффициент ширины печати Over=}
            TopMostSkinEWCoeffOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный верхний сплошной слой - скорость печати}
            TopMostSkinSpeedOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный верхний сплошной слой - угол заполнения инфиллом Over=}
            TopMostSkinInfillAngleOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный верхний сплошной слой - величина влезания инфилла в периметр Over=}
            TopMostSkinInfillExtendIntoPerimeterRatioOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Верхний сплошной слой - тип инфилла Over=}
            TopIntermediateSkinInfillPatternOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Верхний сплошной слой - коэффициент расхода Over=}
            TopIntermediateSkinExtrusionMultPOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Верхний сплошной слой - коэффициент ширины печати Over=}
            TopIntermediateSkinEWCoeffOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Верхний сплошной слой - скорость печати}
            TopIntermediateSkinSpeedOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Верхний сплошной слой - угол заполнения инфиллом Over=}
            TopIntermediateSkinInfillAngleOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Верхний сплошной слой - величина влезания инфилла в периметр Over=}
            TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Сплошной слой - тип инфилла Over=}
            BottomSkinInfillPatternOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Сплошной слой - коэффициент расхода Over=}
            BottomSkinExtrusionMultPOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Сплошной слой - коэффициент ширины печати Over=}
            BottomSkinEWCoeffOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Сплошной слой - скорость печати}
            BottomSkinSpeedOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Сплошной слой - угол заполнения инфиллом Over=}
            BottomSkinInfillAngleOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Сплошной слой - величина влезания инфилла в периметр Over=}
            BottomSkinInfillExtendIntoPerimeterRatioOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: На этом значении отделяется (может не сработать) нижний слой сплошного заполнения Over=}
            NozzleContactRadiusOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: На этом значении удаляется в отдельный слой верхний слой сплошного заполнения, который поддерживается сплошным заполнением Over=}
            NozzleContactRadiusExtendedOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный нижний сплошной слой - тип инфилла Over=}
            BottomMostSkinInfillPatternOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный нижний сплошной слой - коэффициент расхода Over=}
            BottomMostSkinExtrusionMultPOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный нижний сплошной слой - коэффициент ширины печати Over=}
            BottomMostSkinEWCoeffOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный нижний сплошной слой - минимальная x-y ширина Over=}
            BottomMostSkinEWMMOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный нижний сплошной слой - скорость печати}
            BottomMostSkinSpeedOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный нижний сплошной слой - угол заполнения инфиллом Over=}
            BottomMostSkinInfillAngleOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Отдельный нижний сплошной слой - величина влезания инфилла в периметр Over=}
            BottomMostSkinInfillExtendIntoPerimeterRatioOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - тип инфилла Over=}
            BottomIntermediateSkinInfillPatternOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - коэффициент расхода Over=}
            BottomIntermediateSkinExtrusionMultPOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - коэффициент ширины печати Over=}
            BottomIntermediateSkinEWCoeffOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - минимальная x-y ширина Over=}
            BottomIntermediateSkinEWMMOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - скорость печати}
            BottomIntermediateSkinSpeedOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - угол заполнения инфиллом Over=}
            BottomIntermediateSkinInfillAngleOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - шаг угла заполнения инфиллом Over=}
            BottomIntermediateSkinInfillAngleStepOver = null;
            //{CPCOLLECTION.PERIMETERSPEARATINGOVER: Нижний сплошной слой - величина влезания инфилла в периметр Over=}
            BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = null;
            //{CPCOLLECTION.BRIDGEINFILLPATTERNOVER: Тип заполнения для инфилла при печати мостика Over=}
            BridgeInfillPatternOver = null;
            //{CPCOLLECTION.BRIDGEEXTRUSIONMULTPOVER: Коэффициент ширины печати мостика Over=}
            BridgeExtrusionMultPOver = null;
            //{CPCOLLECTION.BRIDGEEWCOEFFOVER: Коэффициент ширины печати мостика Over=}
            BridgeEWCoeffOver = null;
            //{CPCOLLECTION.BRIDGEEWMMOVER: Минимальная ширины печати экструзии мостика Over=}
            BridgeEWMMOver = null;
            //{CPCOLLECTION.BRIDGESPEEDOVER: Скорость печати мостика Over=}
            BridgeSpeedOver = null;
            //{CPCOLLECTION.BRIDGEINFILLANGLEOVER: Угол заполнения мостика Over=}
            BridgeInfillAngleOver = null;
            //{CPCOLLECTION.BRIDGEINFILLEXTENDINTOPERIMETERRATIOOVER: Отношение влезания инфилла в периметр Over=}
            BridgeInfillExtendIntoPerimeterRatioOver = null;

            //{CPCOLLECTION.OVERHANGINFILLPATTERNOVER: Тип заполнения для инфилла при печати на свесах Over=}
            OverhangInfillPatternOver = null;
            //{CPCOLLECTION.OVERHANGEXTRUSIONMULTPOVER: Коэффициент ширины печати на свесах Over=}
            OverhangExtrusionMultPOver = null;
            //{CPCOLLECTION.OVERHANGEWCOEFFOVER: Коэффициент ширины печати на свесах Over=}
            OverhangEWCoeffOver = null;
            //{CPCOLLECTION.OVERHANGEWMMOVER: Минимальная ширины печати на свесах Over=}
            OverhangEWMMOver = null;
            //{CPCOLLECTION.OVERHANGSPEEDOVER: Скорость печати на свесах Over=}
            OverhangSpeedOver = null;
            //{CPCOLLECTION.PERCENT10OVERHANGSPEEDOVER: Скорость печати на свесах при соотношении вздыбившейся нити по Z к ширине печати в 10% Over=}
            Percent10OverhangSpeedOver = null;
            //{CPCOLLECTION.PERCENT25OVERHANGSPEEDOVER: Скорость печати на свесах при соотношении вздыбившейся нити по Z к ширине печати в 25% Over=}
            Percent25OverhangSpeedOver = null;
            //{CPCOLLECTION.PERCENT50OVERHANGSPEEDOVER: Скорость печати на свесах при соотношении вздыбившейся нити по Z к ширине печати в 50% Over=}
            Percent50OverhangSpeedOver = null;
            //{CPCOLLECTION.PERCENT75OVERHANGSPEEDOVER: Скорость печати на свесах при соотношении вздыбившейся нити по Z к ширине печати в 75% Over=}
            Percent75OverhangSpeedOver = null;
            //{CPCOLLECTION.PERCENT100OVERHANGSPEEDOVER: Скорость печати на свесах при соотношении вздыбившейся нити по Z к ширине печати в 100% Over=}
            Percent100OverhangSpeedOver = null;
            //{CPCOLLECTION.ENABLESLOWDOWNATOVERHANGOVER: Разрешить снижение скорости печати при печати на свесах Over=}
            EnableSlowDownAtOverhangOver = null;
            //{CPCOLLECTION.ENABLESLOWDOWNATPREDICTEDWALLCURLOVER: Разрешить снижение скорости печати в зонах предсказанного изгиба стенок Over=}
            EnableSlowDownAtPredictedWallCurlOver = null;

            //{CPCOLLECTION.ENABLEWALLSPEEDSMOOTHINGOVER: Включить сглаживание скорости стенок}
            EnableWallSpeedSmoothingOver = null;
            //{CPCOLLECTION.WALLSPEEDSMOOTHINGCOEFFICIENTOVER: Коэффициент сглаживания скорости стенок}
            WallSpeedSmoothingCoefficientOver = null;

            //{CPCOLLECTION.ENABLEHEIGHTSLOWDOWNOVER: Включить снижение скорости на высоте}
            EnableHeightSlowdownOver = null;
            //{CPCOLLECTION.SLOWDOWNSTARTHEIGHTOVER: Высота начала снижения скорости}
            SlowdownStartHeightOver = null;
            //{CPCOLLECTION.WIPESPEEDPERCENTOVER: Процент скорости вытирания сопла}
            WipeSpeedPercentOver = null;
            //{CPCOLLECTION.USECURRENTPRINTSPEEDFORWIPEOVER: Использовать текущую скорость печати для вытирания}
            UseCurrentPrintSpeedForWipeOver = null;
            //{CPCOLLECTION.SLOWDOWNSTARTSPEEDOVER: Начальная скорость при снижении}
            SlowdownStartSpeedOver = null;
            //{CPCOLLECTION.SLOWDOWNENDHEIGHTOVER: Высота окончания снижения скорости}
            SlowdownEndHeightOver = null;
            //{CPCOLLECTION.SLOWDOWNENDSPEEDOVER: Конечная скорость при снижении}
            SlowdownEndSpeedOver = null;

            // The overhang infill angle and its extend ratio are cleared together with the
            // overhang pattern, width and speed overrides above.
            OverhangInfillAngleOver = null;
            OverhangInfillExtendIntoPerimeterRatioOver = null;

            // This group covers the solid plastic fill used where fiber is replaced. It is cleared
            // separately from the plain InfillPSolid overrides above, so both groups must be reset
            // to return that area fully to defaults.
            ReplaceFiberPlasticSolidInfillPatternOver = null;
            ReplaceFiberPlasticSolidExtrusionMultPOver = null;
            ReplaceFiberPlasticSolidEWCoeffOver = null;
            ReplaceFiberPlasticSolidEWMMOver = null;
            ReplaceFiberPlasticSolidSpeedOver = null;
            ReplaceFiberPlasticSolidInfillAngleOver = null;
            ReplaceFiberPlasticSolidInfillAngleStepOver = null;
            ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = null;

            // The micro infill overrides form their own group and are not tied to the cellular or
            // solid infill overrides.
            InfillPMicroFillPatternOver = null;
            InfillPMicroExtrusionMultPOver = null;
            InfillPMicroSpeedOver = null;
            InfillPMicroFillAngleOver = null;
            InfillPMicroFillAngleStepOver = null;
            InfillPMicroInfillExtendIntoPerimeterRatioOver = null;

            // Gap fill overrides: the enable flag, flow ratio, width tolerance, minimum length and
            // speed are cleared as one group.
            GapFillEnabledOver = null;
            GapFillFlowRatioOver = null;
            GapFillWidthTransitionToleranceOver = null;
            GapFillMinLengthOver = null;
            GapFillSpeedOver = null;

            // The wall transition and minimum width overrides are cleared along with the classic
            // generator switch. A default generator choice therefore applies with default
            // thresholds.
            WallTransitioningThresholdAngleOver = null;
            WallTransitioningFilterMarginOver = null;
            WallTransitionLengthOver = null;
            WallDistributionCountOver = null;
            MinimumWallWidthOver = null;
            MinimumFeatureSizeOver = null;
            UseClassicWallGeneratorOver = null;

            // The general support overrides are cleared here. Only GenerateSupportOver is also
            // reset by ResetChangesSetup.
            GenerateSupportOver = null;
            SupportExtrusionMultPOver = null;
            SupportEWCoeffOver = null;
            SupportFillTypeOver = null;
            SupportFillDensityOver = null;
            ClassicSupportBaseFillAngleOver = null;
            SupportShellLoopsCountOver = null;
            SupportSpeedOver = null;
            SupportDoAirgapsOver = null;
            SupportAirGapTopOver = null;
            SupportAirGapBottomOver = null;
            ClassicSupportXYDistanceOver = null;
            ClassicSupportExpansionOver = null;
            TreeSupportExpansionOver = null;
            SelfSupportDistanceCoeffOver = null;

            // The internal support switch is cleared separately from the general support switch.
            GenerateInternalSupportOver = null;

            // The wipe tower position, size and loop overrides are cleared here. Its print speed
            // override is cleared further down, next to the organic tree settings.
            GenerateWipeTowerOver = null;
            WipeTowerPosXOver = null;
            WipeTowerPosYOver = null;
            WipeTowerWidthOver = null;
            WipeTowerLengthOver = null;
            WipeTowerLoopsCountOver = null;
            WipeTowerBrimLoopsCountOver = null;

            // The separate top and bottom solid layer counts are cleared here, in addition to the
            // combined count cleared earlier.
            InfillSTopLayerCountOver = null;
            InfillSBottomLayerCountOver = null;

            // The support type and style selectors are cleared before the per-style settings. With
            // no override, each selector falls back to the inherited choice.
            CurrentTreeSupportStyleOver = null;
            CurrentSupportTypeOver = null;
            CurrentNormalSupportStyleOver = null;

            // The classic support mode, body infill type and first layer gap overrides are
            // cleared.
            ClassicSupportModeOver = null;
            ClassicSupportBodyInfillTypeOver = null;
            SupportObjectFirstLayerGapOver = null;

            // Tree support geometry overrides: threshold, branch spacing, diameter, angles and XY
            // distance.
            TreeSupportThresholdAngleOver = null;
            TreeSupportBranchDistanceOver = null;
            TreeSupportBranchDiameterOver = null;
            TreeSupportBranchAngleOver = null;
            TreeSupportBranchDiameterAngleOver = null;
            TreeSupportXYDistanceOver = null;

            // The brim overrides for tree and classic support are cleared in pairs, each auto-brim
            // flag next to its width.
            TreeSupportAutoBrimOver = null;
            ClassicSupportAutoBrimOver = null;
            TreeSupportBrimWidthOver = null;
            ClassicSupportBrimWidthOver = null;
            TreeSupportTopZDistanceOver = null;
            TreeSupportBottomZDistanceOver = null;
            TreeSupportUseIndependentLayerHeightOver = null;
            TreeSupportMinLayerHeightOver = null;
            TreeSupportMaxLayerHeightOver = null;

            // The tree support interface angle and angle step are cleared. The tree interface
            // infill type was cleared earlier, with the interface settings.
            TreeSupportInterfaceFillAngleOver = null;
            TreeSupportInterfaceFillAngleStepOver = null;

            // Tree support body, wall and mode overrides are cleared.
            TreeSupportBodyInfillTypeOver = null;
            TreeSupportHybridNormalFillTypeOver = null;
            TreeSupportBodyFillDensityOver = null;
            TreeSupportBodyFillAngleOver = null;
            TreeSupportBodyFillAngleStepOver = null;
            TreeSupportWallCountOver = null;
            TreeSupportModeOver = null;
            TreeSupportCriticalRegionsOnlyOver = null;
            TreeSupportRemoveSmallOverhangsOver = null;

            // Organic tree overrides are spread over several groups below. All of them are cleared
            // here.
            OrganicTreeSupportBranchAngleOver = null;
            OrganicTreeSupportPreferredBranchAngleOver = null;
            OrganicTreeSupportBranchDistanceOver = null;
            OrganicTreeSupportBranchDiameterOver = null;
            OrganicTreeSupportTipDiameterOver = null;

            // The hybrid support overrides copy the main support groups under their own names.
            // They must be reset separately, because clearing the plain ones does not affect them.
            HybridSupportModeOver = null;
            HybridSupportOnBuildPlateOnlyOver = null;
            HybridSupportThresholdAngleDegreeOver = null;
            HybridSupportCriticalRegionsOnlyOver = null;
            HybridSupportRemoveSmallOverhangsOver = null;
            HybridSupportExpansionOver = null;
            HybridSupportXYDistanceOver = null;
            HybridSupportTopZDistanceOver = null;
            HybridSupportBottomZDistanceOver = null;
            HybridSupportUseIndependentLayerHeightOver = null;
            HybridSupportMinLayerHeightOver = null;
            HybridSupportMaxLayerHeightOver = null;
            HybridSupportGenerateTopInterfaceOver = null;
            HybridSupportTopInterfaceLayerCountOver = null;
            HybridSupportGenerateBottomInterfaceOver = null;
            HybridSupportBottomInterfaceLayerCountOver = null;

            // Hybrid tree branch and body overrides.
            HybridTreeSupportBranchDistanceOver = null;
            HybridTreeSupportBranchDiameterOver = null;
            HybridTreeSupportBranchAngleOver = null;
            HybridTreeSupportBranchDiameterAngleOver = null;
            HybridTreeSupportBodyInfillTypeOver = null;
            HybridTreeSupportBodyFillDensityOver = null;
            HybridTreeSupportBodyFillAngleOver = null;
            HybridTreeSupportBodyFillAngleStepOver = null;
            HybridTreeSupportWallCountOver = null;

            // Hybrid classic body overrides.
            HybridClassicSupportBodyInfillTypeOver = null;
            HybridClassicSupportBasePatternSpacingOver = null;
            HybridClassicSupportBaseFillAngleOver = null;
            HybridClassicSupportWallCountOver = null;

            // Hybrid tree interface overrides.
            HybridTreeInterfaceSupportInfillTypeOver = null;
            HybridTreeSupportInterfaceFillAngleOver = null;
            HybridTreeSupportInterfaceFillAngleStepOver = null;
            HybridTreeSupportTopInterfaceSpacingOver = null;
            HybridTreeSupportBottomInterfaceSpacingOver = null;

            // Hybrid classic interface overrides.
            HybridClassicInterfaceSupportInfillTypeOver = null;
            HybridClassicSupportTopInterfaceSpacingOver = null;
            HybridClassicSupportBottomInterfaceSpacingOver = null;

            // Hybrid brim overrides, each auto-brim flag paired with its width.
            HybridTreeSupportAutoBrimOver = null;
            HybridTreeSupportBrimWidthOver = null;
            HybridClassicSupportAutoBrimOver = null;
            HybridClassicSupportBrimWidthOver = null;

            // Organic tree body and expansion overrides.
            OrganicTreeSupportBodyInfillTypeOver = null;
            OrganicTreeSupportBodyFillDensityOver = null;
            OrganicTreeSupportBodyFillAngleOver = null;
            OrganicTreeSupportBodyFillAngleStepOver = null;
            OrganicTreeSupportModeOver = null;
            OrganicTreeSupportExpansionOver = null;

            // Organic tree brim overrides.
            OrganicTreeSupportAutoBrimOver = null;
            OrganicTreeSupportBrimWidthOver = null;

            // Organic tree interface angle, branch diameter angle and wall count overrides.
            OrganicTreeSupportInterfaceFillAngleOver = null;
            OrganicTreeSupportInterfaceFillAngleStepOver = null;
            OrganicTreeSupportBranchDiameterAngleOver = null;
            OrganicTreeSupportWallCountOver = null;

            // Organic tree distance overrides.
            OrganicTreeSupportXYDistanceOver = null;
            OrganicTreeSupportTopZDistanceOver = null;
            OrganicTreeSupportBottomZDistanceOver = null;

            // Organic tree interface type, spacing and layer count overrides.
            OrganicTreeInterfaceSupportInfillTypeOver = null;
            OrganicTreeSupportTopInterfaceSpacingOver = null;
            OrganicTreeSupportBottomInterfaceSpacingOver = null;
            OrganicTreeSupportTopInterfaceLayerCountOver = null;
            OrganicTreeSupportBottomInterfaceLayerCountOver = null;

            // The organic tree top density override is cleared, and so is the wipe tower print
            // speed override, which is reset here rather than with the other wipe tower overrides.
            OrganicTreeSupportTopDensityOver = null;
            WipeTowerPrintSpeedOver = null;

            // The plastic and fiber extrusion compensation ratios are reset together.
            PlasticExtrusionCompensationRatioOver = null;
            FiberExtrusionCompensationRatioOver = null;

            // The seam settings below are cleared here although their names lack the Over suffix.
            // A property added to the profile is not reset by this method until a line for it is
            // added, so keep this list and ResetChangesSetup in step with the property set.
            EnableAdjustSeamStartPositionPlastic = null;
            SeamStartPositionTypePlastic = null;
            SeamStartPositionOffsetPlastic = null;
            EnableAdjustSeamDistributionPositionPlastic = null;
            SeamDistributionPositionTypePlastic = null;
            SeamDistributionPositionOffsetPlastic = null;

            // The fiber seam group mirrors the plastic seam group above it one for one. Reset both
            // groups together so plastic and fiber seams never end up with one still overridden
            // and the other back on defaults.
            EnableAdjustSeamStartPositionFiber = null;
            SeamStartPositionTypeFiber = null;
            SeamStartPositionOffsetFiber = null;
            EnableAdjustSeamDistributionPositionFiber = null;
            SeamDistributionPositionTypeFiber = null;
            SeamDistributionPositionOffsetFiber = null;
        }

        /// <summary>
        /// Сбрасывает все нестандартные переменные, связанные с наладками
        /// </summary>
        public virtual void ResetChangesSetup()
        {
            // This reset clears only the overrides tied to linked setups: fiber generation, wall
            // counts, infill type, density and angles, solid layer count, brim, skirt and the
            // support switch. Every property cleared here is also cleared by ResetChanges, so
            // after a full reset this method changes nothing. Overrides not listed here, such as
            // speeds and extrusion coefficients, keep their values after this call. The method is
            // virtual, so a subclass can widen the set.
            GenerateFiberPerimetersOver = null;
            GenerateFiberInfillOver = null;
            // Both plastic wall counts and all four fiber wall counts are cleared together. Mixing
            // defaults and overrides among them could give a wall split that no setup defined.
            Inset0CountOver = null;
            InsetXPCountOver = null;
            InsetFOuterCountOver = null;
            InsetFInnerCountOver = null;
            InsetXPOuterWithFiberCountOver = null;
            InsetXPInnerWithFiberCountOver = null;
            // Only the plastic infill density is reset for setups. The plastic infill type, angles
            // and speed stay overridden.
            InfillPCellularFillDensityOver = null;
            // The fiber infill type is cleared together with the density and angle overrides of
            // every fiber pattern below. An override for a pattern that is not the active type is
            // cleared as well, so a later switch of type falls back to defaults.
            InfillFTypeOver = null;
            InfillFRhombicFillDensityOver = null;
            InfillFRhombicFirstRibAngleOver = null;
            InfillFRhombicSecondRibAngleOver = null;
            InfillFAnisogridFillDensityOver = null;
            InfillFAnisogridFillAngleOver = null;
            InfillFAnisogridRibsAngleOver = null;
            InfillFIsogridFillDensityOver = null;
            InfillFIsogridFillAngleOver = null;
            InfillFTetragridFillDensityOver = null;
            InfillFTetragridFillAngleOver = null;
            InfillFTetragridRibsAngleOver = null;
            InfillFTetragridSideAngleOver = null;
            InfillFSolidAngleListOver = null;
            // The combined top and bottom solid layer count is cleared, but the separate top and
            // bottom counts are not. ResetChanges clears those separately.
            InfillSBottomTopLayerCountOver = null;
            GenerateBrimOver = null;
            GenerateSkirtOver = null;
            // Only the support on/off switch is reset here. Support type, style and geometry
            // overrides survive a setup reset.
            GenerateSupportOver = null;
        }
        #endregion
    }
}
